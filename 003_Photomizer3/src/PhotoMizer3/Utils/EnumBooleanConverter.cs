/*
 * Turns an enum value into true when it matches the enum member named by the string parameter, and
 * turns true back into that member.
 */
#region

using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

#endregion

namespace PhotoMizer3.Utils
{
    internal class EnumBooleanConverter : IValueConverter
    {
        #region IValueConverter Members

        public object
            Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string parameterString = parameter as string;
            if (parameterString == null)
                return DependencyProperty.UnsetValue;

            // Values not defined in their enum type give UnsetValue rather than false.
            if (Enum.IsDefined(value.GetType(), value) == false)
                return DependencyProperty.UnsetValue;

            // The parameter is parsed as the bound value's own enum type, so "Large" against Large
            // gives true.
            object paramvalue = Enum.Parse(value.GetType(), parameterString);
            return paramvalue.Equals(value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string parameterString = parameter as string;
            if (parameterString == null)
                return Binding.DoNothing;
            // Any value other than false yields the named member; false leaves the source
            // unchanged.
            if(!value.Equals(false))
                return Enum.Parse(targetType, parameterString);
            return Binding.DoNothing;
        }

        #endregion
    }
}
