/*
 * Checks user-entered temperatures and pressures against ordering rules and allowed ranges, and
 * turns each failure into a localized message from the Errors resources. Range limits come in one
 * base unit: Kelvin for temperature and kilopascals for pressure, as the direct comparisons in the
 * Kelvin and kilopascal branches show. The user value is converted into that unit for the test,
 * and the limits are converted back into the user's unit only to show them in the message. Every
 * method is static and keeps no state, so calls can come in any order. An empty or null result
 * means the value passed.
 */
namespace Welbetor.IA.Dyf.Fcw.UI
{
    using System;
    using System.Globalization;
    using System.Windows;

    using Welbetor.IA.Dyf.Fcw.Calculations.Commons.Conversion;
    using Welbetor.IA.Dyf.Fcw.Datatypes.Units;
    using Welbetor.IA.Dyf.Fcw.UI.Common.Utility;
    using Welbetor.IA.Dyf.Fcw.UI.Wizard;

    /// <summary>
    /// Each method reads only its arguments and the resource strings, and nothing is kept between
    /// calls. The temperature range checks report success as null, while the ordering checks and
    /// all pressure checks report it as an empty string, so a caller must treat both as success.
    /// </summary>
    public class Validator
    {
        /// <summary>
        /// Returns the MinTempGreaterThanMaxTempError text unless temp1 is strictly below temp2,
        /// and an empty string otherwise. Both values must be in the same unit; no conversion is
        /// done here.
        /// </summary>
        public static string CheckTemperature(double temp1, double temp2)
        {
            string errString = string.Empty;
            // Equal values fail too, so a zero-width range such as 300 and 300 is rejected. A NaN
            // in either argument makes the comparison false, so it passes this check.
            if (temp1 >= temp2)
            {
                errString = Welbetor.IA.Dyf.Fcw.Resource.Properties.Errors.MinTempGreaterThanMaxTempError;
            }
            return errString;
        }

