/*
 * Wraps a .NET Action as a Java dialog dismiss listener, so Android can call back into managed
 * code each time a dialog closes.
 */
using System;
using Android.Content;

namespace Belnenor.Android.Extensions.Listeners
{
    public sealed class OnDismissListener : Java.Lang.Object, IDialogInterfaceOnDismissListener
    {
        private readonly Action action;

        public OnDismissListener(Action action)
        {
            this.action = action;
        }

        public void OnDismiss(IDialogInterface dialog)
        {
            action();
        }
    }
}
