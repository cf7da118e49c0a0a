using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using Belnenor.Android.Extensions;
using Belnenor.Android.Widgets;
using Belnenor.Android.Widgets.Lesson;
using Belnenor.Core.ViewModels;
using Belnenor.Core.ViewModels.LessonsV2;
using Belnenor.Models;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace Belnenor.Android.Views.Lesson
{
    public class LessonMaterialsFragment : BaseFragment<LessonMaterialsViewModel>, ViewTreeObserver.IOnGlobalLayoutListener, View.IOnTouchListener
    {
        private ZoomScaleDetector zoomScaleDetector;
        private bool isInitialized;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            return this.BindingInflate(Resource.Layout.LessonMaterialsView, null);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            
            // Hands the child list fragment its view model from this one's, so the child does not
            // get its own. A list rebuilt with its view model has set up its markers already.
            var fragment = (LessonMaterialsListFragment)this.ChildFragmentManager.FindFragmentById(Resource.Id.fragment);
            if (fragment.ViewModel == null)
                fragment.ViewModel = this.ViewModel.MaterialsListViewModel;

            isInitialized = false;
            // The zoom detector needs the measured view, so it is created on the first layout
            // pass, not here.
            View.ViewTreeObserver.AddOnGlobalLayoutListener(this);
        }

        /// <summary>
        /// Entry point for intercepting zoom events
        /// </summary>
        public bool OnTouch(View v, MotionEvent e)
        {
            // Touches that arrive before the first layout pass would find zoomScaleDetector null,
            // but the touch listener is set only after it exists.
            zoomScaleDetector.OnTouch(e);
            return true;
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            zoomScaleDetector?.Dispose();
            View.ViewTreeObserver.RemoveOnGlobalLayoutListener(this);
        }

        /// <summary>
        /// Entry point for initializing the UI
        /// Make sure that the Coordinate Layout has been drawn to the screen when initializing the UI
        /// </summary>
        public void OnGlobalLayout()
        {
            // The Context check skips layout passes that arrive after the fragment has been
            // detached.
            if (!isInitialized && Context != null)
            {
                zoomScaleDetector = new ZoomScaleDetector(Context, View);
                View.SetOnTouchListener(this);
                zoomScaleDetector.Init();

                isInitialized = true;
            }
        }
    }
}
