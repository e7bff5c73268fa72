/*
 * Extension methods on DataErrorInfoObject that parse text as a double, rewrite the text in a
 * given format, and add or clear a validation error under a given name. The basic overload only
 * checks that the text parses. The ranged overload calls the basic one first and then applies a
 * lower bound, an upper bound or both, where NaN means no bound. The last overload is shorthand
 * for an inclusive upper bound.
 */
using System;
using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.SELVATRA.Maintenance.Resources;

namespace Welbetor.IA.SELVATRA.Maintenance.UI.Model
{
    public static class InputExtension
    {
        public static bool ParseInput(this DataErrorInfoObject instance, string name, ref string s, string format, out double result)
        {
            result = 0;
            // double.TryParse without a provider uses the current culture, so decimal separators
            // follow the user's settings.
            if(double.TryParse(s, out result))
            {
                // The value makes a round trip through the format. For example, input "3.14159"
                // with format "F2" becomes "3.14" in the caller's string, and result is parsed
                // again from that text so it equals the shown 3.14, not 3.14159.
                s = result.ToString(format);
                result = double.Parse(s);
                instance.RemoveDataError(name);
                return true;
            }
            else
            {
                // When parsing fails, result is 0, the caller's string is left untouched and false
                // is returned.
                instance.AddDataError(name, Resources.Resources.ErrorMsg_InputDoubleValue);
                return false;
            }
        }

        /// <summary>
        /// Returns false both for unparsable text and for an out-of-range value. In either case the
        /// error stored under name reflects the last check made.
        /// </summary>
        public static bool ParseInput(this DataErrorInfoObject instanace, string name, ref string s, string format, out double result, double min, double max, Func<double, double, double, bool> compare = null, bool canEqualToMin = false, bool canEqualToMax = false)
        {
            bool retValue = false;
            result = 0;
            if (ParseInput(instanace, name, ref s, format, out result))
            {
                //带上下限
                if (!double.IsNaN(min) && !double.IsNaN(max))
                {
                    if (compare == null)
                    {
                        // The default comparison excludes min and includes max. With min 0 and max
                        // 10, the value 0 is rejected while 0.5 and 10 are accepted. In this
                        // two-bound branch only compare decides, so the canEqualTo flags apply
                        // only to the one-sided branches below.
                        compare = new Func<double, double, double, bool>((r, min_value, max_value) => { return r > min_value && r <= max_value; });
                    }
                    
                    if (compare(result, min, max))
                    {
                        instanace.RemoveDataError(name);
                        retValue = true;
                    }
                    else
                    {
                        // The message shows both bounds in the same format as the input.
                        instanace.AddDataError(name, string.Format(Resources.Resources.ErrorMsg_InputRangDoubleValue, min.ToString(format), max.ToString(format)));
                        retValue = false;
                    }
                }
                //大于下限
                else if (!double.IsNaN(min) && double.IsNaN(max))
                {
                    // Lower bound only. canEqualToMin decides whether min itself passes: with min
                    // 0, an input of 0 passes only when the flag is true.
                    if (canEqualToMin)
                    {
                        if (result >= min)
                        {
                            instanace.RemoveDataError(name);
                            retValue = true;
                        }
                        else
                        {
                            instanace.AddDataError(name, string.Format(Resources.Resources.ErrorMsg_InputGreaterOrEqualDoubleValue, min.ToString(format)));
                            retValue = false;
                        }
                    }
                    else if (result > min)
                    {
                        instanace.RemoveDataError(name);
                        retValue = true;
                    }
                    else
                    {
                        instanace.AddDataError(name, string.Format(Resources.Resources.ErrorMsg_InputGreaterDoubleValue, min.ToString(format)));
                        retValue = false;
                    }
                }
                //小于上限
                else if (!double.IsNaN(max) && double.IsNaN(min))
                {
                    // Upper bound only, mirroring the lower-bound branch, with canEqualToMax
                    // deciding whether max itself passes.
                    if (canEqualToMax)
                    {
                        if (result <= max)
                        {
                            instanace.RemoveDataError(name);
                            retValue = true;
                        }
                        else
                        {
                            instanace.AddDataError(name, string.Format(Resources.Resources.ErrorMsg_InputLessOrEqualDoubleValue, max.ToString(format)));
                            retValue = false;
                        }
                    }
                    else if (result < max)
                    {
                        instanace.RemoveDataError(name);
                        retValue = true;
                    }
                    else
                    {
                        instanace.AddDataError(name, string.Format(Resources.Resources.ErrorMsg_InputLessDoubleValue, max.ToString(format)));
                        retValue = false;
                    }
                }
                else
                {
                    // Both bounds are NaN, so any parsed number is accepted and the error already
                    // cleared by the basic parse stays cleared.
                    retValue = true;
                }
            }

            return retValue;
        }

        /// <summary>
        /// Upper limit only: valid_max_value itself is accepted, no lower limit is checked.
        /// </summary>
        public static bool ParseInput(this DataErrorInfoObject instance, string name, ref string s, string format, out double result, double valid_max_value)
        {
            // Because min is NaN, this call takes the upper-only branch, where neither compare nor
            // canEqualToMin is consulted.
            return ParseInput(instance, name, ref s, format, out result, double.NaN, valid_max_value, null, false, true);
        }

    }
}
