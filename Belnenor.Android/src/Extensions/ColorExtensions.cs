using Android.Graphics;

namespace Belnenor.Android.Extensions
{
    public static class ColorExtensions
    {
        /// <summary>
        /// A positive percentage moves each channel toward 255 and a negative one toward 0; alpha
        /// is kept. Example: red 100 gives 177 at 50 and 50 at -50.
        /// </summary>
        public static Color LighterFor(this Color color, int percentage)
        {
            int red = color.R;
            int blue = color.B;
            int green = color.G;
            int alpha = color.A;

            var abstPercentage = percentage / 100f;
            if (abstPercentage < 0)
            {
                abstPercentage = 1 + abstPercentage;
                red = (int)(red * abstPercentage);
                blue = (int)(blue * abstPercentage);
                green = (int)(green * abstPercentage);
            }
            else
            {
                red = (int)((255 - red) * abstPercentage) + red;
                blue = (int)((255 - blue) * abstPercentage) + blue;
                green = (int)((255 - green) * abstPercentage) + green;

            }

            return new Color(red, green, blue, alpha);
        }
    }
}
