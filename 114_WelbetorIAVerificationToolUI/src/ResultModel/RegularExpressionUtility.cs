/*
 * Builds a regular expression that accepts an optionally negative integer with at most a given
 * number of decimal digits.
 */
using System.Text.RegularExpressions;
using Global = System.Globalization;

namespace Welbetor.IA.VerificationTool.UI.ResultModel
{
    static public class RegularExpressionUtility
    {
        public static string GetRegexFormat(int digital)
        {

            string signal = Regex.Escape(string.Format("{0}", Global.CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator));

            // With digital 2 and separator "." this gives ^\-?[0-9]+(\.[0-9]{0,2})?$, which
            // accepts "-3.1" and "3." but rejects "3.123".
            string regexFormat = @"^\-?[0-9]+(" + signal + @"[0-9]{0," + string.Format("{0}", digital) + @"})?$";
            return regexFormat;
        }


    }

}
