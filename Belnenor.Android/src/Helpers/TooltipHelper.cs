/*
 * Builds a TextView styled as a tooltip. It chooses an arrow background by orientation, tints it
 * with the highlight color, sizes the text from the sp20 dimension times a factor, applies the
 * secondary font and makes the text scrollable. The caller still has to add the returned view to a
 * layout and position it.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Text.Method;
using Android.Util;
using Android.Widget;
using AndroidX.Core.Content;

namespace Belnenor.Android.Helpers
{
    public static class TooltipHelper
    {
        public static TextView GetTooltip(Context context, string text, TooltipOrientation orientation = TooltipOrientation.Bottom, float fontSizeFactor = 1f)
        {
            TextView tooltipTextView = new TextView(context);
            tooltipTextView.SetTextColor(new Color(ContextCompat.GetColor(context, Belnenor.Android.Resource.Color.white)));
            int resource = 0;
            // Bottom and any value not listed fall through to the default tooltip_up drawable.
            switch (orientation)
            {
                case TooltipOrientation.Left:
                    resource = Belnenor.Android.Resource.Drawable.tooltip_left;
                    break;
                case TooltipOrientation.Right:
                    resource = Belnenor.Android.Resource.Drawable.tooltip_right;
                    break;
                case TooltipOrientation.None:
                    resource = Belnenor.Android.Resource.Drawable.tooltip;
                    break;
                default:
                    resource = Belnenor.Android.Resource.Drawable.tooltip_up;
                    break;
            }
            Drawable drawable = GetTintedDrawable(context, resource, Belnenor.Android.Resource.Color.highlight);
            // If setting Background throws, the deprecated SetBackgroundDrawable is tried instead.
            try
            {
                tooltipTextView.Background = drawable;
            }
            catch
            {
                tooltipTextView.SetBackgroundDrawable(drawable);
            }
            tooltipTextView.Text = text;
            // GetDimension already returns pixels, so the unit is Px. For example, a factor of 1.5
            // gives one and a half times the sp20 pixel size.
            tooltipTextView.SetTextSize(ComplexUnitType.Px, context.Resources.GetDimension(Belnenor.Android.Resource.Dimension.sp20) * fontSizeFactor);
            ThemeManager.ApplyFont(tooltipTextView, ThemeManager.Font.Secondary);
            // ScrollingMovementMethod lets text longer than the view's height scroll.
            tooltipTextView.MovementMethod = new ScrollingMovementMethod();
            return tooltipTextView;
        }

        private static Drawable GetTintedDrawable(Context context, int drawableResId, int colorResId)
        {
            Drawable originalDrawable = ContextCompat.GetDrawable(context, drawableResId);
            Color tintColor = new Color(ContextCompat.GetColor(context, colorResId));

            // SetTint needs API 21 or later, so older devices get a SrcAtop color filter instead.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
            {
                // A missing drawable is returned as null without being tinted.
                originalDrawable?.SetTint(tintColor);
            }
            else if (originalDrawable != null)
            {
                originalDrawable.SetColorFilter(tintColor, PorterDuff.Mode.SrcAtop);
            }

            return originalDrawable;
        }

        public enum TooltipOrientation
        {
            /// <summary>
            /// Explicit numbers fix each orientation's integer value.
            /// </summary>
            Bottom = 0,
            Left = 1,
            Right = 2,
            None = 3
        }
    }
}
