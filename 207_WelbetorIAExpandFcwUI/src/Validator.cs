/*
 * Checks user-entered temperature and pressure values for a UI and turns failures into localized
 * error text. Each method returns null or an empty string when the value passes and a formatted
 * message when it fails. The two pair checks only test that a lower value is below an upper one.
 * The range checks take limits stored in kelvin or kPa, convert the user's value into that base
 * unit for the test, and convert the limits into the user's unit for the message. Calls are
 * independent and keep no state, so callers can run them in any order and combine the results.
 */
using System.Globalization;
using Welbetor.IA.Fcw.Calculations.Commons.Conversion;
using Welbetor.IA.Fcw.Common.Utility;
using Welbetor.IA.Fcw.Datatypes.Units;
using Welbetor.IA.Fcw.Resource.Properties;
using Welbetor.IA.Fcw.UI.Common.Utility;
using System;

namespace Welbetor.IA.ExpandFcw.UI
{
    /// <summary>
    /// Holds only static methods with no fields, so every check depends only on its arguments and
    /// the resource lookups. Callers should test results with string.IsNullOrEmpty, because a pass
    /// is reported as an empty string by some methods and as null by the temperature range checks.
    /// </summary>
    public class Validator
    {
        /// <summary>
        /// Check min temperature greater than max temperature
        /// </summary>
        /// <param name="temp1">Min temperature</param>
        /// <param name="temp2">Max temperature</param>
        /// <param name="cultureID">current culture</param>
        /// <returns>Error message</returns>
        public static string CheckTemperature(double temp1, double temp2, int cultureID)
        {
            // A pass leaves this as an empty string, not null, unlike the temperature range
            // methods below.
            string errorMessage = string.Empty;
            // Equal values fail too, so a lower value of 20 and an upper value of 20 produce the
            // error; no unit conversion is done, so both values must already be in the same unit.
            if (temp1 >= temp2)
            {
                // The lookup result is cast with as, so a resource that is not a string gives null
                // here.
                errorMessage = ResourceUtil.GetResource(typeof(Errors), "MinTempGreaterThanMaxTempError", cultureID) as string;
            }

            return errorMessage;
        }

