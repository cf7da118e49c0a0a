using Android.Content;
using Android.OS;
using Android.Views;
using Belnenor.Android.General;
using Belnenor.Android.Widgets;
using Belnenor.Android.Widgets.Lesson;
using Belnenor.Android.Widgets.ViewPagerActiveFragment;
using Belnenor.Core.ViewModels.LessonsV2;
using Belnenor.Models;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace Belnenor.Android.Views.Lesson
{
    /// <summary>
    /// One step page of the lesson pager: the step's text over its image (a video step shows its
    /// thumbnail), a button per tip at the tip's place, and the step's materials, when it lists
    /// any, in the materials list fragment. A link tip opens in the browser; any other tip opens
    /// its pages in the tip popup, which records the time spent on them. A video step plays its
    /// video over the thumbnail while the page is shown.
    /// </summary>
    public class LessonStepFragment : BaseFragment<LessonStepViewModel>, IViewPagerSelectedFragment, IViewPagerUnselectedFragment
    {
        private TextureVideoPlayer videoPlayer;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            return this.BindingInflate(Resource.Layout.LessonStepView, null);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            view.FindViewById<ExtendedTextView>(Resource.Id.stepText).Text = ViewModel.Title;
            view.FindViewById<AppImageView>(Resource.Id.stepImage).ImageUrl = ViewModel.ResourceType == EResourceType.Image ? ViewModel.Url : ViewModel.ThumbUrl;

            var tipsLayout = view.FindViewById<CoordinateLayout>(Resource.Id.stepTips);
            for (int i = 0; i < ViewModel.Tips.Count; i++)
            {
                var tip = ViewModel.Tips[i];
                var tipIndex = i;
                var tipButton = new AppImageView(Context) { ImageUrl = tip.ImageUrl };
                tipButton.Click += (s, e) => OpenTip(tip, tipIndex);
                tipsLayout.AddView(tipButton, new CoordinateLayout.LayoutParams(UIHelper.ConvertToInt(tip.Width), UIHelper.ConvertToInt(tip.Height), UIHelper.ConvertToInt(tip.X), UIHelper.ConvertToInt(tip.Y)));
            }

            // A step with materials lists them; the list adds its markers once it has its view.
            if (ViewModel.MaterialsViewModel != null)
            {
                var materialsFragment = new LessonMaterialsListFragment { ViewModel = ViewModel.MaterialsViewModel };
                ChildFragmentManager.BeginTransaction().Add(Resource.Id.stepMaterials, materialsFragment).CommitNow();
            }
        }

        /// <summary>
        /// The player is made when the page is first shown, once the page has its size: it covers
        /// the step's picture, which is laid out on the reference size of the CoordinateLayout.
        /// </summary>
        public void OnSelected()
        {
            if (ViewModel.ResourceType != EResourceType.Video || View == null)
                return;
            if (videoPlayer == null)
            {
                var videoLayout = View.FindViewById<CoordinateLayout>(Resource.Id.stepVideo);
                videoPlayer = new TextureVideoPlayer();
                videoPlayer.Init(ViewModel.Url, 0, 0, videoLayout.SystemWidth, videoLayout.SystemHeight, videoLayout.ScaleRatio);
                ChildFragmentManager.BeginTransaction().Add(Resource.Id.stepVideo, videoPlayer).CommitNow();
            }
            videoPlayer.Resume();
        }

        public void OnUnselected()
        {
            videoPlayer?.Pause();
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            videoPlayer?.ManualDispose();
            videoPlayer = null;
        }

        private void OpenTip(PositionTip tip, int tipIndex)
        {
            if (tip.Type == ETipType.Url)
            {
                StartActivity(new Intent(Intent.ActionView, global::Android.Net.Uri.Parse(tip.Url)));
                return;
            }

            new ComplexTipSlidingPopup(Activity, Resource.Layout.ComplexTipPopUpView, ViewModel.StepId, tipIndex, tip).Show();
        }
    }
}
