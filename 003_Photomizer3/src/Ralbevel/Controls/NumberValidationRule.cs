using System.Globalization;
using System.Windows.Controls;

namespace Ralbevel.Controls
{
  public class NumberValidationRule : ValidationRule
  {
    public override ValidationResult Validate( object value, CultureInfo cultureInfo )
    {
      double result;
      // Parses with the current culture, not cultureInfo. Null or non-string values fail.
      bool isInt = double.TryParse( value as string, out result );
      return new ValidationResult( isInt, "input must be a number" ); // error message if the input is not a number
    }
  }
}
