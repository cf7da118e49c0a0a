/*
 * MvvmCross converter between a boxed int and its decimal text.
 */
using Android.Graphics;
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace Belnenor.Android.Extensions.CustomConverters
{
    public class IntToStringConverter : IMvxValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Unboxing needs an actual boxed int; any other type throws.
            return ((int)value).ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Parses with the current culture and ignores the culture argument; text that is not
            // numeric or that overflows throws.
            return int.Parse((string)value);
        }
    }
}