        /// <summary>
        /// Check temperature range
        /// </summary>
        /// <param name="tempUnit">Temperature unit</param>
        /// <param name="temp1">Min temperature</param>
        /// <param name="temp2">Max temperature</param>
        /// <param name="minTemp">Minimum temperature</param>
        /// <param name="maxTemp">Maximum temperature</param>
        /// <param name="isMaxTemp">true: max temperature, false: min temperature</param>
        /// <param name="cultureID">current culture</param>
        /// <returns>Error message</returns>
        public static string CheckTemperatureRange(TemperatureUnits tempUnit, double temp1, double temp2, double minTemp, double maxTemp, bool isMaxTemp, int cultureID)
        {
            // These locals hold the converted values. The Kelvin case leaves all four unset
            // because it uses the raw arguments.
            double temperature;
            double temperature1;
            double minTemperature;
            double maxTemperature;
            // Stays null when the value passes or when tempUnit matches none of the four cases, so
            // an unknown unit is reported as a pass.
            string errorMsg = null;

            // The limits minTemp and maxTemp are treated as kelvin in every case: inputs are
            // brought to kelvin before comparison, and only the message shows the limits in the
            // user's unit.
            switch (tempUnit)
            {
                case TemperatureUnits.Celsius:
                    // Both inputs are converted even though only one is tested. The limits are
                    // converted back from kelvin to Celsius only for display; the comparison still
                    // uses the kelvin limits.
                    temperature = TemperatureConversion.ConvertCelciusToKelvin(temp1);
                    temperature1 = TemperatureConversion.ConvertCelciusToKelvin(temp2);
                    minTemperature = TemperatureConversion.ConvertKelvinToCelcius(minTemp);
                    maxTemperature = TemperatureConversion.ConvertKelvinToCelcius(maxTemp);

                    // isMaxTemp picks exactly one of the two following blocks, so only temp1 is
                    // tested when it is false and only temp2 when it is true; the other input is
                    // converted but ignored.
                    if (!isMaxTemp)
                    {
                        // Bounds are inclusive: a value exactly equal to minTemp or maxTemp in
                        // kelvin passes.
                        if (temperature < minTemp || temperature > maxTemp)
                        {
                            // Placeholders are filled as {0} lower limit, {1} upper limit, {2}
                            // unit name. The lower limit's pattern always keeps one integer digit,
                            // while the upper limit's pattern has none required, so an upper limit
                            // of 0.5 prints as ".5" in the current culture.
                            errorMsg = string.Format(CultureInfo.CurrentCulture, ResourceUtil.GetResource(typeof(Errors), "MinTempRangeError", cultureID) as string, minTemperature.ToString("##0.########", CultureInfo.CurrentCulture), maxTemperature.ToString("###.########", CultureInfo.CurrentCulture), EnumUtil.ToEnumString(tempUnit, false));
                        }
                    }

                    // Same test as the lower branch but on temp2, with the MaxTempRangeError text;
                    // both messages show the same pair of limits.
                    if (isMaxTemp)
                    {
                        if (temperature1 < minTemp || temperature1 > maxTemp)
                        {
                            errorMsg = string.Format(CultureInfo.CurrentCulture, ResourceUtil.GetResource(typeof(Errors), "MaxTempRangeError", cultureID) as string, minTemperature.ToString("##0.########", CultureInfo.CurrentCulture), maxTemperature.ToString("###.########", CultureInfo.CurrentCulture), EnumUtil.ToEnumString(tempUnit, false));
                        }
                    }

                    break;
                case TemperatureUnits.Fahrenheit:
                    // Fahrenheit follows the Celsius pattern: inputs go to kelvin for the test,
                    // and the kelvin limits go to Fahrenheit for the message.
                    temperature = TemperatureConversion.ConvertFahrenHeitToKelvin(temp1);
                    temperature1 = TemperatureConversion.ConvertFahrenHeitToKelvin(temp2);
                    minTemperature = TemperatureConversion.ConvertKelvinToFahrenHeit(minTemp);
                    maxTemperature = TemperatureConversion.ConvertKelvinToFahrenHeit(maxTemp);

                    if (!isMaxTemp)
                    {
                        if (temperature < minTemp || temperature > maxTemp)
                        {
                            errorMsg = string.Format(CultureInfo.CurrentCulture, ResourceUtil.GetResource(typeof(Errors), "MinTempRangeError", cultureID) as string, minTemperature.ToString("##0.########", CultureInfo.CurrentCulture), maxTemperature.ToString("###.########", CultureInfo.CurrentCulture), EnumUtil.ToEnumString(tempUnit, false));
                        }
                    }

                    if (isMaxTemp)
                    {
                        if (temperature1 < minTemp || temperature1 > maxTemp)
                        {
                            errorMsg = string.Format(CultureInfo.CurrentCulture, ResourceUtil.GetResource(typeof(Errors), "MaxTempRangeError", cultureID) as string, minTemperature.ToString("##0.########", CultureInfo.CurrentCulture), maxTemperature.ToString("###.########", CultureInfo.CurrentCulture), EnumUtil.ToEnumString(tempUnit, false));
                        }
                    }

                    break;
                case TemperatureUnits.Kelvin:

                    // Kelvin needs no conversion, so the raw input is compared with the limits,
                    // and the limits are printed exactly as given.
                    if (!isMaxTemp)
                    {
                        if (temp1 < minTemp || temp1 > maxTemp)
                        {
                            errorMsg = string.Format(CultureInfo.CurrentCulture, ResourceUtil.GetResource(typeof(Errors), "MinTempRangeError", cultureID) as string, minTemp.ToString("##0.########", CultureInfo.CurrentCulture), maxTemp.ToString("###.########", CultureInfo.CurrentCulture), EnumUtil.ToEnumString(tempUnit, false));
                        }
                    }

                    if (isMaxTemp)
                    {
                        if (temp2 < minTemp || temp2 > maxTemp)
                        {
                            errorMsg = string.Format(CultureInfo.CurrentCulture, ResourceUtil.GetResource(typeof(Errors), "MaxTempRangeError", cultureID) as string, minTemp.ToString("##0.########", CultureInfo.CurrentCulture), maxTemp.ToString("###.########", CultureInfo.CurrentCulture), EnumUtil.ToEnumString(tempUnit, false));
                        }
                    }

                    break;
                // Rankine input goes to Kelvin for the test (5/9), and the Kelvin limits go to
                // Rankine for the message (9/5).
                case TemperatureUnits.Rankine:
                    // Worked example: an input of 540 °R becomes 540 * 5 / 9 = 300 K. With limits
                    // of 200 K and 400 K it passes, and a failing message would show the limits as
                    // 360 and 720.
                    temperature = temp1 * 5 / 9;
                    temperature1 = temp2 * 5 / 9;
                    minTemperature = minTemp * 9 / 5;
                    maxTemperature = maxTemp * 9 / 5;

                    if (!isMaxTemp)
                    {
                        if (temperature < minTemp || temperature > maxTemp)
                        {
                            errorMsg = string.Format(CultureInfo.CurrentCulture, ResourceUtil.GetResource(typeof(Errors), "MinTempRangeError", cultureID) as string, minTemperature.ToString("##0.########", CultureInfo.CurrentCulture), maxTemperature.ToString("###.########", CultureInfo.CurrentCulture), EnumUtil.ToEnumString(tempUnit, false));
                        }
                    }

                    if (isMaxTemp)
                    {
                        if (temperature1 < minTemp || temperature1 > maxTemp)
                        {
                            errorMsg = string.Format(CultureInfo.CurrentCulture, ResourceUtil.GetResource(typeof(Errors), "MaxTempRangeError", cultureID) as string, minTemperature.ToString("##0.########", CultureInfo.CurrentCulture), maxTemperature.ToString("###.########", CultureInfo.CurrentCulture), EnumUtil.ToEnumString(tempUnit, false));
                        }
                    }

                    break;
            }

            // Holds at most one message, since only one of the two blocks can run for a call.
            return errorMsg;
        }

