/*
 * Binding converter that takes a parameter of the form first;;;second. It returns the first text
 * for a null or empty string, and the second text otherwise.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace CalneVel.Xtra.Converter
{
    public class StringIsNullOrEmptyToParameterizedStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The parameter's runtime type must be exactly string.
            if (parameter == null || parameter.GetType() != typeof(string))
            {
                throw new NotSupportedException("Der BoolToParameterizedStringConverter erfordert einen string Doppelparemeter z.B. Ja;;;Nein");
            }
            // Without ";;;" in the parameter, reading index 1 throws.
            string true_value = (parameter as string).Split(new string[] { ";;;" }, StringSplitOptions.None)[0];
            string false_value = (parameter as string).Split(new string[] { ";;;" }, StringSplitOptions.None)[1];

            // A whitespace-only string counts as non-empty, and a non-string value makes the cast
            // throw.
            if (value == null || string.IsNullOrEmpty((string)value))
            {
                return true_value;
            }
            else
            {
                return false_value;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
