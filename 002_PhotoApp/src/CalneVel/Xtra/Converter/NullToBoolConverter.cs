using System;
using System.Globalization;
using Xamarin.Forms;

namespace CalneVel.Xtra.Converter
{
    /// <summary>
    /// Returns true for null and false for any other value; ConvertBack always gives null.
    /// </summary>
    public class NullToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value == null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
