/*
 * Hosts a camera preview inside a lesson step page. The user can pick photo or video mode, switch
 * cameras and tap to focus, and the captured file paths go to the view model for approval.
 * OnCreateView builds the CameraHelper from view-model settings and the display rotation.
 * OnViewCreated attaches the helper to its container and wires clicks and events, and
 * OnDestroyView detaches those events again. The camera follows the lifecycle only once the pager
 * has selected this page, and each permission result can block every button through
 * noCameraPermissions.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using AndroidX.Core.Content;
using Belnenor.Android.Extensions;
using Belnenor.Android.General;
using Belnenor.Android.General.CameraApi;
using Belnenor.Android.General.CameraApi.Core;
using Belnenor.Android.General.CameraApi.EventArgs;
using Belnenor.Android.Widgets;
using Belnenor.Android.Widgets.ViewPagerActiveFragment;
using Belnenor.Common;
using Belnenor.Core.ViewModels.LessonsV2;
using Belnenor.Models;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using System.Collections.Generic;

using View = Android.Views.View;

namespace Belnenor.Android.Views.Lesson
{
    /// <summary>
    /// The pager selection interfaces let the pager, not only the fragment lifecycle, decide when
    /// the camera starts.
    /// </summary>
    public class LessonCameraStepFragment : BaseFragment<LessonCameraStepViewModel>, View.IOnClickListener, View.IOnTouchListener, IViewPagerSelectedFragment, IViewPagerUnselectedFragment
    {
        /// <summary>
        /// Created in OnCreateView before the layout is inflated. It must exist before
        /// OnViewCreated hands it the preview container and reads CameraCount.
        /// </summary>
        private CameraHelper camera;
        private ILogger logger;

        /// <summary>
        /// Set by OnSelected and saved under "FragmentState", so a recreated fragment resumes the
        /// camera in OnResume without a new selection call.
        /// </summary>
        private bool isSelected;
        /// <summary>
        /// Written by OnCameraRequestPermissionsResult; while it is true, OnClick ignores every
        /// tap.
        /// </summary>
        private bool noCameraPermissions;

        /// <summary>
        /// Loaded in InitViews, started on the capture button when recording starts and cleared
        /// when it stops.
        /// </summary>
        private Animation blinkAnimation;

        /// <summary>
        /// SwitchCameraMode restyles these views to show which mode is active.
        /// </summary>
        private Button cameraButton;
        private TextView videoButtonText;
        private TextView photoButtonText;
        private View videoButtonImg;
        private View photoButtonImg;
        private FrameLayout cameraContainer;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Reset on each view creation, so a denial from an earlier view does not block this
            // one until a new permission result arrives.
            this.noCameraPermissions = false;
            logger = IoCWrapper.Resolve<ILogger>();
            // GetCameraSetups reads ViewModel and Activity, so both have to be available at this
            // point.
            this.camera = new CameraHelper(this.Context, this.GetCameraSetups());
            base.OnCreateView(inflater, container, savedInstanceState);
            return this.BindingInflate(Resource.Layout.LessonCameraStepView, null);
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Restores the flag written in OnSaveInstanceState; a fresh fragment with no bundle
            // starts unselected.
            isSelected = savedInstanceState?.GetBoolean("FragmentState") ?? false;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            // The container shows the preview, and its touches go to OnTouch for focusing.
            this.cameraContainer = (FrameLayout)this.View.FindViewById(Resource.Id.LessonIntroCameraSurfaceView);
            this.camera.SetCameraViewContainer(this.cameraContainer);

            cameraButton = this.View.FindViewById<Button>(Resource.Id.AvatarSectionUseCameraButton);
            this.videoButtonText = View.FindViewById<ExtendedTextView>(Resource.Id.LessonCameraStepVideoButtonText);
            this.photoButtonText = View.FindViewById<ExtendedTextView>(Resource.Id.LessonCameraStepPhotoButtonText);
            this.photoButtonImg = View.FindViewById(Resource.Id.LessonCameraStepPhotoButtonImg);
            this.videoButtonImg = View.FindViewById(Resource.Id.LessonCameraStepVideoButtonImg);
            var videoButton = View.FindViewById(Resource.Id.LessonCameraStepVideoButton);
            var photoButton = View.FindViewById(Resource.Id.LessonCameraStepPhotoButton);
            // The switch button keeps its layout visibility and gets no listener unless the device
            // reports more than one camera.
            if (camera.CameraParameters.CameraCount > 1)
            {
                var switchButton = View.FindViewById(Resource.Id.AvatarSectionSwitchCameraButton);
                switchButton.SetOnClickListener(this);
                switchButton.Visibility = ViewStates.Visible;
            }

            videoButton.SetOnClickListener(this);
            photoButton.SetOnClickListener(this);
            cameraButton.SetOnClickListener(this);
            this.cameraContainer.SetOnTouchListener(this);

            // InitEvents has to run while Activity is attached, because it subscribes to the
            // activity's PermissionEventHandler.
            InitViews();
            InitEvents();
            var analyticsServices = IoCWrapper.Resolve<IAnalyticsServices>();
            analyticsServices.TrackScreen("Take Photo");
            var eventProperties = new Dictionary<object, object>()
            {
                {"Course Name", ViewModel.CourseName },
                {"Lesson Name", ViewModel.LessonName }
            };
            analyticsServices.TrackEvent("Take photo", eventProperties);
        }

        public override void OnResume()
        {
            base.OnResume();
            // An unselected page does not resume the camera when the fragment resumes.
            if (isSelected)
            {
                this.camera.Resume();
            }
        }

        /// <summary>
        /// Pauses the camera without checking isSelected.
        /// </summary>
        public void CloseCamera() => this.camera.Pause();

        public override void OnPause()
        {
            base.OnPause();
            if (isSelected)
            {
                this.camera.Pause();
            }
        }

        public override void OnDestroyView()
        {
            // Handlers are detached while Activity is still reachable, because DestroyEvents
            // dereferences it.
            base.OnDestroyView();
            this.DestroyEvents();
        }

        private void InitViews()
        {
            blinkAnimation = AnimationUtils.LoadAnimation(this.Context, Resource.Animation.blink);
        }

        private void InitEvents()
        {
            this.camera.VideoEventHandler += OnVideoEvent;
            this.camera.PhotoEventHandler += OnPhotoEvent;
            this.camera.CameraEvents.CameraEventHandler += OnCameraEvent;
            this.camera.CameraEvents.ExceptionHandler += OnCameraException;

            var activity = Activity;
            // The camera helper and this fragment both receive every permission result from the
            // activity.
            activity.PermissionEventHandler += camera.OnCameraRequestPermissionsResult;
            activity.PermissionEventHandler += OnCameraRequestPermissionsResult;
        }

        private void DestroyEvents()
        {
            this.camera.VideoEventHandler -= OnVideoEvent;
            this.camera.PhotoEventHandler -= OnPhotoEvent;
            this.camera.CameraEvents.CameraEventHandler -= OnCameraEvent;
            this.camera.CameraEvents.ExceptionHandler -= OnCameraException;

            // Removes exactly the delegates added in InitEvents, so neither the camera nor the
            // activity calls into this fragment once its view is gone.
            var activity = Activity;
            activity.PermissionEventHandler -= camera.OnCameraRequestPermissionsResult;
            activity.PermissionEventHandler -= OnCameraRequestPermissionsResult;
        }

        private Parameters GetCameraSetups()
        {
            // Copies the recording limit, sound and quality settings from the view model, plus the
            // display's current rotation cast to int.
            return new Parameters
            {
                VideoMaxMilliseconds = this.ViewModel.VideoMaxMilliseconds,
                IsSoundEnabled = this.ViewModel.IsSoundEnabled,
                VideoRecordQuality = this.ViewModel.VideoRecordQuality,
                DefaultRotation = (int) Activity.WindowManager.DefaultDisplay.Rotation
            };
        }

        private void OnVideoEvent(object sender, VideoArgs args)
        {
            // Animation changes go through RunOnUiThread so that they touch the view on the UI
            // thread, whichever thread raised the event. Video states other than start and stop
            // are ignored.
            switch (args.State)
            {
                case VideoState.StartRecording:
                    Activity.RunOnUiThread(() => this.View.FindViewById(Resource.Id.AvatarSectionUseCameraButton)
                        .StartAnimation(blinkAnimation));
                    break;
                case VideoState.StopRecording:
                    // Both stored paths are passed, with EResourceType.Video marking the capture
                    // as a video.
                    ViewModel.Approve(camera.CameraParameters.PhotoPath, camera.CameraParameters.VideoPath, EResourceType.Video);
                    Activity.RunOnUiThread(() => this.View.FindViewById(Resource.Id.AvatarSectionUseCameraButton)
                        .ClearAnimation());
                    break;
            }
        }

        private void OnPhotoEvent(object sender, PhotoArgs args)
        {
            // Only the Taked state leads to approval; every other photo state is ignored.
            if(args.State == PhotoState.Taked)
                ViewModel.Approve(camera.CameraParameters.PhotoPath, camera.CameraParameters.VideoPath, EResourceType.Image);
        }
        
        public void OnCameraEvent(object sender, CameraArgs args)
        {
            // Only a Request state asks the activity for camera permissions; other states do
            // nothing here.
            if (args.CameraPermission != CameraPermission.Request) return;
            Activity.RequestCameraPermissions();
        }

        private void OnCameraException(object sender, ExceptionArgs args)
        {
            // A null args or a null exception skips the logging, but the error alert is shown
            // either way.
            if (args != null && args.Exception != null)
            {
                this.logger.Error(args.Exception, "OnCameraException");
            }
            this.ShowErrorAlert(string.Empty, null);
        }

        public void OnCameraRequestPermissionsResult(object sender, CameraArgs args)
        {
            // Any result other than Granted shows the permission text and blocks all camera buttons
            // through noCameraPermissions.
            if (args.CameraPermission != CameraPermission.Granted)
            {
                this.View.FindViewById<ExtendedTextView>(Resource.Id.LessonCameraStepPermissionText).Visibility =
                    ViewStates.Visible;
                this.noCameraPermissions = true;
                return;
            }

            // A later Granted result clears the flag, so the buttons respond again.
            this.noCameraPermissions = false;
        }

        public void OnClick(View v)
        {
            // While permissions are missing, every tap is swallowed here, mode switches included.
            if (this.noCameraPermissions)
                return;

            switch (v.Id)
            {
                case Resource.Id.AvatarSectionUseCameraButton:
                    this.camera.StartUsing();
                    break;
                case Resource.Id.AvatarSectionSwitchCameraButton:
                    this.camera.SwitchFacing();
                    break;
                case Resource.Id.LessonCameraStepVideoButton:
                    SwitchCameraMode(CameraMode.Video);
                    break;
                case Resource.Id.LessonCameraStepPhotoButton:
                    SwitchCameraMode(CameraMode.Photo);
                    break;
            }
        }

        public bool OnTouch(View v, MotionEvent e)
        {
            // The helper's result tells Android whether the touch was consumed, which decides
            // whether the container keeps getting the rest of the gesture.
            return this.camera.FocusCamera(e);
        }

        private void SwitchCameraMode(CameraMode cameraMode)
        {
            // The mode is stored in the camera parameters the helper shares. The buttons are then
            // restyled: for example, Video hides videoButtonImg, shows photoButtonImg, gives the
            // capture button the video background, turns the video label fistWhite and turns the
            // photo label checkRed.
            this.camera.CameraParameters.CameraMode = cameraMode;
            this.photoButtonImg.Visibility = cameraMode == CameraMode.Photo ? ViewStates.Invisible : ViewStates.Visible;
            this.videoButtonImg.Visibility = cameraMode == CameraMode.Video ? ViewStates.Invisible : ViewStates.Visible;
            this.cameraButton.SetBackgroundResource(cameraMode == CameraMode.Photo
                ? Resource.Drawable.camera_button_circle_gray
                : Resource.Drawable.camera_button_video_background);
            this.videoButtonText.SetTextColor(ContextCompat.GetColorStateList(this.Context, cameraMode == CameraMode.Photo ? Resource.Color.checkRed : Resource.Color.fistWhite));
            this.photoButtonText.SetTextColor(ContextCompat.GetColorStateList(this.Context, cameraMode == CameraMode.Photo ? Resource.Color.fistWhite : Resource.Color.checkRed));
        }

        public override void OnSaveInstanceState(Bundle savedInstanceState)
        {
            // Saves the flag that OnCreate reads back.
            savedInstanceState.PutBoolean("FragmentState", isSelected);
            base.OnSaveInstanceState(savedInstanceState);
        }

        public void OnSelected()
        {
            // The flag is set before resuming, so later OnResume and OnPause calls also manage the
            // camera.
            isSelected = true;
            camera.Resume();
        }

        /// <summary>
        /// Leaves isSelected and the camera as they are.
        /// </summary>
        public void OnUnselected()
        {
        }
    }
}
