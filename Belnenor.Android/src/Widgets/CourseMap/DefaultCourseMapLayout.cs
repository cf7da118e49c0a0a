/*
 * Custom ViewGroup that stacks its children vertically in three columns: center, left and right. A
 * center child acts as a full-width row: it starts below the lowest point of all three columns,
 * and both side columns then restart below it, with the right column always set lower by
 * defaultRightOffset. OnMeasure and OnLayout walk the children with the same offset logic, so the
 * first sizes the view and the second places each child relative to the horizontal midpoint. Each
 * child's column comes from its DefaultCourseMapLayoutParams.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Belnenor.Android.Widgets.CourseMap
{
    public class DefaultCourseMapLayout : ViewGroup
    {
        private float defaultOffset;
        private float defaultRightOffset;
        private float offsetBetweenItems;
        private int horizontalmargin;

        public DefaultCourseMapLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            InitAttributes(context, attrs);
        }

        public DefaultCourseMapLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Dimensions are read by index from the styleable array. The JNI-handle constructor skips
        /// this step, which leaves all four fields at 0.
        /// </summary>
        private void InitAttributes(Context context, IAttributeSet attrs)
        {           
            var styledAttributes = context.ObtainStyledAttributes(attrs, Resource.Styleable.DefaultCourseMapLayout);
            try
            {
                defaultOffset = styledAttributes.GetDimension(0, 0);
                defaultRightOffset = styledAttributes.GetDimension(1, 0);
                offsetBetweenItems = styledAttributes.GetDimension(3, 0);
                horizontalmargin = Convert.ToInt32(styledAttributes.GetDimension(2, 0));
            }
            finally
            {
                styledAttributes.Recycle();
            }
        }

        /// <summary>
        /// The offset arithmetic here has to match OnLayout step for step, or the measured height
        /// will not match where the children are actually placed.
        /// </summary>
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {           
            var count = ChildCount;           

            var leftYOffset = defaultOffset;
            // Both side columns start at defaultOffset, but the right one begins
            // defaultRightOffset lower, at the top and again after every center item.
            var rightYOffset = defaultOffset + defaultRightOffset;
            var centerYOffset = defaultOffset;

            var leftX = 0f;
            var maxCenterX = 0f;
            var rightX = 0f;
            var childState = 0;

            for (var i = 0; i < count; i++)
            {
                var child = GetChildAt(i);
                if (child.Visibility == ViewStates.Gone)
                    continue;
                MeasureChild(child, widthMeasureSpec, heightMeasureSpec);
                var layoutParams = (DefaultCourseMapLayoutParams) child.LayoutParameters;
                if (layoutParams.Position == DefaultCourseMapLayoutParams.Center)
                {
                    // A center child at index 0 starts at defaultOffset rather than the maximum,
                    // which would include the right column's extra offset. The check uses the raw
                    // child index, so it only applies when that child comes first.
                    if(i == 0)
                    {
                        centerYOffset = defaultOffset;
                    }
                    else {
                        // Worked example with defaultOffset 10, defaultRightOffset 20 and spacing
                        // 5. Center h40 at index 0 sits at top 10, which sets center 55, left 55
                        // and right 75. Left h30 sits at 55, leaving left at 90. Right h50 sits at
                        // 75, leaving right at 130. A following center child then starts at
                        // max(90, 130, 55) = 130.
                        centerYOffset = Math.Max(Math.Max(leftYOffset, rightYOffset), centerYOffset);
                    }
                    centerYOffset = centerYOffset + child.MeasuredHeight + offsetBetweenItems;
                    leftYOffset = centerYOffset;
                    rightYOffset = centerYOffset + defaultRightOffset;
                    maxCenterX = Math.Max(maxCenterX, child.MeasuredWidth);
                }
                else if (layoutParams.Position == DefaultCourseMapLayoutParams.Left)
                {
                    leftYOffset += child.MeasuredHeight + offsetBetweenItems;
                    leftX = Math.Max(leftX, child.MeasuredWidth);
                }
                else
                {
                    rightYOffset += child.MeasuredHeight + offsetBetweenItems;
                    rightX = Math.Max(rightX, child.MeasuredWidth);
                }

                // This gathers the children's too-small flags so that ResolveSizeAndState can pass
                // them upward. The height version is shifted by 16, which is where Android keeps
                // the measured height state bits.
                childState = CombineMeasuredStates(childState, child.MeasuredState);
            }

            var resolvedHeight = Convert.ToInt32(Math.Max(Math.Max(leftYOffset, rightYOffset), centerYOffset));
            // The side columns sit on either side of the midpoint, so the wider one is doubled.
            // For example, left 100, right 80 and margin 16 give (100 + 16) * 2 = 232, which beats
            // a widest center child of 200.
            var resolvedWidth = Convert.ToInt32(Math.Max((Math.Max(leftX, rightX) + horizontalmargin) * 2, maxCenterX));
            SetMeasuredDimension(ResolveSizeAndState(resolvedWidth, widthMeasureSpec, childState),
                ResolveSizeAndState(resolvedHeight, heightMeasureSpec, childState << 16));
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            var count = ChildCount;          

            var leftYOffset = defaultOffset;
            var rightYOffset = defaultOffset + defaultRightOffset;
            var centerYOffset = defaultOffset;          

            var childLeft = 0;
            var childTop = 0;
            var childRight = 0;
            var childBottom = 0;

            for (var i = 0; i < count; i++)
            {
                var child = GetChildAt(i);
                if (child.Visibility == ViewStates.Gone)
                    continue;
                var layoutParams = (DefaultCourseMapLayoutParams) child.LayoutParameters;
                if (layoutParams.Position == DefaultCourseMapLayoutParams.Center)
                {
                    if (i == 0)
                    {
                        centerYOffset = defaultOffset;
                    } else {
                        centerYOffset = Math.Max(Math.Max(leftYOffset, rightYOffset), centerYOffset);
                    }
                    // Offsets are first worked out relative to the midpoint, then moved by (r - l)
                    // / 2 at the end.
                    childLeft = -child.MeasuredWidth / 2;
                    childRight = childLeft + child.MeasuredWidth;
                    childTop = Convert.ToInt32(centerYOffset);
                    centerYOffset = centerYOffset + child.MeasuredHeight + offsetBetweenItems;
                    leftYOffset = centerYOffset;
                    rightYOffset = centerYOffset + defaultRightOffset;                    
                }
                else
                {
                    if (layoutParams.Position == DefaultCourseMapLayoutParams.Left)
                    {
                        // Left items are right-aligned to the midpoint and right items are
                        // left-aligned to it, each pushed horizontalmargin away from the center.
                        childLeft = -child.MeasuredWidth;
                        childRight = 0;
                        childTop = Convert.ToInt32(leftYOffset);
                        childLeft -= horizontalmargin;
                        childRight -= horizontalmargin;
                        leftYOffset += child.MeasuredHeight + offsetBetweenItems;
                    }
                    else
                    {
                        childLeft = 0;
                        childRight = child.MeasuredWidth;
                        childTop = Convert.ToInt32(rightYOffset);
                        childLeft += horizontalmargin;
                        childRight += horizontalmargin;
                        rightYOffset += child.MeasuredHeight + offsetBetweenItems;
                    }                  
                }
                childBottom = childTop + child.MeasuredHeight;
                // l and r are in the parent's coordinates, so the local midpoint is (r - l) / 2.
                childLeft += (r - l) / 2;
                childRight += (r - l) / 2;
                child.Layout(childLeft, childTop
                    , childRight, childBottom);
            }
        }

        /// <summary>
        /// Together with the Generate overrides below, this ensures that every child carries
        /// DefaultCourseMapLayoutParams, so the casts in OnMeasure and OnLayout hold. Params
        /// converted from another type keep their width and height but get Position Center.
        /// </summary>
        protected override bool CheckLayoutParams(LayoutParams p)
        {
            return p is DefaultCourseMapLayoutParams;
        }

        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams()
        {
            return new DefaultCourseMapLayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
        }

        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs)
        {
            return new DefaultCourseMapLayoutParams(Context, attrs);
        }

        protected override ViewGroup.LayoutParams GenerateLayoutParams(ViewGroup.LayoutParams p)
        {
            return new DefaultCourseMapLayoutParams(p);
        }
    }

}
