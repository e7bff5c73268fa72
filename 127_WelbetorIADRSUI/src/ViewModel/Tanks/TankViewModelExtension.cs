/*
 * Extension methods that turn a text input into a double for a TankViewModel, rewrite the text in
 * the given format, and add or clear a data error stored under the given name. The range overload
 * first runs the plain parse and then checks the value against min and max, where a NaN bound
 * means that bound is not checked. Every path that parses ends in AddDataError or RemoveDataError
 * for that name.
 */
using System;
using Welbetor.IA.DRS.UI.Resources;

namespace Welbetor.IA.DRS.UI.ViewModel.Tanks
{
    public static class TankViewModelExtension
    {
        public static bool ParseInput(this TankViewModel tank, string name, ref string s, string format, out double result)
        {
            result = 0.00d;
            if (double.TryParse(s, out result))
            {
                // The value is formatted and then parsed back, so the result equals the displayed
                // text. For example, "3.14159" with format "F2" gives s = "3.14" and a result of
                // 3.14.
                s = result.ToString(format);
                result = double.Parse(s);
                tank.RemoveDataError(name);
                return true;
            }
            else
            {
                // On failure, s is left unchanged and result stays 0.
                tank.AddDataError(name, Strings.ErrorMsg_InputDoubleValue);
                return false;
            }
        }
        public static bool ParseInput(this TankViewModel tank, string name, ref string s, string format, out double result, double min, double max
            , Func<double, double, double, bool> compare = null, bool canEqualToMin = false, bool canEqualToMax = false)
        {
            bool isSuccess = false;
            result = 0.00d;
            // A parse failure leaves isSuccess false and keeps the error recorded by the plain
            // parse.
            if (tank.ParseInput(name, ref s, format, out result))
            {
                // When both bounds are set, canEqualToMin and canEqualToMax are ignored, and a
                // supplied compare replaces the default rule.
                if (!double.IsNaN(min) && !double.IsNaN(max))
                {
                    if (compare == null)
                    {
                        compare = (r, min_value, max_value) =>
                        {
                            // The default rule excludes min and includes max. With min 0 and max
                            // 10, an input of 0 fails and an input of 10 passes.
                            return r > min_value && r <= max_value;
                        };
                    }
                    if (compare(result, min, max))
                    {
                        tank.RemoveDataError(name);
                        isSuccess = true;
                    }
                    else
                    {
                        // The message uses the name, the reformatted text, and both bounds in the
                        // same format.
                        tank.AddDataError(name, string.Format(Strings.ErrorMsg_InputRangDoubleValue, name, s, min.ToString(format), max.ToString(format)));
                        isSuccess = false;
                    }
                }
                else if (!double.IsNaN(min) && double.IsNaN(max))
                {
                    // Only min is set here. canEqualToMin chooses between >= and >.
                    if (canEqualToMin)
                    {
                        if (result >= min)
                        {
                            tank.RemoveDataError(name);
                            isSuccess = true;
                        }
                        else
                        {
                            tank.AddDataError(name, string.Format(Strings.ErrorMsg_InputGreaterOrEqualDoubleValue, name, min.ToString(format)));
                            isSuccess = false;
                        }
                    }
                    else
                    {
                        if (result > min)
                        {
                            tank.RemoveDataError(name);
                            isSuccess = true;
                        }
                        else
                        {
                            tank.AddDataError(name, string.Format(Strings.ErrorMsg_InputGreaterDoubleValue, name, min.ToString(format)));
                            isSuccess = false;
                        }
                    }
                }
                else if (!double.IsNaN(max) && double.IsNaN(min))
                {
                    // Only max is set here. canEqualToMax chooses between <= and <.
                    if (canEqualToMax)
                    {
                        if (result <= max)
                        {
                            tank.RemoveDataError(name);
                            isSuccess = true;
                        }
                        else
                        {
                            tank.AddDataError(name, string.Format(Strings.ErrorMsg_InputLessOrEqualDoubleValue, name, max.ToString(format)));
                            isSuccess = false;
                        }
                    }
                    else
                    {
                        if (result < max)
                        {
                            tank.RemoveDataError(name);
                            isSuccess = true;
                        }
                        else
                        {
                            tank.AddDataError(name, string.Format(Strings.ErrorMsg_InputLessDoubleValue, name, max.ToString(format)));
                            isSuccess = false;
                        }
                    }
                }
                else
                {
                    // Both bounds are NaN, so any parsed value passes. Its error was already
                    // cleared by the plain parse.
                    isSuccess = true;
                }

            }
            return isSuccess;
        }
    }
}
