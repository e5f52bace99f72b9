using System;
using System.Windows.Data;

namespace PhotoMizer3.Utils
{
	class PixelRoundConverter : IValueConverter
	{
		public object Convert(object pt, Type i, object o, System.Globalization.CultureInfo s)
		{
			int x;
			if (pt != null)
				x = checked((int)double.Parse(pt.ToString()));
			else
				x = 0;
			return (double)x;
		}

		public object ConvertBack(object pt, Type i, object o, System.Globalization.CultureInfo s)
		{
			throw new NotImplementedException();
		}
	}
}
