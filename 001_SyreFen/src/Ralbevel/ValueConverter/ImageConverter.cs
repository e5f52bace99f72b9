/*
 * Lets WPF bindings show a System.Drawing.Image by encoding it as a BMP in memory and loading that
 * into a BitmapImage. Null gives null, a string is passed through unchanged, and ConvertBack
 * returns null, so the conversion works one way only.
 */
using Ralbevel.Exceptions;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.IO;
using System.Globalization;

namespace Ralbevel.ValueConverter
{
    [ValueConversion(typeof(System.Drawing.Image), typeof(ImageSource))]
    public class ImageConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            // Only the exact string type passes through; any other value that is not an Image
            // makes the cast below throw.
            if (value.GetType().Equals(typeof(string)))
            {
                return value;
            }

            System.Drawing.Image img = (System.Drawing.Image)value;

            // Convert System.Drawing.Image to ImageSource
            BitmapImage imageSource = new BitmapImage();
            imageSource.BeginInit();

            MemoryStream memoryStream = new MemoryStream();

            img.Save(memoryStream, System.Drawing.Imaging.ImageFormat.Bmp);
            // Save leaves the stream at its end, so rewinding is needed for the BitmapImage to
            // read the encoded bytes.
            memoryStream.Seek(0, SeekOrigin.Begin);
            // StreamSource must be set between BeginInit and EndInit for the image to load from
            // it.
            imageSource.StreamSource = memoryStream;
            imageSource.EndInit();

            return imageSource;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }

}
