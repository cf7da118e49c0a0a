using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Graphics;

namespace Belnenor.Android.Widgets
{
    public class LoadingDialog
    {
        private readonly Dialog dialog;

        public LoadingDialog(Context context)
        {
            // The transparent window background leaves only the layout's own content visible.
            dialog = new Dialog(context, Resource.Style.LoadingDialogTheme);
            dialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
            dialog.SetContentView(Resource.Layout.component_loading_dialog);
        }

        public void Start()
        {
            dialog.Show();
        }

        /// <summary>
        /// The dialog is dismissed, so its window does not outlive the activity; Start can show it again.
        /// </summary>
        public void Stop()
        {
            dialog.Dismiss();
        }
    }
}