        /// <summary>
        /// Checks one end of a temperature range, chosen by isMaxTemp: temp1 when false, temp2 when
        /// true; the other value is converted but never tested. temp1 and temp2 are in tempUnit,
        /// while minTemp and maxTemp are Kelvin limits. Celsius and Fahrenheit inputs are converted
        /// to Kelvin and rounded before the comparison, and Kelvin inputs are compared as given.
        /// </summary>
        public static string CheckTemperatureRange(TemperatureUnits tempUnit, double temp1, double temp2, double minTemp, double maxTemp, bool isMaxTemp)
        {
            double minTempX, maxTempX, minTempT, maxTempT;
            // Null means in range. It also stays null for any unit the switch does not list, so
            // such a value is never checked.
            string erroStr = null;
            switch (tempUnit)
            {
                case TemperatureUnits.Celcius:
                    // Rounding to two decimals happens before the range test, so a value whose
                    // Kelvin form lies within half a hundredth of a limit counts as in range. With
                    // maxTemp 373.15, a converted 373.154 rounds to 373.15 and passes, while
                    // 373.16 fails.
                    minTempX = System.Math.Round(TemperatureConversion.ConvertCelciusToKelvin(temp1), 2);
                    maxTempX = System.Math.Round(TemperatureConversion.ConvertCelciusToKelvin(temp2), 2);
                    // These Celsius limits are used only as text in the message. The comparison
                    // stays in Kelvin, and the user sees the bounds in the unit they typed.
                    minTempT = TemperatureConversion.ConvertKelvinToCelcius(minTemp);
                    maxTempT = TemperatureConversion.ConvertKelvinToCelcius(maxTemp);
                    // The two isMaxTemp branches exclude each other, so at most one message is
                    // produced per call.
                    if (!isMaxTemp)
                    {
                        // Both limits are inclusive, so a value equal to minTemp or maxTemp
                        // passes. A NaN value fails neither comparison and therefore passes.
                        if (minTempX < minTemp || minTempX > maxTemp)
                        {
                            // The message gets the two limits and then the unit name from
                            // EnumUtil.ToEnumString. The lower limit's format always prints a
                            // leading zero. The upper limit's '###.########' format prints a value
                            // below one without it, for example .5. Both formats drop trailing
                            // zeros.
                            erroStr = string.Format(
                                CultureInfo.CurrentCulture,
                                Welbetor.IA.Dyf.Fcw.Resource.Properties.Errors.MinTempRangeError,
                                minTempT.ToString("##0.########"),
                                maxTempT.ToString("###.########"),
                                Welbetor.IA.Dyf.Fcw.UI.Common.Utility.EnumUtil.ToEnumString(tempUnit, false));
                        }
                    }

                    if (isMaxTemp)
                    {
                        if (maxTempX < minTemp || maxTempX > maxTemp)
                        {
                            erroStr = string.Format(
                                CultureInfo.CurrentCulture,
                                Welbetor.IA.Dyf.Fcw.Resource.Properties.Errors.MaxTempRangeError,
                                minTempT.ToString("##0.########"),
                                maxTempT.ToString("###.########"),
                                Welbetor.IA.Dyf.Fcw.UI.Common.Utility.EnumUtil.ToEnumString(tempUnit, false));
                        }
                    }

                    break;
                case TemperatureUnits.Fahrenheit:
                    // Fahrenheit follows the Celsius steps with Fahrenheit conversions in both
                    // directions. The input goes to Kelvin and is rounded to two decimals, and the
                    // Kelvin limits come back in Fahrenheit for the message.
                    minTempX = System.Math.Round(TemperatureConversion.ConvertFahrenHeitToKelvin(temp1), 2);
                    maxTempX = System.Math.Round(TemperatureConversion.ConvertFahrenHeitToKelvin(temp2), 2);
                    minTempT = TemperatureConversion.ConvertKelvinToFahrenHeit(minTemp);
                    maxTempT = TemperatureConversion.ConvertKelvinToFahrenHeit(maxTemp);
                    if (!isMaxTemp)
                    {
                        if (minTempX < minTemp || minTempX > maxTemp)
                        {
                            erroStr = string.Format(
                                CultureInfo.CurrentCulture,
                                Welbetor.IA.Dyf.Fcw.Resource.Properties.Errors.MinTempRangeError,
                                minTempT.ToString("##0.########"),
                                maxTempT.ToString("###.########"),
                                Welbetor.IA.Dyf.Fcw.UI.Common.Utility.EnumUtil.ToEnumString(tempUnit, false));
                        }
                    }

                    if (isMaxTemp)
                    {
                        if (maxTempX < minTemp || maxTempX > maxTemp)
                        {
                            erroStr = string.Format(
                                 CultureInfo.CurrentCulture,
                                Welbetor.IA.Dyf.Fcw.Resource.Properties.Errors.MaxTempRangeError,
                                minTempT.ToString("##0.########"),
                                maxTempT.ToString("###.########"),
                                Welbetor.IA.Dyf.Fcw.UI.Common.Utility.EnumUtil.ToEnumString(tempUnit, false));
                        }
                    }

                    break;
                case TemperatureUnits.Kelvin:
                    // Kelvin input needs no conversion and is not rounded, so it is compared
                    // exactly. With limits 200 and 500, a temp1 of 500.001 fails while 500 passes.
                    // The limits go into the message as given.
                    if (!isMaxTemp)
                    {
                        if (temp1 < minTemp || temp1 > maxTemp)
                        {
                              // Here the current culture is passed explicitly. The other branches
                              // call the overload without a provider, which also uses the current
                              // thread culture, so decimal separators match across units.
                              erroStr = string.Format(
                                    CultureInfo.CurrentCulture,
                                    Welbetor.IA.Dyf.Fcw.Resource.Properties.Errors.MinTempRangeError,
                                    minTemp.ToString("##0.########", CultureInfo.CurrentCulture),
                                    maxTemp.ToString("###.########", CultureInfo.CurrentCulture),
                                    Welbetor.IA.Dyf.Fcw.UI.Common.Utility.EnumUtil.ToEnumString(tempUnit, false));
                        }
                    }

                    if (isMaxTemp)
                    {
                        if (temp2 < minTemp || temp2 > maxTemp)
                        {
                            erroStr = string.Format(
                                CultureInfo.CurrentCulture,
                                Welbetor.IA.Dyf.Fcw.Resource.Properties.Errors.MaxTempRangeError,
                                minTemp.ToString("##0.########", CultureInfo.CurrentCulture),
                                maxTemp.ToString("###.########", CultureInfo.CurrentCulture),
                                Welbetor.IA.Dyf.Fcw.UI.Common.Utility.EnumUtil.ToEnumString(tempUnit, false));
                        }
                    }

                    break;
            }

            return erroStr;
        }

