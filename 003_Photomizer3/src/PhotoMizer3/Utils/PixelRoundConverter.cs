/*
 * Truncates a bound number to whole pixels and returns it as a double, with null treated as zero.
 */
using System;
using System.Windows.Data;

namespace PhotoMizer3.Utils
{
	class PixelRoundConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			int x;
			if (value != null)
				x = checked((int)double.Parse(value.ToString()));
			else
				x = 0;
			return (double)x;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