        /// <summary>
        /// Check reference temperature range
        /// </summary>
        /// <param name="tempRefUnit">Reference temperature unit</param>
        /// <param name="refTemperature">Reference temperature</param>
        /// <param name="minTemp">Minimum temperature</param>
        /// <param name="maxTemp">Maximum temperature</param>
        /// <param name="cultureID">current culture</param>
        /// <returns>Error message</returns>
        public static string CheckRefTemperatureRange(TemperatureUnits tempRefUnit, double refTemperature, double minTemp, double maxTemp, int cultureID)
        {
            double temperature;

            double maxTemperature;
            double minTemperature;

            string errorMsg = null;

            // Same conversion scheme as CheckTemperatureRange, but only one reference value is
            // tested and there is no lower/upper choice; an unknown unit leaves errorMsg null.
            switch (tempRefUnit)
            {
                case TemperatureUnits.Celsius:
                    // The reference value goes to kelvin for the test; the two limits go to
                    // Celsius only to fill the RefTempRangeError message.
                    temperature = TemperatureConversion.ConvertCelciusToKelvin(refTemperature);

                    minTemperature = TemperatureConversion.ConvertKelvinToCelcius(minTemp);
                    maxTemperature = TemperatureConversion.ConvertKelvinToCelcius(maxTemp);

                    if ((temperature < minTemp) || (temperature > maxTemp))
                    {
                        errorMsg = string.Format(CultureInfo.CurrentCulture, ResourceUtil.GetResource(typeof(Errors), "RefTempRangeError", cultureID) as string, minTemperature.ToString("##0.########", CultureInfo.CurrentCulture), maxTemperature.ToString("###.########", CultureInfo.CurrentCulture), EnumUtil.ToEnumString(tempRefUnit, false));
                    }

                    break;
                case TemperatureUnits.Fahrenheit:
                    // Fahrenheit follows the same path: the input goes to kelvin, and the limits
                    // go to Fahrenheit for display.
                    temperature = TemperatureConversion.ConvertFahrenHeitToKelvin(refTemperature);

                    minTemperature = TemperatureConversion.ConvertKelvinToFahrenHeit(minTemp);
                    maxTemperature = TemperatureConversion.ConvertKelvinToFahrenHeit(maxTemp);

                    if ((temperature < minTemp) || (temperature > maxTemp))
                    {
                        errorMsg = string.Format(CultureInfo.CurrentCulture, ResourceUtil.GetResource(typeof(Errors), "RefTempRangeError", cultureID) as string, minTemperature.ToString("##0.########", CultureInfo.CurrentCulture), maxTemperature.ToString("###.########", CultureInfo.CurrentCulture), EnumUtil.ToEnumString(tempRefUnit, false));
                    }

                    break;
                case TemperatureUnits.Kelvin:

                    // Kelvin input is compared and printed without any conversion.
                    if ((refTemperature < minTemp) || (refTemperature > maxTemp))
                    {
                        errorMsg = string.Format(CultureInfo.CurrentCulture, ResourceUtil.GetResource(typeof(Errors), "RefTempRangeError", cultureID) as string, minTemp.ToString("##0.########", CultureInfo.CurrentCulture), maxTemp.ToString("###.########", CultureInfo.CurrentCulture), EnumUtil.ToEnumString(tempRefUnit, false));
                    }

                    break;
                case TemperatureUnits.Rankine:
                    // Rankine scales by 5/9 for the test and 9/5 for the message; for example, 900
                    // °R is tested as 500 K, and a 400 K limit is shown as 720.
                    temperature = refTemperature * 5 / 9;

                    minTemperature = minTemp * 9 / 5;
                    maxTemperature = maxTemp * 9 / 5;

                    if ((temperature < minTemp) || (temperature > maxTemp))
                    {
                        errorMsg = string.Format(CultureInfo.CurrentCulture, ResourceUtil.GetResource(typeof(Errors), "RefTempRangeError", cultureID) as string, minTemperature.ToString("##0.########", CultureInfo.CurrentCulture), maxTemperature.ToString("###.########", CultureInfo.CurrentCulture), EnumUtil.ToEnumString(tempRefUnit, false));
                    }

                    break;
            }

            return errorMsg;
        }

