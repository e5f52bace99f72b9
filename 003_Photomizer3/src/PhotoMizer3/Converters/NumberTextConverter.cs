/*
 * Turns a bound number into display text and parses edited text back into a double.
 */
using System;
using System.Windows.Data;

namespace PhotoMizer3.Converters
{
    class NumberTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The parse uses the current thread culture rather than the culture argument, and text
            // that is not a number throws.
            return double.Parse(value.ToString());
        }
    }
}
