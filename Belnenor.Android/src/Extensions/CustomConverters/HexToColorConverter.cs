/*
 * MvvmCross converter that turns color text such as "#FF0000" into an Android Color; it works in
 * one direction only, and ConvertBack yields null.
 */
using Android.Graphics;
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace Belnenor.Android.Extensions.CustomConverters
{
    public class HexToColorConverter : IMvxValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // ParseColor throws on text it cannot read, and the cast throws for values that are
            // not strings.
            return Color.ParseColor((string)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
