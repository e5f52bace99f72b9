using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace PhotoMizer3.Utils
{
	class NullToVisibilityConverter : IValueConverter
	{
		public object Convert(object obj, Type i, object o, CultureInfo s)
		{
			if (obj == null)
				return Visibility.Visible;
			return Visibility.Collapsed;
		}

		public object ConvertBack(object obj, Type i, object o, CultureInfo s)
		{
			throw new NotImplementedException();
		}
	}
}
