/*
 * Draws a horizontal border line across the bottom of the view with an upward triangle notch,
 * centred over the selected page's share of the width. The width is split into one equal slice per
 * page. SetViewPager supplies the page count, and OnPageSelected moves the notch. Compute rebuilds
 * both cached paths whenever the size or the selection changes, so OnDraw only paints them,
 * filling the triangle first and then stroking the line over it. Nothing is drawn while the page
 * count is zero.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using System;

namespace Belnenor.Android.Widgets.ViewPagerIndicator
{
    public class TrianglePageIndicator : View
    {
        private int width;
        private int height;

        /// <summary>
        /// Defaults used by the context-only constructor and for any attribute missing from XML;
        /// sizes are in pixels, colors are packed ARGB ints.
        /// </summary>
        private int borderColor = (int)Color.Black;
        private int outerColor = (int)Color.Black;
        private float borderWidth = 10;
        private float triangleBaseWidth = 10;
        private float triangleHeight = 10;

        private int selectedPosition;
        private int total;

        private Paint borderPaint;
        private Paint outerPaint;

        private Path linePath = new Path();
        private Path trianglePath = new Path();

        public TrianglePageIndicator(Context context) : base(context)
        {
            Init();
        }

        public TrianglePageIndicator(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            // Any styled attribute set in XML overrides the matching default above before Init
            // builds the paints.
            var typedArray = context.Theme.ObtainStyledAttributes(attrs, Resource.Styleable.TrianglePageIndicator, 0, 0);
            try
            {
                borderColor = (int)typedArray.GetColor(Resource.Styleable.TrianglePageIndicator_tabBorderColor, borderColor);
                outerColor = (int)typedArray.GetColor(Resource.Styleable.TrianglePageIndicator_tabOuterColor, outerColor);
                borderWidth = typedArray.GetDimension(Resource.Styleable.TrianglePageIndicator_tabThickness, borderWidth);
                triangleBaseWidth = typedArray.GetDimension(Resource.Styleable.TrianglePageIndicator_tabBaseWidth, triangleBaseWidth);
                triangleHeight = typedArray.GetDimension(Resource.Styleable.TrianglePageIndicator_tabHeight, triangleHeight);
            }
            finally
            {
                // In the finally block, so the typed array is recycled even if reading a value
                // throws.
                typedArray.Recycle();
            }
            Init();
        }

        /// <summary>
        /// The paints copy the color and width values when they are built, so fields changed after
        /// this point are not seen by drawing.
        /// </summary>
        private void Init()
        {
            borderPaint = new Paint();
            borderPaint.StrokeWidth = borderWidth;
            borderPaint.Color = new Color(borderColor);
            borderPaint.SetStyle(Paint.Style.Stroke);
            borderPaint.StrokeCap = Paint.Cap.Square;

            outerPaint = new Paint();
            outerPaint.Color = new Color(outerColor);
            outerPaint.SetStyle(Paint.Style.Fill);
        }

        private void Compute()
        {
            ResetPaths();
            if (total == 0)
            {
                return;
            }

            // The stroke is centred on its path, so lifting the line by half the border width
            // keeps the full stroke inside the bottom edge.
            var halfBorderWidth = borderWidth / 2;
            // width / total is integer division before the float conversion: width 1080 and total
            // 7 give slices of 154, leaving 2 pixels past the last slice.
            float sliceWidth = width / total;
            // The centre of slice n is (n + 1) * slice - slice / 2: with width 900 and 3 pages,
            // slice is 300, and position 1 puts the apex at x = 450.
            float triangleCenter = ((selectedPosition + 1) * sliceWidth) - (sliceWidth / 2);
            var triangleStart = triangleCenter - (triangleBaseWidth / 2);
            var triangleEnd = triangleCenter + (triangleBaseWidth / 2);

            float line = height - halfBorderWidth;

            // line y-position
            linePath.MoveTo(0, line);
            linePath.LineTo(triangleStart, line);

            // start triangle
            linePath.MoveTo(triangleStart, line);
            // The apex sits triangleHeight above the bottom edge, and each side is drawn as its
            // own segment from the line up to that point.
            linePath.LineTo(triangleCenter, height - triangleHeight);
            linePath.MoveTo(triangleCenter, height - triangleHeight);
            linePath.LineTo(triangleEnd, line);

            // end triangle
            linePath.MoveTo(triangleEnd, line);
            linePath.LineTo(width, line);

            linePath.Close();

            // The filled triangle starts at the bottom edge, not at the line, so the fill also
            // covers the strip under the stroke.
            trianglePath.MoveTo(triangleStart, height);
            trianglePath.LineTo(triangleCenter, height - triangleHeight);
            trianglePath.LineTo(triangleEnd, height);
            trianglePath.Close();
        }

        protected override int SuggestedMinimumHeight
        {
            // Convert.ToInt32 rounds half to even, so a dimension of 10.5 gives 10.
            get { return Convert.ToInt32(triangleHeight); }
        }

        protected override int SuggestedMinimumWidth
        {
            get { return Convert.ToInt32(triangleBaseWidth); }
        }

        /// <summary>
        /// EXACTLY uses the given size. AT_MOST uses the smaller of the suggested minimum and the
        /// limit. UNSPECIFIED uses the suggested minimum, so wrap_content resolves to
        /// triangleBaseWidth by triangleHeight.
        /// </summary>
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            int measuredWidth = 0;
            int measuredHeight = 0;

            var widthMode = MeasureSpec.GetMode(widthMeasureSpec);
            var widthSize = MeasureSpec.GetSize(widthMeasureSpec);
            var heightMode = MeasureSpec.GetMode(heightMeasureSpec);
            var heightSize = MeasureSpec.GetSize(heightMeasureSpec);

            if (widthMode == MeasureSpecMode.Exactly)
            {
                measuredWidth = widthSize;
            }
            else if (widthMode == MeasureSpecMode.AtMost)
            {
                measuredWidth = Math.Min(SuggestedMinimumWidth, widthSize);
            }
            else
            {
                measuredWidth = SuggestedMinimumWidth;
            }

            if (heightMode == MeasureSpecMode.Exactly)
            {
                measuredHeight = heightSize;
            }
            else if (heightMode == MeasureSpecMode.AtMost)
            {
                measuredHeight = Math.Min(SuggestedMinimumHeight, heightSize);
            }
            else
            {
                measuredHeight = SuggestedMinimumHeight;
            }

            this.SetMeasuredDimension(measuredWidth, measuredHeight);
        }

        protected override void OnSizeChanged(int w, int h, int oldw, int oldh)
        {
            base.OnSizeChanged(w, h, oldw, oldh);
            this.width = w;
            this.height = h;
            // Compute needs the real width and height, and they are only stored here, so the paths
            // are rebuilt on every resize.
            Compute();
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);
            if (total == 0)
            {
                return;
            }

            // Filling first lets the border stroke paint over the triangle's edges.
            canvas.DrawPath(trianglePath, outerPaint);
            canvas.DrawPath(linePath, borderPaint);
        }

        private void ResetPaths()
        {
            linePath.Reset();
            trianglePath.Reset();
        }

        public void SetViewPager(AndroidX.ViewPager.Widget.ViewPager viewPager)
        {
            // The page count is read only here, so the indicator keeps the old slice count until
            // SetViewPager is called again.
            this.total = viewPager.Adapter.Count;
            this.RequestLayout();

            // If we already have a current position, show it.
            OnPageSelected(viewPager.CurrentItem);
        }

        public void OnPageSelected(int position)
        {
            // The position is not range-checked; it is used only to place the notch in Compute,
            // and Invalidate then schedules OnDraw.
            this.selectedPosition = position;
            Compute();
            Invalidate();
        }
    }
}
