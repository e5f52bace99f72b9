/*
 * Supplies a fallback image when the bound image is null.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace PhotoMizer3.Utils
{
	class DefaultImageConverter : IValueConverter
	{
		public object Convert(object imagePath, Type targetType, object defaultImagePath, CultureInfo culture)
		{
			if(imagePath == null)
				return new BitmapImage(new Uri(defaultImagePath.ToString(), UriKind.Relative));
			// Non-null values pass through unchanged.
			return imagePath;
		}

		public object ConvertBack(object imagePath, Type targetType, object defaultImagePath, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
