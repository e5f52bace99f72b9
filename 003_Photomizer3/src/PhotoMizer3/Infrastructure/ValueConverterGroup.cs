/*
 * Chains value converters into one converter for a single binding, usable only in the
 * source-to-target direction.
 */
namespace PhotoMizer3.Infrastructure
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Windows.Data;

    internal class ValueConverterGroup : List<IValueConverter>, IValueConverter
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Seeds with the input and feeds each converter's output to the next in list order, so
            // an empty group returns the value unchanged.
            return this.Aggregate<IValueConverter, object>(value, (current, converter) => converter.Convert(current, targetType, parameter, culture));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
