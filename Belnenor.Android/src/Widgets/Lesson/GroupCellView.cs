/*
 * One cell of a lesson group. It wraps an inflated layout containing a number, a fill image that
 * scales in for the active state, an inactive image and an optional thumbnail. A non-empty
 * thumbnail URL switches the cell to thumbnail mode: the fill images stay hidden, animations run
 * with zero duration, and the number color no longer changes. AnimateActive and AnimateInactive
 * flip isActive only when the scale animation ends, and then notify AnimationEventHandler. Asking
 * for the state the cell already has fires the handler immediately.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;

namespace Belnenor.Android.Widgets.Lesson
{
   public class GroupCellView
    {
        private readonly Context context;
        private TextView number;
        private View view;
        private ImageView activeImageView;
        private ImageView inActiveImageView;
        private AppImageView thumbImageView;
        private bool isActive;
        /// <summary>
        /// cellColor tints the fill image, and backgroundColor colors the number over a filled cell
        /// or a thumbnail.
        /// </summary>
        private readonly int cellColor;
        private readonly int backgroundColor;

        public string BorderColor { get; set; }       

        public string ThumbImageUrl
        {

            get
            {
                return thumbImageView.ImageUrl;
            }

            set
            {
                // Null or empty values are ignored, so any earlier thumbnail and thumbnail mode
                // stay as they were.
                if (!string.IsNullOrEmpty(value))
                {
                    thumbImageView.ImageUrl = value;
                    thumbImageView.Visibility = ViewStates.Visible;
                    activeImageView.Visibility = ViewStates.Invisible;
                    inActiveImageView.Visibility = ViewStates.Invisible;
                    number.SetTextColor(new Color(backgroundColor));
                    thumbImageView.RoundedCorners = 15;                   
                }
            }
        }

        public bool IsCrop
        {
            set
            {
                thumbImageView.IsCenterCrop = value;
            }
        }

        public bool IsBorderEnabled
        {
            set
            {
                // BorderColor must already hold a string that Color.ParseColor accepts before this
                // is set to true, because the parsing happens here.
                if (value)
                {
                    thumbImageView.RoundedCornersBorderColor = Color.ParseColor(BorderColor);
                }
                else
                {
                    thumbImageView.RoundedCornersBorderColor = null;
                }
            }        
        }

        public int Number
        {
            set
            {
                number.Text = Convert.ToString(value);
            }
        }

        public View View => view;

        public bool IsActive => isActive;

        public EventHandler AnimationEventHandler { get; set; }

        public GroupCellView(Context context, ViewGroup root)
        {
            this.context = context;           
            // The layout is inflated against root only to get matching layout params and is not
            // attached here; GroupView.AddCell adds it to the container.
            view = LayoutInflater.From(context).Inflate(Resource.Layout.LessonGroupCellView, root, false);
            number = view.FindViewById<ExtendedTextView>(Resource.Id.numberTextView);
            activeImageView = view.FindViewById<ImageView>(Resource.Id.activeImageView);
            inActiveImageView = view.FindViewById<ImageView>(Resource.Id.inActiveImageView);
            thumbImageView = view.FindViewById<AppImageView>(Resource.Id.thumbImageView);
            isActive = false;
            cellColor = ContextCompat.GetColor(context, Resource.Color.white);
            backgroundColor = ContextCompat.GetColor(context, Resource.Color.backgroundColor);
            InitGroupCell();
        }

        public void AnimateActive(int duration)
        {           
            if (!isActive)
            {
                AnimateFill(0, 1, duration);
            }
            else
            {
                OnAnimationEnd();
            }
        }

        public void AnimateInactive(int duration)
        {
            if (isActive)
            {
                AnimateFill(1, 0, duration);
            }
            else {
                OnAnimationEnd();
            }
        }

        private void AnimateFill(int fromX, int toX, int duration)
        {            
            if (string.IsNullOrEmpty(thumbImageView.ImageUrl))
            {
                activeImageView.Visibility = ViewStates.Visible;
            }
            var scaleAnimation = GetAnimation(fromX, toX, duration);
            activeImageView.StartAnimation(scaleAnimation);
            SetAdditionalActiveAnimation();
        }

        private global::Android.Views.Animations.ScaleAnimation GetAnimation(int fromX, int toX, int duration)
        {
            // Scales along X from fromX to toX while Y stays at 1, around the default pivot at the
            // left edge, so the fill grows from left to right.
            var scaleAnimation = new global::Android.Views.Animations.ScaleAnimation(fromX, toX, 1, 1);
            scaleAnimation.Duration = string.IsNullOrEmpty(thumbImageView.ImageUrl)
                  ? duration
                  : 0;
            // The end handler is chosen from isActive as it is now, before the animation changes
            // it, so an active cell gets the inactive handler.
            if (isActive)
            {
                scaleAnimation.AnimationEnd += OnSetInActiveAnimationEnd;
            }
            else
            {
                scaleAnimation.AnimationEnd += OnSetActiveAnimationEnd;
            }
            return scaleAnimation;
        }

        private void SetAdditionalActiveAnimation()
        {
            if (!string.IsNullOrEmpty(thumbImageView.ImageUrl))
            {
                return;
            }
            // Without a thumbnail, the inactive image is hidden while the cell turns active and
            // shown while it turns inactive.
            inActiveImageView.Visibility = ViewStates.Visible;          
            if (!isActive)
            {
                inActiveImageView.Visibility = ViewStates.Gone;
            }           
        }

        private void OnSetActiveAnimationEnd(object sender, global::Android.Views.Animations.Animation.AnimationEndEventArgs animationEndEventArgs)
        {
            isActive = true;
            OnAnimationEnd();
        }

        private void OnSetInActiveAnimationEnd(object sender, global::Android.Views.Animations.Animation.AnimationEndEventArgs animationEndEventArgs)
        {
            if (string.IsNullOrEmpty(thumbImageView.ImageUrl))
            {
                // The fill has just scaled down to zero width. Hiding it keeps it from reappearing
                // at full size once the animation no longer applies.
                activeImageView.Visibility = ViewStates.Gone;
            }
            isActive = false;
            OnAnimationEnd();
        }

        private void OnAnimationEnd()
        {
            SetNumberColor();
            // The cell itself is passed as the sender, with null event args.
            AnimationEventHandler?.Invoke(this, null);
        }

        private void SetNumberColor()
        {
            if (!string.IsNullOrEmpty(thumbImageView.ImageUrl))
            {
                return;
            }
            // An active cell draws its number in backgroundColor over the white fill, and an
            // inactive cell draws it in white.
            var color = isActive
                  ? backgroundColor
                  : Color.White.ToArgb();
            number.SetTextColor(new Color(color));
        }

        private void InitGroupCell()
        {
            activeImageView.SetColorFilter(new Color(cellColor));
            ThemeManager.ApplyFont(number, ThemeManager.Font.Main);
        }
    }
}
