/*
 * Shows a project's comments and sends new ones. OnCreate resolves the services. OnViewCreated
 * wires the send button and pre-fills the input from a pending user-project deep link, which it
 * marks as consumed. SendButtonClick ignores blank text and checks connectivity before asking the
 * view model to add the comment. On success it tracks an analytics event, clears the input and
 * hides the keyboard. A false result or an exception shows an error alert and is logged.
 * OnViewModelSet attaches the comments adapter once a view exists.
 */
using System;
using System.Threading.Tasks;
using Android.OS;
using Android.Views;
using Android.Widget;
using Belnenor.Android.Extensions;
using Belnenor.Android.General;
using Belnenor.Android.Views;
using Belnenor.Android.Widgets;
using Belnenor.Common;
using Belnenor.Core.ViewModels;
using Belnenor.Services.General.DeepLinking.Consumers;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;

namespace Belnenor.Android
{
    public class UserProjectCommentsListFragment : BaseFragment<UserProjectCommentsViewModel>
    {
        private ILogger logger;
        private IInternetHandler internetHandler;
        private IAnalyticsServices analyticsServices;

        private Button sendButton;
        private EditText commentEditText;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            logger = IoCWrapper.Resolve<ILogger>();
            internetHandler = IoCWrapper.Resolve<IInternetHandler>();
            analyticsServices = IoCWrapper.Resolve<IAnalyticsServices>();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            // The base call's result is not used. The binding-inflated layout is what gets
            // returned, and it has no parent.
            return this.BindingInflate(Resource.Layout.fragment_userproject_comments, null);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            sendButton = View.FindViewById<Button>(Resource.Id.send_comment_button);
            // The layout holds an ExtendedEditText, which is used here through the EditText type.
            commentEditText = View.FindViewById<ExtendedEditText>(Resource.Id.comment_edittext);

            // SendButtonClick catches its own exceptions around the add, so the awaited handler
            // does not rethrow those.
            sendButton.Click += async (sender, e) => await SendButtonClick();

            var deepLinkConsumer = DeepLinkService.GetConsumer<UserProjectDeepLinkConsumer>();
            // A pending user-project link pre-fills the comment once. Marking it consumed keeps
            // later views from reusing it.
            if (deepLinkConsumer != null)
            {
                commentEditText.Text = deepLinkConsumer.UserProjectDefaultComment;
                DeepLinkService.SetConsumed();
            }
        }

        private async Task SendButtonClick()
        {
            var text = commentEditText.Text;

            // Whitespace-only text is dropped silently, with no alert.
            if (string.IsNullOrWhiteSpace(text))
            {
                return;
            }

            if (internetHandler.IsInternetConnected())
            {
                try
                {
                    if (await ViewModel.AddComment(text))
                    {
                        var trackingprms = new System.Collections.Generic.Dictionary<object, object>() {
                            {"Project Id", ViewModel.UserProjectId },
                            {"Project Name", ViewModel.UserProjectName }
                        };

                        // A project whose id equals the current user's id is tagged as the user's
                        // own. Any other project is tagged as a peer's.
                        if (ViewModel.UserProjectId == ViewModel.CurrentUserId)
                        {
                            trackingprms["Project Type"] = "User Project";
                        }
                        else
                        {
                            trackingprms["Project Type"] = "Peer Project";
                        }

                        analyticsServices.TrackEvent("User Project Add Comment", trackingprms);

                        commentEditText.Text = string.Empty;

                        // hide keyboard
                        var inputManager = (global::Android.Views.InputMethods.InputMethodManager)Activity.GetSystemService(global::Android.Content.Context.InputMethodService);
                        inputManager.HideSoftInputFromWindow(View.WindowToken, global::Android.Views.InputMethods.HideSoftInputFlags.None);
                        return;
                    }

                    // The add returned false, so a generic alert with an empty message is shown.
                    this.ShowErrorAlert("");
                    logger.Error("Add comment failed");
                }
                catch (Exception ex)
                {
                    this.ShowErrorAlert("");
                    logger.Error(ex, "SendButtonClick");
                }
            }
            else
            {
                // Offline, the view model is never called and a localized noInternet message is
                // shown.
                this.ShowErrorAlert(ViewModel.GetText("noInternet"));
            }

            return;
        }

        public override void OnViewModelSet()
        {
            base.OnViewModelSet();

            // The view model can be set before the view exists. In that case no adapter is
            // attached here.
            if (View != null)
            {
                var listView = View.FindViewById<MvxListView>(Resource.Id.comments_listview);
                listView.Adapter = new UserProjectCommentsAdapter(Context, (IMvxAndroidBindingContext)BindingContext);
            }
        }
    }
}