        /// <summary>
        /// Checks a single reference temperature in tempRefUnit against Kelvin limits. It returns
        /// RefTempRangeError with the limits shown in tempRefUnit, or null when the value is in
        /// range or the unit is not listed. It uses the same convert, round, compare and format
        /// steps as CheckTemperatureRange, without the min/max selection.
        /// </summary>
        public static string CheckRefTemperatureRange(TemperatureUnits tempRefUnit, double refTemperature, double minTemp, double maxTemp)
        {
            double refTemp, minTempT, maxTempT;
            string erroStr = null;
            switch (tempRefUnit)
            {
                case TemperatureUnits.Celcius:
                    // As in the range check, the converted value is rounded to two decimals before
                    // the inclusive comparison. A reading within half a hundredth of a kelvin past
                    // a limit therefore rounds onto it and passes.
                    refTemp = System.Math.Round(TemperatureConversion.ConvertCelciusToKelvin(refTemperature), 2);
                    minTempT = TemperatureConversion.ConvertKelvinToCelcius(minTemp);
                    maxTempT = TemperatureConversion.ConvertKelvinToCelcius(maxTemp);
                    // The test is inclusive on both ends, and a NaN reference temperature passes.
                    if (refTemp < minTemp || refTemp > maxTemp)
                    {
                        erroStr = string.Format(
                            CultureInfo.CurrentCulture,
                            Welbetor.IA.Dyf.Fcw.Resource.Properties.Errors.RefTempRangeError,
                            minTempT.ToString("##0.########"),
                            maxTempT.ToString("###.#######"),
                            Welbetor.IA.Dyf.Fcw.UI.Common.Utility.EnumUtil.ToEnumString(tempRefUnit, false));
                    }

                    break;
                case TemperatureUnits.Fahrenheit:
                    // Fahrenheit follows the Celsius steps, with Fahrenheit conversions for both
                    // the input and the displayed limits.
                    refTemp = System.Math.Round(TemperatureConversion.ConvertFahrenHeitToKelvin(refTemperature), 2);
                    minTempT = TemperatureConversion.ConvertKelvinToFahrenHeit(minTemp);
                    maxTempT = TemperatureConversion.ConvertKelvinToFahrenHeit(maxTemp);
                    if (refTemp < minTemp || refTemp > maxTemp)
                    {
                        erroStr = string.Format(
                            CultureInfo.CurrentCulture,
                            Welbetor.IA.Dyf.Fcw.Resource.Properties.Errors.RefTempRangeError,
                            minTempT.ToString("##0.########"),
                            maxTempT.ToString("###.########"),
                            Welbetor.IA.Dyf.Fcw.UI.Common.Utility.EnumUtil.ToEnumString(tempRefUnit, false));
                    }

                    break;
                case TemperatureUnits.Kelvin:
                    // Kelvin input is taken as is, with no rounding, so a limit must be met
                    // exactly.
                    refTemp = refTemperature;
                    if (refTemp < minTemp || refTemp > maxTemp)
                    {
                        erroStr = string.Format(
                       CultureInfo.CurrentCulture,
                        Welbetor.IA.Dyf.Fcw.Resource.Properties.Errors.RefTempRangeError,
                        minTemp.ToString("##0.########"),
                        maxTemp.ToString("###.########"),
                        Welbetor.IA.Dyf.Fcw.UI.Common.Utility.EnumUtil.ToEnumString(tempRefUnit, false));
                    }

                    break;
            }

            return erroStr;
        }

        /// <summary>
        /// Returns the MinPressureGreaterThanMaxPressureError text unless pressure1 is strictly
        /// below pressure2, and an empty string otherwise. As in CheckTemperature, equal values are
        /// rejected and NaN passes. Both values must share a unit.
        /// </summary>
        public static string CheckPressure(double pressure1, double pressure2)
        {
            string errString = string.Empty;
            if (pressure1 >= pressure2)
            {
                errString = Welbetor.IA.Dyf.Fcw.Resource.Properties.Errors.MinPressureGreaterThanMaxPressureError;
            }
            return errString;
        }