        /// <summary>
        /// Check min and max pressure
        /// </summary>
        /// <param name="pressure1">Min pressure</param>
        /// <param name="pressure2">Max pressure</param>
        /// <param name="cultureID">current culture</param>
        /// <returns>Error message</returns>
        public static string CheckPressure(double pressure1, double pressure2, int cultureID)
        {
            // Mirrors CheckTemperature: an empty string means the pair is ordered, and equal
            // values are reported as an error.
            string errorMessage = string.Empty;
            if (pressure1 >= pressure2)
            {
                errorMessage = ResourceUtil.GetResource(typeof(Errors), "MinPressureGreaterThanMaxPressureError", cultureID) as string;
            }

            return errorMessage;
        }

        /// <summary>
        /// Check min pressure range
        /// </summary>
        /// <param name="pressureUnit">Pressure unit</param>
        /// <param name="press1">Min pressure</param>
        /// <param name="minPressure">Minimum pressure</param>
        /// <param name="maxPressure">Maximum pressure</param>
        /// <param name="cultureID">current culture</param>
        /// <returns>Error message</returns>
        public static string CheckLowerPressureRange(FluidStaticPressureUnits pressureUnit, double press1, double minPressure, double maxPressure, int cultureID)
        {
            // The pressure range methods start from an empty string, so a pass or an unmatched
            // unit returns empty rather than null.
            string errorMessage = string.Empty;
            double pressure1;
            double minimumPressure;
            double maximumPressure;

            // minPressure and maxPressure are treated as kPa: bar and psi inputs are converted to
            // kPa before the test, and the limits are converted to the input's unit only for the
            // message.
            switch (pressureUnit)
            {
                case FluidStaticPressureUnits.KPaAbsolute:
                    // kPa input needs no conversion. The message has four arguments: the two
                    // limits, the unit name, and a separate ConfirmationMessage resource appended
                    // as {3}.
                    if ((press1 < minPressure) || (press1 > maxPressure))
                    {
                        errorMessage = string.Format(CultureInfo.CurrentCulture, ResourceUtil.GetResource(typeof(Errors), "MinPressureRangeError", cultureID) as string, minPressure.ToString("##0.########", CultureInfo.CurrentCulture), maxPressure.ToString("###.########", CultureInfo.CurrentCulture), EnumUtil.ToEnumString(pressureUnit, false), ResourceUtil.GetResource(typeof(Errors), "ConfirmationMessage", cultureID) as string);
                    }

                    break;
                case FluidStaticPressureUnits.BarAbsolute:
                    // The bar input is converted to kPa for the comparison, while the limits are
                    // converted from kPa to bar only so the message shows them in the unit the
                    // user typed.
                    pressure1 = PressureConversion.ConvertBarToKpa(press1);

                    minimumPressure = PressureConversion.ConvertKpaToBar(minPressure);
                    maximumPressure = PressureConversion.ConvertKpaToBar(maxPressure);

                    if ((pressure1 < minPressure) || (pressure1 > maxPressure))
                    {
                        // Bar limits use the general "G" format instead of the custom digit
                        // pattern used for kPa, so the shortest round-trippable form is printed.
                        errorMessage = string.Format(CultureInfo.CurrentCulture, ResourceUtil.GetResource(typeof(Errors), "MinPressureRangeError", cultureID) as string, minimumPressure.ToString("G", CultureInfo.CurrentCulture), maximumPressure.ToString("G", CultureInfo.CurrentCulture), EnumUtil.ToEnumString(pressureUnit, false), ResourceUtil.GetResource(typeof(Errors), "ConfirmationMessage", cultureID) as string);
                    }

                    break;
                case FluidStaticPressureUnits.PsiAbsolute:
                    // Psi follows the bar pattern, with the input converted to kPa for the test
                    // and the limits converted to psi for display.
                    pressure1 = PressureConversion.ConvertPsiToKpa(press1);

                    minimumPressure = PressureConversion.ConvertKpaToPsi(minPressure);
                    maximumPressure = PressureConversion.ConvertKpaToPsi(maxPressure);

                    if ((pressure1 < minPressure) || (pressure1 > maxPressure))
                    {
                        // The psi lower limit is printed in exponential "E" notation. The upper
                        // limit is rounded to three decimals as an "N3" string, parsed back as a
                        // float in the current culture, and that float is passed as the format
                        // argument.
                        errorMessage = string.Format(CultureInfo.CurrentCulture, ResourceUtil.GetResource(typeof(Errors), "MinPressureRangeError", cultureID) as string, minimumPressure.ToString("E", CultureInfo.CurrentCulture), Convert.ToSingle(maximumPressure.ToString("N3", CultureInfo.CurrentCulture), CultureInfo.CurrentCulture), EnumUtil.ToEnumString(pressureUnit, false), ResourceUtil.GetResource(typeof(Errors), "ConfirmationMessage", cultureID) as string);
                    }

                    break;

                // KPaGauge takes the same no-conversion path as kPa, so the input and limits are
                // compared as given.
                case FluidStaticPressureUnits.KPaGauge:
                    if ((press1 < minPressure) || (press1 > maxPressure))
                    {
                        errorMessage = string.Format(CultureInfo.CurrentCulture, ResourceUtil.GetResource(typeof(Errors), "MinPressureRangeError", cultureID) as string, minPressure.ToString("##0.########", CultureInfo.CurrentCulture), maxPressure.ToString("###.########", CultureInfo.CurrentCulture), EnumUtil.ToEnumString(pressureUnit, false), ResourceUtil.GetResource(typeof(Errors), "ConfirmationMessage", cultureID) as string);
                    }

                    break;
                case FluidStaticPressureUnits.BarGauge:
                    // Bar gauge uses the same bar-to-kPa conversions as bar absolute, so the same
                    // kPa limits apply to both.
                    pressure1 = PressureConversion.ConvertBarToKpa(press1);

                    minimumPressure = PressureConversion.ConvertKpaToBar(minPressure);
                    maximumPressure = PressureConversion.ConvertKpaToBar(maxPressure);

                    if ((pressure1 < minPressure) || (pressure1 > maxPressure))
                    {
                        // The message is built as in the bar absolute case, using "G" formatting
                        // and the same four arguments.
                        errorMessage = string.Format(CultureInfo.CurrentCulture, ResourceUtil.GetResource(typeof(Errors), "MinPressureRangeError", cultureID) as string, minimumPressure.ToString("G", CultureInfo.CurrentCulture), maximumPressure.ToString("G", CultureInfo.CurrentCulture), EnumUtil.ToEnumString(pressureUnit, false), ResourceUtil.GetResource(typeof(Errors), "ConfirmationMessage", cultureID) as string);
                    }

                    break;
                case FluidStaticPressureUnits.PsiGauge:
                    // Psi gauge reuses the psi absolute conversions and message formatting.
                    pressure1 = PressureConversion.ConvertPsiToKpa(press1);

                    minimumPressure = PressureConversion.ConvertKpaToPsi(minPressure);
                    maximumPressure = PressureConversion.ConvertKpaToPsi(maxPressure);

                    if ((pressure1 < minPressure) || (pressure1 > maxPressure))
                    {
                        errorMessage = string.Format(CultureInfo.CurrentCulture, ResourceUtil.GetResource(typeof(Errors), "MinPressureRangeError", cultureID) as string, minimumPressure.ToString("E", CultureInfo.CurrentCulture), Convert.ToSingle(maximumPressure.ToString("N3", CultureInfo.CurrentCulture), CultureInfo.CurrentCulture), EnumUtil.ToEnumString(pressureUnit, false), ResourceUtil.GetResource(typeof(Errors), "ConfirmationMessage", cultureID) as string);
                    }

                    break;

            }

            // Returns the message from the one matching case, or the empty string.
            return errorMessage;
        }

