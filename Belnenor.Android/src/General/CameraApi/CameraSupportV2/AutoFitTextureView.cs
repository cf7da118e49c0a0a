/*
 * Sizes a TextureView to a set width-to-height ratio: SetAspectRatio stores the ratio and asks for
 * a new layout, and OnMeasure then fits the largest box of that ratio within the given size.
 */
using Android.Content;
using Android.Views;

namespace Belnenor.Android.General.CameraApi.CameraSupportV2
{
    /// <summary>
    /// Camera2 twin of AutoFixSurfaceView: keeps the preview's aspect ratio by shrinking one side to
    /// fit the space it is given.
    /// </summary>
    internal class AutoFitTextureView : TextureView
    {
        private int ratioWidth;
        private int ratioHeight;

        public AutoFitTextureView(Context context) : base(context)
        {
        }

        public void SetAspectRatio(int width, int height)
        {
            ratioWidth = width;
            ratioHeight = height;
            // Without a new layout pass, the old measured size would stay until something else
            // triggers measuring.
            RequestLayout();
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);

            var width = MeasureSpec.GetSize(widthMeasureSpec);
            var height = MeasureSpec.GetSize(heightMeasureSpec);

            // Until a ratio is set (either side zero), the view takes the full given size, which
            // also keeps the divisions below from dividing by zero.
            if (ratioWidth == 0 || ratioHeight == 0)
            {
                SetMeasuredDimension(width, height);
            }
            else if (width < (float)height * ratioWidth / ratioHeight)
            {
                SetMeasuredDimension(width, width * ratioHeight / ratioWidth);
            }
            else
            {
                // Example: ratio 4:3 in 1000x600 gives 600*4/3 = 800, not below 1000, so 800x600.
                SetMeasuredDimension(height * ratioWidth / ratioHeight, height);
            }
        }
    }
}