        /// <summary>
        /// Function To Check Error For Lower or Min Pressure Value
        /// based on corresponding Pressure Unit
        /// </summary>
        /// <param name="pressureUnit">pressureUnit</param>
        /// <param name="press1">press1</param>
        /// <param name="minPressure">minPressure</param>       
        /// <param name="maxPressure">maxPressure</param>
        /// <returns>Lower Pressure Error String</returns>
        public static string CheckLowerPressureRange(FluidStaticPressureUnits pressureUnit, double press1, double minPressure, double maxPressure)
        {
            // An empty string means in range, and this method never returns null. It also stays
            // empty for a unit the switch does not list.
            string errString = string.Empty;
            double press1T; double minPressureT; double maxPressureT;
            // minPressure and maxPressure are in kilopascals. The kilopascal cases compare press1
            // with them directly, and the other cases convert press1 to kilopascals first.
            // Converting the limits only feeds the message text.
            switch (pressureUnit)
            {
                case FluidStaticPressureUnits.KiloPascal:
                    // The limits are inclusive, so press1 equal to either limit passes.
                    if (press1 < minPressure || press1 > maxPressure)
                    {
                        // The message receives four values in order: the two limits, the unit name
                        // and the shared ConfirmationMessage resource text.
                        errString = string.Format(
                            CultureInfo.CurrentCulture,
                            Welbetor.IA.Dyf.Fcw.Resource.Properties.Errors.MinPressureRangeError,
                            minPressure.ToString("##0.########"),
                            maxPressure.ToString("###.########"),
                            Welbetor.IA.Dyf.Fcw.UI.Common.Utility.EnumUtil.ToEnumString(pressureUnit, false),
                            Welbetor.IA.Dyf.Fcw.Resource.Properties.Errors.ConfirmationMessage);
                    }

                    break;
                case FluidStaticPressureUnits.Bar:
                    // Bar input is converted to kilopascals for the test without rounding, so
                    // unlike the temperature checks, any excess over a limit is reported, however
                    // small. The limits are converted to bar only for display.
                    press1T = PressureConversion.ConvertBarToKpa(press1);
                    minPressureT = PressureConversion.ConvertKpaToBar(minPressure);
                    maxPressureT = PressureConversion.ConvertKpaToBar(maxPressure);
                    if (press1T < minPressure || press1T > maxPressure)
                    {
                        // Bar limits use the general 'G' format, which drops trailing zeros and
                        // may switch to scientific notation for very large or very small values.
                        errString = string.Format(
                              CultureInfo.CurrentCulture, 
                              Welbetor.IA.Dyf.Fcw.Resource.Properties.Errors.MinPressureRangeError,
                              minPressureT.ToString("G", CultureInfo.CurrentCulture),
                              maxPressureT.ToString("G", CultureInfo.CurrentCulture),
                              Welbetor.IA.Dyf.Fcw.UI.Common.Utility.EnumUtil.ToEnumString(pressureUnit, false),
                              Welbetor.IA.Dyf.Fcw.Resource.Properties.Errors.ConfirmationMessage);
                    }

                    break;
                case FluidStaticPressureUnits.PoundPForceperSquareInch:
                    // Psi input is converted to kilopascals for the comparison, and the kilopascal
                    // limits are converted to psi for the message.
                    press1T = PressureConversion.ConvertPsiToKpa(press1);
                    minPressureT = PressureConversion.ConvertKpaToPsi(minPressure);
                    maxPressureT = PressureConversion.ConvertKpaToPsi(maxPressure);

                    if (press1T < minPressure || press1T > maxPressure)
                    {
                        // The two psi limits are formatted differently. The lower one uses
                        // scientific notation, so 14.5 reads 1.450000E+001. The upper one is
                        // formatted with 'N3' and then parsed back by Convert.ToSingle under the
                        // current culture, which rounds it to three decimals and drops group
                        // separators. For example, 1450.37738 becomes 1,450.377 and then prints as
                        // 1450.377.
                        errString = string.Format(
                                CultureInfo.CurrentCulture,  
                                Welbetor.IA.Dyf.Fcw.Resource.Properties.Errors.MinPressureRangeError,
                                minPressureT.ToString("E", CultureInfo.CurrentCulture),
                                Convert.ToSingle(maxPressureT.ToString("N3", CultureInfo.CurrentCulture)),
                                Welbetor.IA.Dyf.Fcw.UI.Common.Utility.EnumUtil.ToEnumString(pressureUnit, false),
                                Welbetor.IA.Dyf.Fcw.Resource.Properties.Errors.ConfirmationMessage
                                );
                    }

                    break;
                // KPaG is handled exactly like KiloPascal: press1 is compared with the limits
                // unchanged, and no offset between gauge and absolute pressure is applied here.
                case FluidStaticPressureUnits.KPaG:
                    if (press1 < minPressure || press1 > maxPressure)
                    {
                        errString = string.Format(
                                  CultureInfo.CurrentCulture,
                                  Welbetor.IA.Dyf.Fcw.Resource.Properties.Errors.MinPressureRangeError,
                                  minPressure.ToString("##0.########"),
                                  maxPressure.ToString("###.########"),
                                  Welbetor.IA.Dyf.Fcw.UI.Common.Utility.EnumUtil.ToEnumString(pressureUnit, false),
                                  Welbetor.IA.Dyf.Fcw.Resource.Properties.Errors.ConfirmationMessage);
                    }

                    break;
                // BarG repeats the Bar branch, with the same conversion, no gauge offset and the
                // same 'G' formatting of the limits.
                case FluidStaticPressureUnits.BarG:
                    press1T = PressureConversion.ConvertBarToKpa(press1);
                    minPressureT = PressureConversion.ConvertKpaToBar(minPressure);
                    maxPressureT = PressureConversion.ConvertKpaToBar(maxPressure);
                    if (press1T < minPressure || press1T > maxPressure)
                    {
                        errString = string.Format(
                            CultureInfo.CurrentCulture,
                            Welbetor.IA.Dyf.Fcw.Resource.Properties.Errors.MinPressureRangeError,
                            minPressureT.ToString("G", CultureInfo.CurrentCulture),
                            maxPressureT.ToString("G", CultureInfo.CurrentCulture),
                            Welbetor.IA.Dyf.Fcw.UI.Common.Utility.EnumUtil.ToEnumString(pressureUnit, false),
                            Welbetor.IA.Dyf.Fcw.Resource.Properties.Errors.ConfirmationMessage);
                    }
                    
                    break;
                    // PsiG repeats the psi branch, including the scientific lower limit and the
                    // three-decimal upper limit.
                    case FluidStaticPressureUnits.PsiG:
                    press1T = PressureConversion.ConvertPsiToKpa(press1);
                    minPressureT = PressureConversion.ConvertKpaToPsi(minPressure);
                    maxPressureT = PressureConversion.ConvertKpaToPsi(maxPressure);

                    if (press1T < minPressure || press1T > maxPressure)
                    {
                        errString = string.Format(
                                CultureInfo.CurrentCulture,
                                Welbetor.IA.Dyf.Fcw.Resource.Properties.Errors.MinPressureRangeError,
                                minPressureT.ToString("E", CultureInfo.CurrentCulture),
                                Convert.ToSingle(maxPressureT.ToString("N3", CultureInfo.CurrentCulture)),
                                Welbetor.IA.Dyf.Fcw.UI.Common.Utility.EnumUtil.ToEnumString(pressureUnit, false),
                                Welbetor.IA.Dyf.Fcw.Resource.Properties.Errors.ConfirmationMessage
                                );
                    }

                    break;
            }

            return errString;
            
        }

