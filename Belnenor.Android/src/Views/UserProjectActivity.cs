/*
 * Shows one user project: its name, a scrollable description, a pager of its resources with a
 * circle indicator, a collapsible comments panel, and share and delete buttons. OnCreate starts
 * loading the project in the background. Only a successful load runs InitViews on the UI thread,
 * which finds the views, builds one pager fragment per resource, wires the click handlers and
 * reports analytics. A failed or erroring load closes the view model. Delete goes through a
 * confirmation dialog, then DeleteResource, then OnResourceDeleted. OnDestroy detaches handlers
 * and cancels both pending tasks.
 */
using Android.Animation;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Android.Widget;
using Belnenor.Android.General;
using Belnenor.Android.General.TaskExecutor;
using Belnenor.Android.Widgets;
using Belnenor.Android.Widgets.ViewPagerIndicator;
using Belnenor.Common;
using Belnenor.Core.ViewModels;
using MvxViewPager.Droid.Adapters;
using System.Collections.Generic;
using System.Threading;
using Belnenor.Models;
using MvvmCross.Platforms.Android.Binding.Views;


namespace Belnenor.Android.Views
{
    /// <summary>
    /// Declaring these configuration changes keeps the activity from being recreated on rotation or
    /// keyboard changes, which would otherwise restart the project load.
    /// </summary>
    [Activity( ScreenOrientation = ScreenOrientation.Landscape,
              ConfigurationChanges = ConfigChanges.KeyboardHidden|ConfigChanges.Orientation|ConfigChanges.ScreenSize)]
    public class UserProjectActivity : BaseActivity<UserProjectViewModel>
    {
        private ILogger logger;
        private IInternetHandler internetHandler;
        private IAnalyticsServices analyticsService; 
        private UserProjectCommentsListFragment commentsFragment;
        private LinearLayout commentsLayout;
        private RelativeLayout userProjectDetailsLayout;
        private CirclePageIndicator resourcesIndicator;
        private View deleteButton;
        private View shareButton;
        private ImageView quitButton;
        private AndroidX.ViewPager.Widget.ViewPager resourcesViewPager;

        private TextView userProjectDescription;
        private TextView userProjectName;
        /// <summary>
        /// One source covers the initial load and the other the latest delete. Both are cancelled
        /// and cleared in OnDestroy.
        /// </summary>
        private CancellationTokenSource cancellationTokenSource;
        private CancellationTokenSource deleteCancellationTokenSource;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
  
            SetContentView(Resource.Layout.UserProjectActivityStyleOne);
            
            logger = IoCWrapper.Resolve<ILogger>();
            internetHandler = IoCWrapper.Resolve<IInternetHandler>();

            // The details layout is only made visible at the end of InitViews, after the data is
            // in place.
            userProjectDetailsLayout = FindViewById<RelativeLayout>(Resource.Id.layoutUserProjectDetails);

            // The checker treats the boolean result as success. False goes to OnFail and an
            // exception goes to OnError, and both close the view model.
            cancellationTokenSource = TaskBuilder<bool>.From(this, () => ViewModel.LoadUserProject(""))
               .SetChecker(result => result)
               .OnSuccess(() => { RunOnUiThread(InitViews); })
               .OnFail(ViewModel.Close, true)
               .OnError(ViewModel.Close, true)
               .Build().Run();


        }

