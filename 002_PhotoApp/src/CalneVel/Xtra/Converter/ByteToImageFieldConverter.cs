/*
 * Turns a bound byte array into an ImageSource and returns null for a null value.
 */
using System;
using System.Globalization;
using System.IO;
using Xamarin.Forms;

namespace CalneVel.Xtra.Converter
{
    public class ByteToImageFieldConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            ImageSource source = null;
            if (value != null)
            {
                // Any non-null value that is not a byte array makes this cast throw.
                var imageAsBytes = (byte[])value;
                // Each call of the lambda wraps the same array in a new MemoryStream.
                source = ImageSource.FromStream(() => new MemoryStream(imageAsBytes));
            }
            return source;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