        /// <summary>
        /// Function To Check Error For Upper or Max Pressure Value
        /// based on corresponding Pressure Unit
        /// </summary>
        /// <param name="pressureUnit">pressureUnit</param>
        /// <param name="press2">press2</param>
        /// <param name="minPressure">minPressure</param>
        /// <param name="maxPressure">maxPressure</param>
        /// <returns>Upper Pressure Error String</returns>
        public static string CheckUpperPressureRange(FluidStaticPressureUnits pressureUnit, double press2, double minPressure, double maxPressure)
        {
            // An empty string means in range or an unlisted unit, and null is never returned.
            string errString = string.Empty;
            double press2T; double minPressureT; double maxPressureT;
            // This switch matches CheckLowerPressureRange case for case in unit handling and
            // formatting, but applies it to press2 and reports MaxPressureRangeError. Keeping the
            // two switches in step keeps the lower and upper messages consistent.
            switch (pressureUnit)
            {
                case FluidStaticPressureUnits.KiloPascal:
                    if (press2 < minPressure || press2 > maxPressure)
                    {
                        errString = string.Format(
                            CultureInfo.CurrentCulture, 
                            Welbetor.IA.Dyf.Fcw.Resource.Properties.Errors.MaxPressureRangeError,
                            minPressure.ToString("##0.########"),
                            maxPressure.ToString("###.########"),
                            Welbetor.IA.Dyf.Fcw.UI.Common.Utility.EnumUtil.ToEnumString(pressureUnit, false),
                            Welbetor.IA.Dyf.Fcw.Resource.Properties.Errors.ConfirmationMessage);
                    }

                    break;
                case FluidStaticPressureUnits.Bar:
                    press2T = PressureConversion.ConvertBarToKpa(press2);
                    minPressureT = PressureConversion.ConvertKpaToBar(minPressure);
                    maxPressureT = PressureConversion.ConvertKpaToBar(maxPressure);
                    // The converted value is in kilopascals and is tested inclusively against the
                    // kilopascal limits, with no rounding.
                    if (press2T < minPressure || press2T > maxPressure)
                    {
                        errString = string.Format(
                               CultureInfo.CurrentCulture,
                               Welbetor.IA.Dyf.Fcw.Resource.Properties.Errors.MaxPressureRangeError,
                               minPressureT.ToString("G", CultureInfo.CurrentCulture),
                               maxPressureT.ToString("G", CultureInfo.CurrentCulture),
                               Welbetor.IA.Dyf.Fcw.UI.Common.Utility.EnumUtil.ToEnumString(pressureUnit, false),
                               Welbetor.IA.Dyf.Fcw.Resource.Properties.Errors.ConfirmationMessage);
                    }
                    
                    break;
                case FluidStaticPressureUnits.PoundPForceperSquareInch:
                    press2T = PressureConversion.ConvertPsiToKpa(press2);
                    minPressureT = PressureConversion.ConvertKpaToPsi(minPressure);
                    maxPressureT = PressureConversion.ConvertKpaToPsi(maxPressure);
                    if (press2T < minPressure || press2T > maxPressure)
                    {
                        errString = string.Format(
                                CultureInfo.CurrentCulture, 
                                Welbetor.IA.Dyf.Fcw.Resource.Properties.Errors.MaxPressureRangeError,
                                minPressureT.ToString("E", CultureInfo.CurrentCulture),
                                Convert.ToSingle(maxPressureT.ToString("N3", CultureInfo.CurrentCulture)),
                                Welbetor.IA.Dyf.Fcw.UI.Common.Utility.EnumUtil.ToEnumString(pressureUnit, false),
                                Welbetor.IA.Dyf.Fcw.Resource.Properties.Errors.ConfirmationMessage);
                    }
                    
                    break;
                case FluidStaticPressureUnits.KPaG:
                    if (press2 < minPressure || press2 > maxPressure)
                    {
                        errString = string.Format(
                                CultureInfo.CurrentCulture,
                                Welbetor.IA.Dyf.Fcw.Resource.Properties.Errors.MaxPressureRangeError,
                                minPressure.ToString("##0.########"),
                                maxPressure.ToString("###.########"),
                                Welbetor.IA.Dyf.Fcw.UI.Common.Utility.EnumUtil.ToEnumString(pressureUnit, false),
                                Welbetor.IA.Dyf.Fcw.Resource.Properties.Errors.ConfirmationMessage);
                    }

                    break;
                case FluidStaticPressureUnits.BarG:
                    press2T = PressureConversion.ConvertBarToKpa(press2);
                    minPressureT = PressureConversion.ConvertKpaToBar(minPressure);
                    maxPressureT = PressureConversion.ConvertKpaToBar(maxPressure);
                    if (press2T < minPressure || press2T > maxPressure)
                    {
                        errString = string.Format(
                               CultureInfo.CurrentCulture,
                               Welbetor.IA.Dyf.Fcw.Resource.Properties.Errors.MaxPressureRangeError,
                               minPressureT.ToString("G", CultureInfo.CurrentCulture),
                               maxPressureT.ToString("G", CultureInfo.CurrentCulture),
                               Welbetor.IA.Dyf.Fcw.UI.Common.Utility.EnumUtil.ToEnumString(pressureUnit, false),
                               Welbetor.IA.Dyf.Fcw.Resource.Properties.Errors.ConfirmationMessage);
                    }
                    
                    break;
                case FluidStaticPressureUnits.PsiG:
                    press2T = PressureConversion.ConvertPsiToKpa(press2);
                    minPressureT = PressureConversion.ConvertKpaToPsi(minPressure);
                    maxPressureT = PressureConversion.ConvertKpaToPsi(maxPressure);
                    if (press2T < minPressure || press2T > maxPressure)
                    {
                        errString = string.Format(
                                CultureInfo.CurrentCulture,
                                Welbetor.IA.Dyf.Fcw.Resource.Properties.Errors.MaxPressureRangeError,
                                minPressureT.ToString("E", CultureInfo.CurrentCulture),
                                Convert.ToSingle(maxPressureT.ToString("N3", CultureInfo.CurrentCulture)),
                                Welbetor.IA.Dyf.Fcw.UI.Common.Utility.EnumUtil.ToEnumString(pressureUnit, false),
                                Welbetor.IA.Dyf.Fcw.Resource.Properties.Errors.ConfirmationMessage);
                    }
                    
                    break;
            }

            return errString;            
        }

