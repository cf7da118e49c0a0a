/*
 * Adds one remote image to a CoordinateLayout as a Runnable, so it can be posted to the thread
 * that owns the layout. Run creates an AppImageView sized from the original dimensions, the
 * layout's ScaleRatio and scaleFactor. It places the view at the icon's X and Y with a left,
 * vertically centred pivot, adds it to the layout, and sets the image URL last.
 */
using Android.Graphics;
using Android.Views;
using Java.Lang;
using Belnenor.Android.Extensions;
using Belnenor.Android.General;
using Belnenor.Android.Widgets;
using Belnenor.Android.Widgets.Lesson;
using Belnenor.Models;
using System;
using static Android.Views.ViewGroup;
using static Belnenor.Android.Widgets.Lesson.CoordinateLayout;
using View = Android.Views.View;
using Rect = Android.Graphics.Rect;

namespace Belnenor.Android.Views.Lesson
{
    public class LessonIconCreator : Java.Lang.Object, IRunnable
    {
        private PositionResource icon;
        private CoordinateLayout coordinateLayout;
        private int originalWidth;
        private int originalHeight;
        private int scaleFactor;

        public LessonIconCreator(PositionResource icon, CoordinateLayout coordinateLayout, int originalWidth, int originalHeight, int scaleFactor)
        {
            this.icon = icon;
            this.coordinateLayout = coordinateLayout;
            this.originalWidth = originalWidth;
            this.originalHeight = originalHeight;
            this.scaleFactor = scaleFactor;
        }

        public void Run()
        {
            var view = new AppImageView(coordinateLayout.Context);

            // Example: ScaleRatio 2 and scaleFactor 3 give 3, so a 40 by 20 original becomes 120
            // by 60.
            float scaleArg = (coordinateLayout.ScaleRatio / 2) * scaleFactor;
            // Width and height are scaled, but icon X and Y go in unscaled, like the design-unit
            // points LessonIntroFragment writes into CoordinateLayout.LayoutParams.
            var layoutParams = new CoordinateLayout.LayoutParams(UIHelper.ConvertToInt(originalWidth * scaleArg), UIHelper.ConvertToInt(originalHeight * scaleArg), UIHelper.ConvertToInt(icon.X), UIHelper.ConvertToInt(icon.Y));
            layoutParams.HorizontalPivot = HorizontalPivot.Left;
            layoutParams.VerticalPivot = VerticalPivot.Center;
            view.LayoutParameters = layoutParams;
            coordinateLayout.AddView(view);

            // Resize and Cache are set before ImageUrl, so both are already in place when the URL
            // is assigned.
            view.Resize = true;
            view.Cache = false;
            view.ImageUrl = icon.Url;
        }
    }
}
