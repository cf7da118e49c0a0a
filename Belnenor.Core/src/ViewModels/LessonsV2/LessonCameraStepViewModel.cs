/*
 * Drives a lesson step where the user records a photo or video. At construction it reads recording
 * quality and maximum length from the application configuration and decides from the user's type
 * whether sound is recorded; course and lesson names are read live from the user state. Approve
 * hands captured media to the approval screen, while Skip goes straight to the congratulation
 * screen with no media.
 */
using Belnenor.Core.Data;
using Belnenor.Models;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using System.Windows.Input;
using System.Xml.Serialization;
using Belnenor.Services.Managers;

namespace Belnenor.Core.ViewModels.LessonsV2
{
    public class LessonCameraStepViewModel : LessonBaseStepViewModel
    {
        private readonly IMvxNavigationService navigationService;
        private IUserState userState;
        private EVideoQuality videoRecordQuality;
        private int videoMaxSeconds;
        private bool isSoundEnabled;


        public LessonCameraStepViewModel(
            LessonStep lessonStep,
            IMvxNavigationService navigationService,
            IAppConfigurationData appConfigurationData,
            IUserData userData, 
            IUserState userState) : base(lessonStep)
        {
            this.userState = userState;
            this.navigationService = navigationService;
            this.videoRecordQuality = appConfigurationData.ApplicationConfiguration.VideoRecordQuality;
            // The cast drops the fractional part: a maximum length of 90.7 seconds becomes 90,
            // which VideoMaxMilliseconds then reports as 90000.
            this.videoMaxSeconds = (int)appConfigurationData.ApplicationConfiguration.VideoMaxLength.TotalSeconds;
            // Sound is on by default and switched off only for anonymous users.
            this.isSoundEnabled = true;
            if (userData.GetUser().UserType == EUserType.Anonymous)
            {
                this.isSoundEnabled = false;
            }
        }

        public EVideoQuality VideoRecordQuality
        {
            get
            {
                return videoRecordQuality;
            }
        }

        public int VideoMaxSeconds
        {
            get
            {
                return videoMaxSeconds;
            }
        }


        public int VideoMaxMilliseconds
        {
            get
            {

                return this.VideoMaxSeconds * 1000;
            }
        }

        public bool IsSoundEnabled
        {
            get
            {
                return this.isSoundEnabled;
            }
        }

        public string CourseName
        {
            get
            {
                return this.userState.GetCurrentCourseData().CourseName;
            }
        }

        public string LessonName
        {
            get
            {
                return this.userState.GetCurrentLessonDefinition().Name;
            }
        }

        /// <summary>
        /// Only forwards the paths and resource type as navigation parameters; this view model
        /// keeps none of them.
        /// </summary>
        public void Approve(string photoPath, string videoPath, EResourceType resourceType)
        {
            this.navigationService.Navigate<TakePictureApproveScreenViewModel, TakePictureApproveScreenViewModelParams>(
                new TakePictureApproveScreenViewModelParams() { PhotoPath = photoPath, VideoPath = videoPath, ResourceType = resourceType });
        }
        /// <summary>
        /// A new command wrapping DoSkip is created on each read of the property.
        /// </summary>
        public ICommand Skip
        {
            get
            {
                return new MvxCommand(DoSkip);
            }
        }

        /// <summary>
        /// Sends empty paths and description with the Image type, so the congratulation screen
        /// receives no captured resource.
        /// </summary>
        public void DoSkip()
        {
            this.navigationService.Navigate<CongratulationViewModel, CongratulationViewModelParams>(
                new CongratulationViewModelParams()
                {
                    PhotoPath = string.Empty,
                    VideoPath = string.Empty,
                    ResourceType = EResourceType.Image,
                    Description = string.Empty
                });
        }
    }
}