        /// <summary>
        /// Check max pressure range
        /// </summary>
        /// <param name="pressureUnit">Pressure unit</param>
        /// <param name="press2">Max pressure</param>
        /// <param name="minPressure">Minimum pressure</param>
        /// <param name="maxPressure">Maximum pressure</param>
        /// <param name="cultureID">current culture</param>
        /// <returns>Error message</returns>
        public static string CheckUpperPressureRange(FluidStaticPressureUnits pressureUnit, double press2, double minPressure, double maxPressure, int cultureID)
        {
            // Same logic as CheckLowerPressureRange, applied to press2 and reporting with the
            // MaxPressureRangeError text; the two methods differ only in which value and resource
            // key they use.
            string errorMessage = string.Empty;
            double pressure2;
            double minimumPressure;
            double maximumPressure;

            switch (pressureUnit)
            {
                case FluidStaticPressureUnits.KPaAbsolute:
                    // kPa absolute compares the raw value against the inclusive kPa bounds.
                    if ((press2 < minPressure) || (press2 > maxPressure))
                    {
                        errorMessage = string.Format(CultureInfo.CurrentCulture, ResourceUtil.GetResource(typeof(Errors), "MaxPressureRangeError", cultureID) as string, minPressure.ToString("##0.########", CultureInfo.CurrentCulture), maxPressure.ToString("###.########", CultureInfo.CurrentCulture), EnumUtil.ToEnumString(pressureUnit, false), ResourceUtil.GetResource(typeof(Errors), "ConfirmationMessage", cultureID) as string);
                    }

                    break;

                case FluidStaticPressureUnits.BarAbsolute:
                    // Converted to kPa so it can be compared with the kPa limits, which are
                    // converted to bar only for display.
                    pressure2 = PressureConversion.ConvertBarToKpa(press2);

                    minimumPressure = PressureConversion.ConvertKpaToBar(minPressure);
                    maximumPressure = PressureConversion.ConvertKpaToBar(maxPressure);

                    if ((pressure2 < minPressure) || (pressure2 > maxPressure))
                    {
                        errorMessage = string.Format(CultureInfo.CurrentCulture, ResourceUtil.GetResource(typeof(Errors), "MaxPressureRangeError", cultureID) as string, minimumPressure.ToString("G", CultureInfo.CurrentCulture), maximumPressure.ToString("G", CultureInfo.CurrentCulture), EnumUtil.ToEnumString(pressureUnit, false), ResourceUtil.GetResource(typeof(Errors), "ConfirmationMessage", cultureID) as string);
                    }

                    break;
                case FluidStaticPressureUnits.PsiAbsolute:

                    // Psi input is converted to kPa; the exponential and float formatting of the
                    // limits matches the lower-pressure method.
                    pressure2 = PressureConversion.ConvertPsiToKpa(press2);

                    minimumPressure = PressureConversion.ConvertKpaToPsi(minPressure);
                    maximumPressure = PressureConversion.ConvertKpaToPsi(maxPressure);

                    if ((pressure2 < minPressure) || (pressure2 > maxPressure))
                    {
                        errorMessage = string.Format(CultureInfo.CurrentCulture, ResourceUtil.GetResource(typeof(Errors), "MaxPressureRangeError", cultureID) as string, minimumPressure.ToString("E", CultureInfo.CurrentCulture), Convert.ToSingle(maximumPressure.ToString("N3", CultureInfo.CurrentCulture), CultureInfo.CurrentCulture), EnumUtil.ToEnumString(pressureUnit, false), ResourceUtil.GetResource(typeof(Errors), "ConfirmationMessage", cultureID) as string);
                    }

                    break;

                case FluidStaticPressureUnits.KPaGauge:
                    // The gauge kPa value is compared raw, like kPa absolute.
                    if ((press2 < minPressure) || (press2 > maxPressure))
                    {
                        errorMessage = string.Format(CultureInfo.CurrentCulture, ResourceUtil.GetResource(typeof(Errors), "MaxPressureRangeError", cultureID) as string, minPressure.ToString("##0.########", CultureInfo.CurrentCulture), maxPressure.ToString("###.########", CultureInfo.CurrentCulture), EnumUtil.ToEnumString(pressureUnit, false), ResourceUtil.GetResource(typeof(Errors), "ConfirmationMessage", cultureID) as string);
                    }

                    break;

                case FluidStaticPressureUnits.BarGauge:
                    // Bar gauge reuses the bar conversions.
                    pressure2 = PressureConversion.ConvertBarToKpa(press2);

                    minimumPressure = PressureConversion.ConvertKpaToBar(minPressure);
                    maximumPressure = PressureConversion.ConvertKpaToBar(maxPressure);

                    if ((pressure2 < minPressure) || (pressure2 > maxPressure))
                    {
                        errorMessage = string.Format(CultureInfo.CurrentCulture, ResourceUtil.GetResource(typeof(Errors), "MaxPressureRangeError", cultureID) as string, minimumPressure.ToString("G", CultureInfo.CurrentCulture), maximumPressure.ToString("G", CultureInfo.CurrentCulture), EnumUtil.ToEnumString(pressureUnit, false), ResourceUtil.GetResource(typeof(Errors), "ConfirmationMessage", cultureID) as string);
                    }

                    break;
                case FluidStaticPressureUnits.PsiGauge:

                    // Psi gauge reuses the psi conversions.
                    pressure2 = PressureConversion.ConvertPsiToKpa(press2);

                    minimumPressure = PressureConversion.ConvertKpaToPsi(minPressure);
                    maximumPressure = PressureConversion.ConvertKpaToPsi(maxPressure);

                    if ((pressure2 < minPressure) || (pressure2 > maxPressure))
                    {
                        errorMessage = string.Format(CultureInfo.CurrentCulture, ResourceUtil.GetResource(typeof(Errors), "MaxPressureRangeError", cultureID) as string, minimumPressure.ToString("E", CultureInfo.CurrentCulture), Convert.ToSingle(maximumPressure.ToString("N3", CultureInfo.CurrentCulture), CultureInfo.CurrentCulture), EnumUtil.ToEnumString(pressureUnit, false), ResourceUtil.GetResource(typeof(Errors), "ConfirmationMessage", cultureID) as string);
                    }

                    break;

            }

            return errorMessage;
        }

