/*
 * A sliding popup that pages through a PositionTip's tip data, one ComplexTipItemFragment per
 * item, and records how long each page is viewed. InitUI starts a stopwatch. Each page change
 * resets every item fragment, logs the time spent on the page being left, and restarts timing.
 * Closing logs the last page and unhooks both handlers.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.ViewPager.Widget;
using Belnenor.Android.General;
using Belnenor.Android.Widgets.SlidingPopup;
using Belnenor.Core;
using Belnenor.Models;
using Belnenor.Services.Managers;
using MvvmCross.ViewModels;
using MvxViewPager.Droid.Adapters;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Belnenor.Android
{
    public class ComplexTipSlidingPopup : MvxSlidingPopupFragment
    {
        private IStatisticsManager statisticsManager;

        private PositionTip positionTip;
        private ViewPager viewPager;
        private ImageView closeButton;
        private Stopwatch stopwatch;
        private int tipIndex;
        private int stepId;

        /// <summary>
        /// This is the index of the page being timed. It is reported with each activity.
        /// </summary>
        private int currentImageIndex;

        public ComplexTipSlidingPopup(Context context, int layoutResId, int stepId, int tipIndex, object sourceObject)
            : base(context, layoutResId, sourceObject)
        {
            this.stepId = stepId;
            this.tipIndex = tipIndex;
            stopwatch = new Stopwatch();
            // If the source object is not a PositionTip this is null, and the pager gets no
            // adapter.
            positionTip = sourceObject as PositionTip;
        }

        protected override void InitUI(View view)
        {
            base.InitUI(view);

            currentImageIndex = 0;

            stopwatch.Reset();
            stopwatch.Start();

            InitViews(view);
        }

        public void InitViews(View view)
        {
            // InitViews sets statisticsManager and the views, and OnClosePopup relies on them, so
            // InitUI must run before the popup closes.
            statisticsManager = IoCWrapper.Resolve<IStatisticsManager>();
            closeButton = view.FindViewById<ImageView>(Resource.Id.close_button);
            viewPager = view.FindViewById<ViewPager>(Resource.Id.viewPager);

            closeButton.Click += CloseButton_Click;
            viewPager.PageSelected += ViewPager_PageSelected;

            var fragmentsInfo = new List<FragmentInfo>();
            if (positionTip != null && positionTip.TipData != null)
            {
                foreach (var item in positionTip.TipData)
                {
                    fragmentsInfo.Add(new FragmentInfo(typeof(ComplexTipItemFragment),
                        new ComplexTipDataViewModel(item, positionTip.TipData.Count == 1)));
                }

                viewPager.Adapter = new MvxViewPagerFragmentAdapter(Context, ChildFragmentManager, fragmentsInfo);
            }
        }

        private void CloseButton_Click(object sender, EventArgs e)
        {
            ClosePopup();
        }

        protected override void OnClosePopup()
        {
            statisticsManager.AddActivity(stepId, stopwatch.Elapsed, EStepActivityType.Tip, tipIndex, this.currentImageIndex);
            closeButton.Click -= CloseButton_Click;
            viewPager.PageSelected -= ViewPager_PageSelected;
            base.OnClosePopup();
        }

        private void ViewPager_PageSelected(object sender, ViewPager.PageSelectedEventArgs e)
        {
            // Every item fragment is reset, not only the one being left.
            foreach (FragmentInfo fragment in (viewPager.Adapter as MvxViewPagerFragmentAdapter).FragmentsInfo)
            {
                (fragment?.Fragment as ComplexTipItemFragment)?.Reset();
            }

            stopwatch.Stop();
            // The time is logged under the old index before it is updated. For example, moving
            // from page 0 to page 1 after 5 s logs 5 s for index 0.
            statisticsManager.AddActivity(stepId, stopwatch.Elapsed, EStepActivityType.Tip, tipIndex, this.currentImageIndex);
            this.currentImageIndex = e.Position;

            stopwatch.Reset();
            stopwatch.Start();
        }
    }
}
