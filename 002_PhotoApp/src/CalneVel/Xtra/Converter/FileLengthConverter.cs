/*
 * Formats a byte count as a whole number of Gb, Mb or Kb, cutting off the remainder. Below 1024 it
 * returns the bare number.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace CalneVel.Xtra.Converter
{
    public class FileLengthConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {            
            // Unboxing needs a boxed long; an int or null throws.
            long size = (long)value;
            string result = size.ToString();

            // Example: 1572864 is at least 1048576 but below 1073741824, and 1572864 >> 20 is 1,
            // so the result is "1Mb".
            if (size >= 1073741824) { result = string.Format("{0}Gb", size >> 30); }
            else if (size >= 1048576) { result = string.Format("{0}Mb", size >> 20); }
            else if (size >= 1024) { result = string.Format("{0}Kb", size >> 10); }

            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

    }
}
