/*
 * Positions children at coordinates given in a reference space, 1024 by 768 unless changed, and
 * converts them through UIHelper into points within the view's current size. Each child carries a
 * LayoutParams with X, Y and a horizontal and a vertical pivot, read from XML or set in code.
 * OnSizeChanged stores the view size before OnLayout runs in the same pass, so the conversion uses
 * the size being laid out. OnLayout then places each measured child so that its pivot corner, edge
 * or centre lands on the converted point, and the LayoutParams overrides keep every child on this
 * params type, which OnLayout casts to.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Belnenor.Android.General;

namespace Belnenor.Android.Widgets.Lesson
{
    public class CoordinateLayout : ViewGroup
    {
        /// <summary>
        /// Position and pivots of one child; OnLayout hands X and Y to UIHelper together with
        /// SystemWidth and SystemHeight, so they are reference-space values. Every constructor sets
        /// all four, falling back to 0, 0, Left and Top.
        /// </summary>
        public class LayoutParams : ViewGroup.LayoutParams
        {
            public int X { get; set; }
            public int Y { get; set; }
            public HorizontalPivot HorizontalPivot { get; set; }
            public VerticalPivot VerticalPivot { get; set; }

            protected LayoutParams(nint javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
                SetDefaultPosition();
                SetDefaultPivots();
            }

            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs)
            {

                // Reads the CoordinateLayout styleable attributes; a missing X or Y gives 0 and
                // missing pivots give Left and Top.
                var array = c.ObtainStyledAttributes(attrs, Resource.Styleable.CoordinateLayout);

                try
                {
                    X = array.GetInt(Resource.Styleable.CoordinateLayout_X, 0);
                    Y = array.GetInt(Resource.Styleable.CoordinateLayout_Y, 0);
                    HorizontalPivot = (HorizontalPivot)array.GetInt(Resource.Styleable.CoordinateLayout_horizontalPivot, (int)HorizontalPivot.Left);
                    VerticalPivot = (VerticalPivot)array.GetInt(Resource.Styleable.CoordinateLayout_verticalPivot, (int)VerticalPivot.Top);
                }
                finally
                {
                    // Recycling in finally returns the TypedArray even when a read throws.
                    array.Recycle();
                }
            }

            /// <summary>
            /// Only width and height come from source; position and pivots reset to defaults.
            /// ViewGroup takes this path for params of another type when a child is added.
            /// </summary>
            public LayoutParams(ViewGroup.LayoutParams source) : base(source)
            {
                SetDefaultPosition();
                SetDefaultPivots();
            }

            public LayoutParams(int width, int height) : base(width, height)
            {
                SetDefaultPosition();
                SetDefaultPivots();
            }

            public LayoutParams(int width, int height, int x, int y) : base(width, height)
            {
                this.X = x;
                this.Y = y;
                SetDefaultPivots();
            }

            private void SetDefaultPivots()
            {
                this.HorizontalPivot = HorizontalPivot.Left;
                this.VerticalPivot = VerticalPivot.Top;
            }

            private void SetDefaultPosition()
            {
                X = 0;
                Y = 0;
            }
        }

        /// <summary>
        /// Ints read from XML are cast straight to these enums, so member order fixes the values 0,
        /// 1 and 2 that the attribute definitions must use.
        /// </summary>
        public enum VerticalPivot
        {
            Top,
            Center,
            Bottom
        }

        public enum HorizontalPivot
        {
            Left,
            Center,
            Right
        }

        /// <summary>
        /// View size in pixels, zero until the first OnSizeChanged.
        /// </summary>
        private int layoutWidth;
        private int layoutHeight;
        public float ScaleRatio => scaleRatio;

        private float scaleRatio;

        /// <summary>
        /// Reference size that child X and Y refer to.
        /// </summary>
        private int systemHeight = 768; // normal height aimed 
        private int systemWidth = 1024; // normal width aimed

        public int SystemWidth { 
            get => systemWidth; 
            set { 
                systemWidth = value; 
                // Changing the reference size recomputes the ratio, lays the children out again
                // and redraws.
                InvalidateScaleRatio();
                this.RequestLayout();
                this.Invalidate();
            } 
        }
        public int SystemHeight { 
            get => systemHeight; 
            set { 
                systemHeight = value; 
                InvalidateScaleRatio();
                this.RequestLayout();
                this.Invalidate();
            } 
        }

        public CoordinateLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }


        public CoordinateLayout(nint javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// base.OnMeasure sets this view's own size from the specs alone, so it takes what the
        /// parent offers rather than wrapping its children. Each visible child is then measured
        /// with its own width and height against the same specs; Gone children are neither measured
        /// nor laid out.
        /// </summary>
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
            var childCount = ChildCount;
            for (int i = 0; i < childCount; i++)
            {
                var child = GetChildAt(i);
                if (child.Visibility != ViewStates.Gone)
                {
                    MeasureChild(child, widthMeasureSpec, heightMeasureSpec);
                }
            }
        }

        /// <summary>
        /// Example: child measured 100 by 40, converted point (300, 200), pivots Center and Bottom.
        /// The rect starts at left 300, top 200, right 400, bottom 240; Bottom shifts it up 40 to
        /// top 160, bottom 200; Center shifts it left 50 to left 250, right 350. Odd sizes lose the
        /// half pixel, as width 101 shifts by 50.
        /// </summary>
        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            var childCount = ChildCount;
            for (int i = 0; i < childCount; i++)
            {
                var child = GetChildAt(i);
                if (child.Visibility != ViewStates.Gone)
                {
                    // The cast holds because CheckLayoutParams rejects other types, and ViewGroup
                    // then converts them through GenerateLayoutParams.
                    var layoutParams = (LayoutParams)child.LayoutParameters;
                    var point = GetCoordinateFor(layoutParams.X, layoutParams.Y);
                    var pivotH = layoutParams.HorizontalPivot;
                    var pivotV = layoutParams.VerticalPivot;
                    int height = child.MeasuredHeight;
                    int width = child.MeasuredWidth;
                    var rect = new Rect
                    {
                        Left = point.X,
                        Top = point.Y,
                        Bottom = point.Y + height,
                        Right = point.X + width
                    };

                    switch (pivotV)
                    {
                        case VerticalPivot.Center:
                            Translate(rect, 0, -height / 2);
                            break;
                        case VerticalPivot.Bottom:
                            Translate(rect, 0, -height);
                            break;
                        default:
                            break;
                    }

                    switch (pivotH)
                    {
                        case HorizontalPivot.Center:
                            Translate(rect, -width / 2, 0);
                            break;
                        case HorizontalPivot.Right:
                            Translate(rect, -width, 0);
                            break;
                        default:
                            break;
                    }

                    child.Layout(rect.Left, rect.Top, rect.Right, rect.Bottom);
                }
            }
        }

        /// <summary>
        /// Runs before OnLayout in the same layout pass, so the ratio and the coordinate conversion
        /// see the new size.
        /// </summary>
        protected override void OnSizeChanged(int w, int h, int oldw, int oldh)
        {
            base.OnSizeChanged(w, h, oldw, oldh);
            layoutWidth = w;
            layoutHeight = h;
            InvalidateScaleRatio();
        }

        /// <summary>
        /// Recomputed whenever either size changes; before the first size change the view size is
        /// still 0 by 0.
        /// </summary>
        private void InvalidateScaleRatio()
        {
            scaleRatio = UIHelper.GetScaleRatio(systemWidth, systemHeight, layoutWidth, layoutHeight);
        }

        protected override bool CheckLayoutParams(ViewGroup.LayoutParams p)
        {
            return p is LayoutParams;
        }

        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams()
        {
            // Children added without params get wrap-content size at 0, 0 with Left and Top
            // pivots.
            return new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
        }

        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs)
        {
            return new LayoutParams(Context, attrs);
        }

        protected override ViewGroup.LayoutParams GenerateLayoutParams(ViewGroup.LayoutParams p)
        {
            return new LayoutParams(p);
        }

        /// <summary>
        /// Builds fresh params that keep only the width and height of the view's current ones, so
        /// pivots go back to Left and Top.
        /// </summary>
        protected void AddViewWithCoordinates(View view, int x, int y)
        {
            var layoutParams = new LayoutParams(view.LayoutParameters);
            layoutParams.X = x;
            layoutParams.Y = y;
            AddView(view, layoutParams);
        }

        private Point GetCoordinateFor(int x, int y)
        {
            return UIHelper.GetRelativeScaledCoordinateFor(systemWidth, systemHeight, layoutWidth, layoutHeight, x, y);
        }

        private void Translate(Rect rect, int dx, int dy)
        {
            rect.Left += dx;
            rect.Top += dy;
            rect.Bottom += dy;
            rect.Right += dx;
        }
    }
}
