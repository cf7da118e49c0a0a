/*
 * A view filled from an items source using an item template id.
 */
using System.Collections;

namespace Belnenor.Android.Widgets.Mvx
{
    public interface IMvxDataSourceView
    {
        IEnumerable ItemsSource { get; set; }

        int ItemTemplateId { get; set; }
    }
}
