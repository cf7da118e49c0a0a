/*
 * Shows or hides a child view with the skeleton id as a loading overlay. While it is visible it
 * consumes every touch, so the content underneath cannot be used; it starts hidden.
 */
using Android.Views;
using Android.Widget;

namespace Belnenor.Android.Widgets
{
    public class LoadingSpinner
    {
        private readonly View view;

        public LoadingSpinner(View view)
        {
            // The given view is only searched; the field holds the child with the skeleton id.
            this.view = view.FindViewById(Resource.Id.skeleton);

            this.Stop();

            this.view.Touch += this.ViewOnTouch;
        }

        private void ViewOnTouch(object sender, View.TouchEventArgs touchEventArgs)
        {
            // Touches are consumed only while visible; when hidden, the handler marks them
            // unhandled.
            touchEventArgs.Handled = this.view.Visibility == ViewStates.Visible;
        }

        public void Start()
        {
            this.view.Visibility = ViewStates.Visible;
        }

        public void Stop()
        {
            // Gone rather than Invisible, so the hidden overlay takes no layout space.
            this.view.Visibility = ViewStates.Gone;
        }
    }
}