        /// <summary>
        /// Check reference pressure range
        /// </summary>
        /// <param name="refPressureUnit">Reference pressure unit</param>
        /// <param name="refPressure">Reference pressure value</param>
        /// <param name="minPressure">Minimum pressure</param>
        /// <param name="maxPressure">Maximum pressure</param>
        /// <param name="cultureID">Current culture</param>
        /// <returns> Error message</returns>
        public static string CheckRefPressureRange(AtmosphericPressureUnits refPressureUnit, double refPressure, double minPressure, double maxPressure, int cultureID)
        {
            // Works like the pressure range checks but takes the AtmosphericPressureUnits enum.
            // Only its kPa, bar and psi absolute cases are handled, so any other value returns an
            // empty string.
            string errorMessage = string.Empty;
            double refPress;
            double minimumPressure;
            double maximumPressure;

            switch (refPressureUnit)
            {
                case AtmosphericPressureUnits.KPaAbsolute:
                    // Inclusive kPa bounds with no conversion; the message uses
                    // RefPressureRangeError plus the ConfirmationMessage text.
                    if ((refPressure < minPressure) || (refPressure > maxPressure))
                    {
                        errorMessage = string.Format(CultureInfo.CurrentCulture, ResourceUtil.GetResource(typeof(Errors), "RefPressureRangeError", cultureID) as string, minPressure.ToString("##0.########", CultureInfo.CurrentCulture), maxPressure.ToString("###.########", CultureInfo.CurrentCulture), EnumUtil.ToEnumString(refPressureUnit, false), ResourceUtil.GetResource(typeof(Errors), "ConfirmationMessage", cultureID) as string);
                    }

                    break;

                case AtmosphericPressureUnits.BarAbsolute:
                    // The reference value is converted from bar to kPa before the test; the limits
                    // are converted to bar only for the message.
                    refPress = PressureConversion.ConvertBarToKpa(refPressure);

                    minimumPressure = PressureConversion.ConvertKpaToBar(minPressure);
                    maximumPressure = PressureConversion.ConvertKpaToBar(maxPressure);

                    if ((refPress < minPressure) || (refPress > maxPressure))
                    {
                        errorMessage = string.Format(CultureInfo.CurrentCulture, ResourceUtil.GetResource(typeof(Errors), "RefPressureRangeError", cultureID) as string, minimumPressure.ToString("G", CultureInfo.CurrentCulture), maximumPressure.ToString("G", CultureInfo.CurrentCulture), EnumUtil.ToEnumString(refPressureUnit, false), ResourceUtil.GetResource(typeof(Errors), "ConfirmationMessage", cultureID) as string);
                    }

                    break;

                case AtmosphericPressureUnits.PsiAbsolute:
                    // Psi reference values are converted to kPa for the test, with limits shown in
                    // psi using the same "E" and "N3"-to-float formatting as the other psi cases.
                    refPress = PressureConversion.ConvertPsiToKpa(refPressure);

                    minimumPressure = PressureConversion.ConvertKpaToPsi(minPressure);
                    maximumPressure = PressureConversion.ConvertKpaToPsi(maxPressure);

                    if ((refPress < minPressure) || (refPress > maxPressure))
                    {
                        errorMessage = string.Format(CultureInfo.CurrentCulture, ResourceUtil.GetResource(typeof(Errors), "RefPressureRangeError", cultureID) as string, minimumPressure.ToString("E", CultureInfo.CurrentCulture), Convert.ToSingle(maximumPressure.ToString("N3", CultureInfo.CurrentCulture), CultureInfo.CurrentCulture), EnumUtil.ToEnumString(refPressureUnit, false), ResourceUtil.GetResource(typeof(Errors), "ConfirmationMessage", cultureID) as string);
                    }

                    break;
            }

            // An empty result means the reference pressure is within limits or its unit was not
            // handled.
            return errorMessage;
        }

    }
}
