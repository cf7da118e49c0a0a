/*
 * Integer geometry helpers for fitting an image inside a container and for converting between dp
 * and pixels. Every result is rounded down through ConvertToInt. The scale always uses the smaller
 * of the two ratios, so the whole image fits, and GetRelativeScaledCoordinateFor moves a point to
 * match an image centered in its container.
 */
using Android.Content.Res;
using Android.Graphics;
using Android.Util;
using System;

namespace Belnenor.Android.General
{
    public class UIHelper
    {
        /// <summary>
        /// By passing the size of the beacon and the screen size the function returns the Point object which contains the relative x and y coordonates of a target object.
        /// </summary>
        public static Point GetRelativeScaledCoordinateFor(int originalWidth, int originalHeight, int containerWidth, int containerHeight, int x, int y)
        {
            // Example: a 1000x500 image in a 400x400 container gives a scale of 0.4, so point
            // (100,100) becomes (40,40). The scaled height of 200 gives heightDiff -200, which
            // moves y down by 100 to 140, while widthDiff is 0.
            float scale = GetScaleRatio(originalWidth, originalHeight, containerWidth, containerHeight);
            x = ConvertToInt(x * scale);
            y = ConvertToInt(y * scale);
            double heightDiff = Math.Floor(originalHeight * scale) - containerHeight;
            double widthDiff = Math.Floor(originalWidth * scale) - containerWidth;
            x = ConvertToInt(x - (widthDiff / 2));
            y = ConvertToInt(y - (heightDiff / 2));
            return new Point(x, y);
        }

        public static Point GetCenterInsideDimension(int originalWidth, int originalHeight, int containerWidth, int containerHeight)
        {
            // This is the same smaller ratio as GetScaleRatio, applied to return the fitted width
            // and height.
            float scale = Math.Min(containerHeight * 1f / originalHeight, containerWidth * 1f / originalWidth);

            return new Point(ConvertToInt(originalWidth * scale), ConvertToInt(originalHeight * scale));
        }

        public static float GetScaleRatio(int originalWidth, int originalHeight, int containerWidth, int containerHeight)
        {
            return Math.Min(containerWidth * 1f / originalWidth, containerHeight * 1f / originalHeight);
        }

        public static int ToPixels(Resources resources, int dp)
        {
            return ConvertToInt(TypedValue.ApplyDimension(ComplexUnitType.Dip, dp, resources.DisplayMetrics));
        }

        public static int ToDp(Resources resources, int px)
        {
            // Uses horizontal dpi divided by the default density of 160. For example, 320 px at
            // 320 xdpi gives density 2 and a result of 160.
            float density = (resources.DisplayMetrics.Xdpi / (int)DisplayMetricsDensity.Default);
            return ConvertToInt(Math.Round(px / density));
        }

        public static int ConvertToInt(double value)
        {
            // Floor rounds toward negative infinity, so -0.5 becomes -1. Values outside the int
            // range make Convert.ToInt32 throw OverflowException.
            return Convert.ToInt32(Math.Floor(value));
        }
    }
}
