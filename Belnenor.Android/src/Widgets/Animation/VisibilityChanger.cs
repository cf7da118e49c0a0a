/*
 * Animator listener that sets a view's visibility once an animation ends, for example making a
 * view Gone after it has faded out.
 */
using Android.Views;

namespace Belnenor.Android.Widgets.Animation
{
    public class VisibilityChanger : global::Android.Animation.AnimatorListenerAdapter
    {
        private View view;
        private ViewStates viewState;

        public VisibilityChanger(View view, ViewStates viewState)
        {
            this.view = view;
            this.viewState = viewState;
        }

        public override void OnAnimationEnd(global::Android.Animation.Animator animation)
        {
            base.OnAnimationEnd(animation);
            // The new state is applied only at the end, so the view keeps its current visibility
            // while the animation plays.
            view.Visibility = viewState;            
        }
    }
}