        private void InitViews()
        {
            
            // Views are looked up only after a successful load, so these fields stay null if
            // loading fails. OnDestroy relies on null checks for that case.
            commentsFragment = (UserProjectCommentsListFragment)SupportFragmentManager.FindFragmentById(Resource.Id.commentsFragment);
            commentsLayout = FindViewById<LinearLayout>(Resource.Id.layoutComments);
            
            shareButton = FindViewById<View>(Resource.Id.shareButton);
            deleteButton = FindViewById<View>(Resource.Id.buttonDelete);
            
            quitButton = FindViewById<ImageView>(Resource.Id.quitButton);
            userProjectName = FindViewById<ExtendedTextView>(Resource.Id.textviewUserProjectName);
            resourcesViewPager = FindViewById<AndroidX.ViewPager.Widget.ViewPager>(Resource.Id.pagerUserProjectResources);
            resourcesIndicator = FindViewById<CirclePageIndicator>(Resource.Id.resourcesIndicator);      
           
            userProjectDescription = FindViewById<ExtendedTextView>(Resource.Id.textViewUserProjectDescription);
            
            commentsFragment.ViewModel = ViewModel.CommentsViewModel;
            
            // ScrollingMovementMethod makes the description scroll inside its view, and
            // ScrollTo(0,0) starts it at the top.
            userProjectDescription.MovementMethod = new ScrollingMovementMethod();
            userProjectDescription.ScrollTo(0,0);

            shareButton.Visibility = ViewStates.Visible;
            
            // Invisible keeps the delete button's space in the layout when the project is not the
            // user's own.
            if (!ViewModel.IsProjectFromUser())
            {
                deleteButton.Visibility = ViewStates.Invisible;
            }
            else
            {
                deleteButton.Visibility = ViewStates.Visible;
            }

            // One fragment per resource is added in list order, so pager position i matches
            // ViewModel.Resources[i]. Share and delete rely on that mapping.
            var fragmentInfos = new List<FragmentInfo>();

            foreach (var resource in ViewModel.Resources)
            {
                fragmentInfos.Add(new FragmentInfo(typeof(UserProjectResourceFragment), resource));
            }

            resourcesViewPager.Adapter = new MvxViewPagerFragmentAdapter(this, SupportFragmentManager, fragmentInfos);

            resourcesIndicator.SetViewPager(resourcesViewPager);
            resourcesIndicator.SetCurrentItem(0);

            // With one resource the indicator is removed, and Gone also frees its space.
            if (ViewModel.Resources.Count == 1)
            {
                resourcesIndicator.Visibility = ViewStates.Gone;
            }

            // Both the comments area and the project name toggle the comments panel.
            commentsLayout.Click += OpenComments;
            userProjectName.Click += OpenComments;
            quitButton.Click += QuitButton_Click;
            deleteButton.Click += DeleteButtonClick;
            shareButton.Click+= ShareButton_Click;

            userProjectDetailsLayout.Visibility = ViewStates.Visible;

#region Analytics
            analyticsService = IoCWrapper.Resolve<IAnalyticsServices>();
            analyticsService.TrackScreen("User Project");

            // Opening a project reports its id, its name and a type of "User" or "Peer".
            var parameters = new Dictionary<object, object>();

            parameters["Project Id"] = ViewModel.UserProjectId;
            parameters["Project Name"] = ViewModel.UserProjectName;
            if (ViewModel.IsProjectFromUser())
                parameters["Project Type"] = "User";
            else
                parameters["Project Type"] = "Peer";


            analyticsService.TrackEvent("Open User Project", parameters);
#endregion
           

        }
       

        /// <summary>
        /// Shares the image currently shown in the pager. The analytics labels here are "My
        /// Project" and "Peer Project". The displayed bitmap is saved to a local URI and sent
        /// through the system share chooser along with the view model's share text.
        /// </summary>
        private void ShareButton_Click(object? sender, System.EventArgs e)
        {
            #region Analytics
          
            var parameters = new Dictionary<object, object>();

            parameters["Project Id"] = ViewModel.UserProjectId;
            parameters["Project Name"] = ViewModel.UserProjectName;
            if (ViewModel.IsProjectFromUser())
                parameters["Project Type"] = "My Project";
            else
                parameters["Project Type"] = "Peer Project";

            analyticsService.TrackEvent("User Project Share", parameters);
            #endregion

            var currentPosition = resourcesViewPager.CurrentItem;

            // A negative pager position means nothing can be shared.
            if (currentPosition < 0) return;

            var resource = ViewModel.Resources[currentPosition];

            if (resource == null) return;

            var fragmentToShare =
                ((MvxViewPagerFragmentAdapter)resourcesViewPager.Adapter).FragmentsInfo[
                    currentPosition].Fragment as UserProjectResourceFragment;

            var photoUri = resource.Type == EResourceType.GoogleDriveImage
                ? global::Android.Net.Uri.Parse(resource.ThumbUrl)
                : global::Android.Net.Uri.Parse(resource.Url);
            
            // The shared picture is the bitmap the fragment is showing. If its drawable is not a
            // BitmapDrawable, an error is logged and nothing is shared.
            var bitmapDrawable = fragmentToShare.CurrentImage.Drawable as BitmapDrawable;

            if (bitmapDrawable == null)
            {
                logger.Error("bitmap drawable is null on user project share");
                return;
            }
            var bitmap = bitmapDrawable.Bitmap;
            var bmpUri = BitmapHelpers.GetLocalBitmapUri(BaseContext, bitmap);


            var sendIntent = new Intent();
            sendIntent.SetAction(Intent.ActionSend);
            sendIntent.SetType("image/*");
            sendIntent.PutExtra(Intent.ExtraText, ViewModel.ShareText);
            sendIntent.PutExtra(Intent.ExtraStream, bmpUri);
            sendIntent.AddFlags(ActivityFlags.GrantReadUriPermission);
            StartActivity(Intent.CreateChooser(sendIntent, ViewModel.ShareText));
        }

