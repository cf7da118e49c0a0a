/*
 * Shifts a color's red, green and blue channels toward black or toward white by a percentage, and
 * keeps alpha as it is.
 */
using Android.Graphics;

namespace Belnenor.Android.Extensions
{
    public static class ColorExtensions
    {
        public static Color LighterFor(this Color color, int percentage)
        {
            int red = color.R;
            int blue = color.B;
            int green = color.G;
            int alpha = color.A;

            var fraction = percentage / 100f;
            // A negative percentage darkens by scaling each channel by 1 plus the fraction: -20 on
            // red 200 gives 200 * 0.8 = 160.
            if (fraction < 0)
            {
                fraction = 1 + fraction;
                red = (int)(red * fraction);
                blue = (int)(blue * fraction);
                green = (int)(green * fraction);
            }
            else
            {
                // A positive percentage moves each channel that fraction of the way to 255: 50 on
                // red 100 gives (int)(155 * 0.5) + 100 = 177.
                red = (int)((255 - red) * fraction) + red;
                blue = (int)((255 - blue) * fraction) + blue;
                green = (int)((255 - green) * fraction) + green;

            }

            return new Color(red, green, blue, alpha);
        }
    }
}
