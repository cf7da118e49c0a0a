/*
 * Plays queued cell animations one at a time. Add fills the queue, and Run fixes the animation
 * kind and a per-cell duration. Each cell's end event then dequeues and starts the next cell,
 * until the queue empties or Reset stops it, at which point AnimationEventHandler fires.
 */
using System;
using System.Collections.Generic;
using Belnenor.Android.Widgets.Lesson;

namespace Belnenor.Android.Views.Lesson
{
    public class StepAnimator
    {
        private Queue<GroupCellView> animationQueue = new Queue<GroupCellView>();
        private static readonly int maxDuration = 200;

        private StepAnimatorType animatorType;
        private bool isRunning;
        private int animationDuration;

        public EventHandler AnimationEventHandler { get; set; }

        public void Run(StepAnimatorType animatorType)
        {
            this.animatorType = animatorType;
            isRunning = true;

            var count = animationQueue.Count;
            var duration = 400 / (count == 0 ? 1 : count);
            animationDuration = Math.Min(duration, maxDuration);

            RunNextAnimation();
        }

        public void Add(GroupCellView groupCell)
        {
            animationQueue.Enqueue(groupCell);
        }

        public void Reset()
        {
            isRunning = false;
            animationQueue.Clear();
        }

        private void RunNextAnimation()
        {
            if (animationQueue.Count > 0 && isRunning)
            {
                var duration = animationDuration;
                // While more than six cells remain, cells finish instantly, so only the last six
                // visibly animate.
                if(animationQueue.Count > 6)
                {
                    duration = 0;
                }

                var groupCellView = animationQueue.Dequeue();
                // Subscribing here chains the next cell once this one ends; the handler removes
                // itself so a reused cell does not trigger twice.
                groupCellView.AnimationEventHandler += OnCellAnimationEnd;

                switch (animatorType)
                {
                    case StepAnimatorType.Active:
                        groupCellView.AnimateActive(duration);
                        break;
                    case StepAnimatorType.Inactive:
                        groupCellView.AnimateInactive(duration);
                        break;
                }
            }
            else
            {
                // Also reached when Run starts with an empty queue, or when a running cell ends
                // after Reset.
                AnimationEventHandler?.Invoke(this, null);
            }
        }

        private void OnCellAnimationEnd(object sender, EventArgs eventArgs)
        {
            (sender as GroupCellView).AnimationEventHandler -= OnCellAnimationEnd;
            RunNextAnimation();
        }
    }
}
