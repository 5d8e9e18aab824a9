/*
 * Binding converter that takes a parameter of the form first;;;second. It returns the first text
 * when the value is null and the second text for any other value.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace CalneVel.Xtra.Converter
{
    public class NullToParameterizedStringConverter : IValueConverter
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

            if (value == null)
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
