/*
 * A view group that exposes its list of MvxViewItem bindings.
 */
using System.Collections.Generic;

namespace Belnenor.Android.Widgets.Mvx
{
    public interface IMvxViewGroup
    {
        List<MvxViewItem> Bindings { get; }
    }
}