        /// <summary>
        /// Function To Check whether the reference pressure is within the specified range.
        /// </summary>
        /// <param name="refPressureUnit">Reference Pressure Unit</param>
        /// <param name="refPressure">Reference Pressure</param>
        /// <param name="minPressure">Minimum Pressure</param>
        /// <param name="maxPressure">Maximum Pressure</param>
        /// <returns>Error String</returns>
        public static string CheckRefPressureRange(AtmosphericPressureUnits refPressureUnit, double refPressure, double minPressure, double maxPressure)
        {
            // An empty string means in range or a unit outside the three handled below.
            string errString = string.Empty;
            double refPressT; double minPressureT; double maxPressureT;
            // Only KiloPascal, Bar and PoundPForceperSquareInch are handled. Any other value
            // returns an empty string without a check. Limits are in kilopascals, and each branch
            // converts and formats as in the fluid pressure checks.
            switch (refPressureUnit)
            {
                case AtmosphericPressureUnits.KiloPascal:
                    if (refPressure < minPressure || refPressure > maxPressure)
                    {
                        errString = string.Format(
                            CultureInfo.CurrentCulture,
                            Welbetor.IA.Dyf.Fcw.Resource.Properties.Errors.RefPressureRangeError,
                            minPressure.ToString("##0.########"),
                            maxPressure.ToString("###.########"),
                            Welbetor.IA.Dyf.Fcw.UI.Common.Utility.EnumUtil.ToEnumString(refPressureUnit, false),
                            Welbetor.IA.Dyf.Fcw.Resource.Properties.Errors.ConfirmationMessage);
                    }

                    break;
                case AtmosphericPressureUnits.Bar:
                    refPressT = PressureConversion.ConvertBarToKpa(refPressure);
                    minPressureT = PressureConversion.ConvertKpaToBar(minPressure);
                    maxPressureT = PressureConversion.ConvertKpaToBar(maxPressure);
                    // Bar reference input is converted to kilopascals and compared inclusively
                    // with the kilopascal limits.
                    if (refPressT < minPressure || refPressT > maxPressure)
                    {
                        errString = string.Format(
                              CultureInfo.CurrentCulture,
                              Welbetor.IA.Dyf.Fcw.Resource.Properties.Errors.RefPressureRangeError,
                              minPressureT.ToString("G", CultureInfo.CurrentCulture),
                              maxPressureT.ToString("G", CultureInfo.CurrentCulture),
                              Welbetor.IA.Dyf.Fcw.UI.Common.Utility.EnumUtil.ToEnumString(refPressureUnit, false),
                              Welbetor.IA.Dyf.Fcw.Resource.Properties.Errors.ConfirmationMessage);
                    }

                    break;
                case AtmosphericPressureUnits.PoundPForceperSquareInch:
                    refPressT = PressureConversion.ConvertPsiToKpa(refPressure);
                    minPressureT = PressureConversion.ConvertKpaToPsi(minPressure);
                    maxPressureT = PressureConversion.ConvertKpaToPsi(maxPressure);

                    // As in the fluid checks, the psi lower limit is shown in scientific notation
                    // and the upper one is rounded to three decimals.
                    if (refPressT < minPressure || refPressT > maxPressure)
                    {
                        errString = string.Format(
                                CultureInfo.CurrentCulture,
                                Welbetor.IA.Dyf.Fcw.Resource.Properties.Errors.RefPressureRangeError,
                                minPressureT.ToString("E", CultureInfo.CurrentCulture),
                                Convert.ToSingle(maxPressureT.ToString("N3", CultureInfo.CurrentCulture)),
                                Welbetor.IA.Dyf.Fcw.UI.Common.Utility.EnumUtil.ToEnumString(refPressureUnit, false),
                                Welbetor.IA.Dyf.Fcw.Resource.Properties.Errors.ConfirmationMessage
                                );
                    }

                    break;
            }

            return errString;

        } 
    }
}
