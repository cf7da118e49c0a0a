/*
 * Supplies fonts and font sizes from a themes manager, which is resolved from the IoC container on
 * first use and kept in a static field. GetFont loads each of the two fonts from the assets fonts
 * folder the first time it is asked for and caches the Typeface per Font value. GetFontSize scales
 * a size by the theme's factor for that font, and ApplyFont applies both to a TextView.
 */
using Android.App;
using Android.Content.Res;
using Android.Graphics;
using Android.Util;
using Android.Widget;
using Belnenor.Android.General;
using Belnenor.Services.Managers;
using System.Collections.Generic;

namespace Belnenor.Android
{
    public static class ThemeManager
    {
        private static IThemesManager themesManager;
        private static Dictionary<Font, Typeface> fontTypefaces;

        public enum Font
        {
            Main,
            Secondary
        }

        public static IThemesManager GetTheme()
        {
            if (themesManager == null)
            {
                themesManager = IoCWrapper.Resolve<IThemesManager>();
            }

            return themesManager;
        }

        private static Dictionary<Font, Typeface> GetTypefaces()
        {
            if (fontTypefaces == null)
            {
                fontTypefaces = new Dictionary<Font, Typeface>(2);
            }

            return fontTypefaces;
        }

        public static Typeface GetFont(AssetManager assetManager, Font font)
        {
            var theme = GetTheme();
            var typefaces = GetTypefaces();

            // Once a font is cached, later changes to the theme's font names are not picked up.
            if (typefaces.TryGetValue(font, out var typeface))
            {
                return typeface;
            }

            var fontName = font == Font.Main ? theme.Fonts.MainFont : theme.Fonts.SecondaryFont;
            // The name comes from the theme and is looked up under the fonts folder. A null result
            // falls back to the default typeface.
            typeface = Typeface.CreateFromAsset(assetManager, $"fonts/{fontName}") ?? Typeface.Default;

            typefaces.Add(font, typeface);

            return typeface;
        }

        public static float GetFontSize(float size, Font font)
        {
            var theme = GetTheme();
            var fontScale = font == Font.Main ? theme.Fonts.MainFontSize : theme.Fonts.SecondaryFontSize;
            // For example, a size of 14 with a scale of 1.2 gives 16.8.
            return size * fontScale;
        }

        public static void ApplyFont(TextView textView, Font font)
        {
            textView.Typeface = GetFont(Application.Context.Assets, font);
            // TextSize is in pixels, so the result is set in Px units. Calling this twice scales
            // twice: 14 becomes 16.8, then 20.16.
            textView.SetTextSize(ComplexUnitType.Px, GetFontSize(textView.TextSize, font));
        }
    }
}
