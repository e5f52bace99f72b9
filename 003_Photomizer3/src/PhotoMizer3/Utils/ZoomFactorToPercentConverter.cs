/*
 * Turns a zoom into a whole-number percent string and parses it back. Convert multiplies the zoom
 * by an optional factor/divisor from a multi-binding and records factor/divisor in ScaleFactor.
 * ConvertBack divides by that stored ScaleFactor, so it depends on an earlier Convert.
 */
namespace PhotoMizer3.Utils
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Data;

    internal class ZoomFactorToPercentConverter : DependencyObject, IMultiValueConverter
    {
        public static readonly DependencyProperty ScaleFactorProperty;

        public double ScaleFactor {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (double) base.GetValue(ZoomFactorToPercentConverter.ScaleFactorProperty);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                base.SetValue(ZoomFactorToPercentConverter.ScaleFactorProperty, value);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            int percent = 0;
            if (values == null || values.Length <= 1)
            {
                return percent.ToString();
            }
            // Zoom stays 1.0 unless the first value is a double.
            double zoom = 1.0;
            if (values[0].GetType() == typeof(double))
            {
                zoom = (double) values[0];
            }
            if (values[1].GetType() == typeof(double) && values[2].GetType() == typeof(int))
            {
                double factor = (double) values[1];
                int divisor = (int) values[2];
                // Stored so ConvertBack can undo the same scaling.
                ScaleFactor = factor / divisor;
                // For example, zoom 1.5, factor 2.0 and divisor 4 give 100 * 1.5 * 2.0 / 4 = 75,
                // so "75". Fractions are truncated, and the checked cast throws OverflowException
                // outside int range.
                percent = checked((int) (100.0 * zoom * factor / divisor));
                return percent.ToString();
            }
            // Without a double factor and int divisor, the percent comes from the zoom alone, so
            // 1.25 gives "125".
            percent = checked((int) (100.0 * zoom));
            return percent.ToString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            double percent = double.Parse(value.ToString());
            if (targetTypes.Length <= 1)
            {
                throw new NotSupportedException();
            }
            // Only the zoom binding is written back. With ScaleFactor 0.5, "75" gives 75 / 100 /
            // 0.5 = 1.5, while Binding.DoNothing leaves the other two untouched.
            return new object[] {
                percent / 100.0 / ScaleFactor,
                Binding.DoNothing,
                Binding.DoNothing
            };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static ZoomFactorToPercentConverter()
        {
            ScaleFactorProperty = DependencyProperty.Register("ScaleFactor", typeof(double), typeof(ZoomFactorToPercentConverter));
        }
    }
}
