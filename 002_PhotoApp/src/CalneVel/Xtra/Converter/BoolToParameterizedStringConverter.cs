/*
 * Binding converter that takes a parameter of the form first;;;second and picks one of the two
 * texts by a bool. It returns the first text when the value is true and the second when it is
 * false or null. ConvertBack throws.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace CalneVel.Xtra.Converter
{
    public class BoolToParameterizedStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The parameter's runtime type must be exactly string.
            if (parameter == null || parameter.GetType() != typeof(string))
            {
                throw new NotSupportedException("Der BoolToParameterizedStringConverter erfordert einen string Doppelparemeter z.B. Ja;;;Nein");
            }
            // The split keeps empty entries. Without ";;;" there is only one element and reading
            // index 1 throws. Example: "Ja;;;Nein" gives "Ja" and "Nein".
            string true_value = (parameter as string).Split(new string[] { ";;;" }, StringSplitOptions.None)[0];
            string false_value = (parameter as string).Split(new string[] { ";;;" }, StringSplitOptions.None)[1];

            if (value != null)
            {
                // The cast throws InvalidCastException for a non-bool value.
                if ((bool)value == true)
                {
                    return true_value;
                }
                else
                {
                    return false_value;
                }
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
