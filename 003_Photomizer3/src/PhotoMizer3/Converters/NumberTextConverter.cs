using System;
using System.Windows.Data;

namespace PhotoMizer3.Converters
{
    class NumberTextConverter : IValueConverter
    {
        public object Convert(object e, Type i, object o, System.Globalization.CultureInfo s)
        {
            return e.ToString();
        }

        public object ConvertBack(object e, Type i, object o, System.Globalization.CultureInfo s)
        {
            return double.Parse(e.ToString());
        }
    }
}
