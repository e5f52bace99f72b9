/*
 * Maps a null binding value to Visible and any other value to Collapsed, so a bound element
 * appears only while the value is absent.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace PhotoMizer3.Utils
{
	class NullToVisibilityConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Only null counts as absent; empty strings or zero still collapse the element.
			if (value == null)
				return Visibility.Visible;
			return Visibility.Collapsed;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
