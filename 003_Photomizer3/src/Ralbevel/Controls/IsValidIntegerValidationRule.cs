/*
 * Rejects any string that int.TryParse cannot read, such as "12.5" or "abc"; a value that is not a
 * string, including null, passes.
 */
using System.Globalization;
using System.Windows.Controls;

namespace Ralbevel.Controls
{
  public class IsValidIntegerValidationRule : ValidationRule
  {
    public override ValidationResult Validate(object value, CultureInfo cultureInfo)
    {
      string str = value as string;
      if (str == null)
        return ValidationResult.ValidResult;

      int result; 
      // Surrounding whitespace and a leading sign are accepted, so " -42 " is valid.
      if( int.TryParse( str, out result ) ) 
          return ValidationResult.ValidResult;  

      return new ValidationResult(false, "input must be an int"); // error message if the input is not int
    }
  }
}
