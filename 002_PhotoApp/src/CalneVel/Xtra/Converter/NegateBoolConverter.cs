/*
 * Inverts a bound bool in both directions.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace CalneVel.Xtra.Converter
{
    public class NegateBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null gives false here but true in ConvertBack, so null does not map the same way
            // both ways.
            if (value == null)
            {
                return false;
            }
            else
            {
                // The cast throws for a value that is not a bool.
                return !(bool)value;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return true;
            }
            else
            {
                return !(bool)value;
            }
        }
    }
}
