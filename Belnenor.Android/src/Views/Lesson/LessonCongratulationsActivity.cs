/*
 * Landscape screen that hosts the congratulations fragment declared in its layout and gives it the
 * congratulations sub-view-model from this activity's view model.
 */
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.Media;
using Android.OS;
using Android.Util;
using Android.Widget;
using FFImageLoading;
using Java.IO;
using Belnenor.Android.General;
using Belnenor.Android.Widgets;
using Belnenor.Common;
using Belnenor.Core.ViewModels;
using Belnenor.Models;

namespace Belnenor.Android.Views.Lesson
{
    [Activity(ScreenOrientation = ScreenOrientation.Landscape, ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize)]
    public class LessonCongratulationsActivity : BaseActivity<CongratulationViewModel>
    {
        private LessonCongratulationsFragment lessonCongratulationsFragment;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_congratulations);
            InitViews();
        }


        private void InitViews()
        {  
            // The fragment exists only once SetContentView has inflated the layout, so this lookup
            // must follow it. Its ViewModel is then set by hand to the nested
            // CongratulationsViewModel, not the activity's own.
            lessonCongratulationsFragment = (LessonCongratulationsFragment)SupportFragmentManager.FindFragmentById(Resource.Id.lesson_congrats_fragment);
            lessonCongratulationsFragment.ViewModel = ViewModel.CongratulationsViewModel;
        }
    }
}