        /// <summary>
        /// The warning text depends on how many resources remain: more than one uses "areYouSure",
        /// otherwise "projectDeletedText". Only the "yes" button deletes anything, and "no" just
        /// dismisses the dialog.
        /// </summary>
        private void DeleteButtonClick(object? sender, System.EventArgs e)
        {
            var dialog = new AlertDialog.Builder(this);
            if (ViewModel.Resources.Count > 1)
                dialog.SetMessage(ViewModel.GetText("areYouSure"));
            else
                dialog.SetMessage(ViewModel.GetText("projectDeletedText"));

           

            dialog.SetPositiveButton(ViewModel.GetText("yes"), (s, args) =>
            {
                DeleteResource();
            });
            dialog.SetNegativeButton(ViewModel.GetText("no"), (s, args) =>
            {
                return;
            });
            dialog.Show();
        }

        private void QuitButton_Click(object? sender, System.EventArgs e)
        {
            Finish();
        }

        /// <summary>
        /// Each handler is detached behind a null check, since InitViews never runs when loading
        /// fails. Both token sources are cancelled and cleared.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();
            if(commentsLayout!=null)
                commentsLayout.Click -= OpenComments;

            if(quitButton!=null)
                quitButton.Click -= QuitButton_Click;
           
            if(userProjectName!=null)
                userProjectName.Click -= OpenComments;
            
            if(deleteButton!=null)
                deleteButton.Click -= DeleteButtonClick;
            
            if(shareButton!=null)
                shareButton.Click -= ShareButton_Click;

            cancellationTokenSource?.Cancel();
            cancellationTokenSource = null;
            deleteCancellationTokenSource?.Cancel();
            deleteCancellationTokenSource = null;
        }

        private void OpenComments(object? sender, System.EventArgs e)
        {
            // The panel toggles only when the view model has comments enabled.
            if (ViewModel.AreCommentsEnabled)
                AnimateCommentsView();
        }

        private void DeleteResource()
        {
            // The resource and the position are captured before the async call, so
            // OnResourceDeleted updates the page that was actually deleted.
            var resource = ViewModel.Resources[resourcesViewPager.CurrentItem];
            var position = resourcesViewPager.CurrentItem;

            deleteCancellationTokenSource = TaskBuilder<bool>.From(this, ()=>ViewModel.RemoveUserProjectResource(resource.Id, ViewModel.UserProjectId))
                .SetChecker(result => {
                    if (result)
                    {
                        RunOnUiThread(() => OnResourceDeleted(position));
                        return true;
                    }

                    return false;
                })
                .OnError(ViewModel.Close, true)
                .OnFail(ViewModel.Close, true)
                .Build().Run();
        }

        private void OnResourceDeleted(int position)
        {
            // When the view model reports the whole project deleted, the activity finishes instead
            // of updating the pager.
            if (ViewModel.IsProjectDeleted)
            {
                Finish();
                return;
            }

            ((MvxViewPagerFragmentAdapter)resourcesViewPager.Adapter).RemoveFragment(position);
            // With a single picture left the indicator is removed, as in InitViews.
            if (ViewModel.Resources.Count == 1)
                resourcesIndicator.Visibility = ViewStates.Gone;

            // Deleting position 2 of 4 moves to position 1. Deleting position 0 stays at 0, which
            // now shows the former second item.
            if (position > 0)
            {
                resourcesViewPager.SetCurrentItem(position - 1, false);
            }
            else
            {
                // The next item now sits at position 0.
                resourcesViewPager.SetCurrentItem(position, false);
            }
        }

        /// <summary>
        /// Toggles the comments panel by animating its height over 600 ms. On a 1080-pixel-high
        /// display it opens to 540 with up to three comments, or to 1080/5*3 = 648 with more. When
        /// open, it shrinks from its current height to 0. Each frame writes the value into
        /// LayoutParameters and reassigns them so the layout updates.
        /// </summary>
        private void AnimateCommentsView()
        {
            ValueAnimator animation;
            //if comments view is closed --> we open it, else we close it
            if (commentsFragment.View.LayoutParameters.Height == 0)
            {
                DisplayMetrics displayMetrics = new DisplayMetrics();
                WindowManager.DefaultDisplay.GetMetrics(displayMetrics);

                if (ViewModel.UserProjectCommentsNumber <= 3)
                    animation = ValueAnimator.OfInt(0, displayMetrics.HeightPixels / 2);
                else
                    animation = ValueAnimator.OfInt(0, (displayMetrics.HeightPixels / 5) * 3);
            }
            else
                animation = ValueAnimator.OfInt(commentsFragment.View.LayoutParameters.Height, 0);

            animation.SetDuration(600);
            animation.Start();
            animation.Update += (s, args) =>
            {
                var value = (int)args.Animation.AnimatedValue;
                var layoutParams = commentsFragment.View.LayoutParameters;
                layoutParams.Height = value;
                commentsFragment.View.LayoutParameters = layoutParams;
            };

        }
    }
}
