using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Globalization;

namespace Ralbevel.Controls
{
    /// <summary>
    /// Accepts only integer text within the inclusive MinValue to MaxValue range; both bounds
    /// default to 0, so only "0" passes until they are set.
    /// </summary>
    public class NumberInRangeValidationRule : System.Windows.Controls.ValidationRule
    {
        public int MaxValue
        {
            get
            {
                return this.maxValue;
            }
            set
            {
                this.maxValue = value;
            }
        }

        private int maxValue;

        public int MinValue
        {
            get
            {
                return this.minValue;
            }
            set
            {
                this.minValue = value;
            }
        }

        private int minValue;

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            int num = this.MinValue;
            // The value is parsed from its ToString text, so a non-integer value makes the parse
            // fail and the input is rejected.
            bool flag = int.TryParse(value.ToString(), out num);
            // Both bounds are inclusive: with MinValue 1 and MaxValue 10, "10" passes while "11"
            // and "abc" fail.
            if (flag && num >= this.MinValue && num <= this.MaxValue)
            {
                return ValidationResult.ValidResult;
            }
            return new ValidationResult(false, string.Format(4.ToString(), this.MinValue, this.MaxValue));
        }
    }

    public class UnsignedNumberValidationRule : System.Windows.Controls.ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            int num = 0;
            // A value that is not a string becomes null here, so the parse fails and the input is
            // rejected.
            bool flag = int.TryParse(value as string, out num);
            // Zero counts as valid; only negative integers are rejected after a successful parse.
            if (flag && num < 0)
            {
                flag = false;
            }
            return new ValidationResult(flag, 5.ToString());
        }

        public UnsignedNumberValidationRule()
        {
        }
    }
}
