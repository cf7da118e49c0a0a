/*
 * Extension helpers for showing error dialogs and delayed kit suggestions from activities and
 * fragments, plus a non-generic Count. The three public ShowErrorAlert overloads take the hosting
 * BaseActivity and the view model from an activity or a fragment and pass them to one private
 * method. That method shows at most one alert per activity at a time, using the activity's
 * HasAlert flag. SuggestKit waits on a background task, then returns to the UI thread to build a
 * ShopKitViewModel and show it in a sliding popup.
 */
using System;
using Android.App;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Belnenor.Android.Extensions.Listeners;
using Belnenor.Android.General;
using Belnenor.Android.Views;
using Belnenor.Android.Widgets.SlidingPopup;
using Belnenor.Core.ViewModels;
using Belnenor.Common;
using MvvmCross.ViewModels;
using Belnenor.Models;
using MvvmCross.Platforms.Android.Views.Fragments;

namespace Belnenor.Android.Extensions
{
    public static class IEnumerableExtensions
    {
        /// <summary>
        /// Uses ICollection.Count when the source has it; otherwise walks the whole sequence once,
        /// counting each MoveNext.
        /// </summary>
        public static int Count(this System.Collections.IEnumerable source)
        {
            if (source is System.Collections.ICollection collection)
                return collection.Count;

            int count = 0;
            var enumerator = source.GetEnumerator();
            while (enumerator.MoveNext()) count++;
            return count;
        }
    }

    public static class MvxActivityExtensions
    {
        public static void ShowErrorAlert(this BaseActivity activity, string message = "", Action click = null)
        {
            ShowErrorAlert(activity, activity.ViewModel, message, click);
        }

        public static void ShowErrorAlert(this BaseFragment fragment, string message = "", Action click = null)
        {
            ShowErrorAlert(fragment.Activity, fragment.ViewModel, message, click);
        }

        public static void ShowErrorAlert(this MvxDialogFragment fragment, string message = "", Action click = null)
        {
            // The fragment's activity must be a BaseActivity, or this cast throws here, before the
            // try in the private method can catch it.
            ShowErrorAlert((BaseActivity)(fragment.Activity), fragment.ViewModel, message, click);
        }

        private static void ShowErrorAlert(BaseActivity activity, IMvxViewModel viewModel, string message, Action click = null)
        {
            try
            {
                // A null activity makes the whole condition false, so nothing is shown; while
                // HasAlert is true, further calls are ignored rather than stacked.
                if (!activity?.HasAlert ?? false)
                {
                    activity.HasAlert = true;
                    // An empty message falls back to the view model's translated unexpectedError
                    // text, or to a fixed English text when the view model is not a
                    // TranslatableViewModel.
                    if (string.IsNullOrEmpty(message))
                    {
                        if (viewModel is TranslatableViewModel translatableViewModel)
                        {
                            message = translatableViewModel.GetText("unexpectedError");

                        }
                        else
                        {
                            message = "Error occured, please try again later";
                        }
                    }

                    Dialog dialog = new AlertDialog.Builder(activity).SetMessage(message).SetNeutralButton("Ok", (senderAlert, args) =>
                    {
                        activity.HasAlert = false;
                    }).Create();

                    // Pressing Ok dismisses the dialog too, so the callback runs once, here; closing
                    // the dialog without pressing Ok also clears HasAlert and does not block later alerts.
                    dialog.SetOnDismissListener(new OnDismissListener(() => {
                        activity.HasAlert = false;
                        click?.Invoke();
                    }));

                    dialog.Show();
                }
            }
            catch (Exception ex)
            {
                // Any failure while building or showing the dialog is logged as a warning through
                // the IoC logger and is not rethrown.
                IoCWrapper.Resolve<ILogger>().Warn(ex.ToString());
            }
        }

        public static void SuggestKit(this BaseActivity activity, KitSuggestion kitSuggestion, int defaultDelay, EShopKitOpenType openType)
        {
            // Nothing happens unless there is a suggestion that carries a kit id.
            if (kitSuggestion != null && !string.IsNullOrEmpty(kitSuggestion.SuggestionKitId)) {
                System.Threading.Tasks.Task.Run(async () => {
                    int delay = defaultDelay;
                    // A positive delay on the suggestion overrides defaultDelay, both in
                    // milliseconds: SuggestionKitDelay 0 with defaultDelay 3000 waits 3000 ms.
                    if (kitSuggestion.SuggestionKitDelay > 0)
                    {
                        delay = kitSuggestion.SuggestionKitDelay;
                    }

                    await System.Threading.Tasks.Task.Delay(delay);

                    // The view model and the popup are created on the UI thread because views must
                    // be; the view model is built by the IoC container so that its dependencies
                    // are injected.
                    activity.RunOnUiThread(() => {
                        var shopKitViewModel = MvvmCross.Mvx.IoCProvider.IoCConstruct<ShopKitViewModel>();
                        shopKitViewModel.SetKitData(kitSuggestion.SuggestionKitId, string.Empty, kitSuggestion.SuggestionKitText);
                        new KitMvxSlidingPopUp(activity, Resource.Layout.layout_shop_kit_sliding_pop_up_product_view, shopKitViewModel).Show();       
                    });
                });
            }
        }
    }
}
