using Welbetor.IA.Fcw.Common.Utility;
using Welbetor.IA.Fcw.Datatypes.Units;
using Welbetor.IA.Fcw.Resource.Properties;
using Welbetor.IA.Fcw.UI.Common.Utility;
using System.Diagnostics.CodeAnalysis;
using System;
using Welbetor.IA.Fcw.Calculations.Commons.Conversion;
using System.Globalization;
using Welbetor.IA.Fcw.Datatypes;

namespace Welbetor.IA.Fcw.UI
{
    /// <summary>
    /// This class contains occurrence checker methods.
    /// </summary>
    public class Validator
    {

        #region Temperature

        #region Temperature
        /// <summary>
        /// Check the in and out temperature
        /// </summary>
        /// <param name="temp1">temperature 1</param>
        /// <param name="temp2">temperature 2</param>
        /// <param name="cultureID">culture code</param>
        /// <returns>error or warning message</returns>
        public static String CheckTemperature(double temp1, double temp2, int cultureID)
        {
            
            // An empty string, not null, means the pair passed; callers can treat empty as no
            // error.
            string messageResult = string.Empty;

            // check if the min temperature is greater than the max temperature
            if (temp1 >= temp2)
            {
                // inlet temperature cannot be greater than outlet temperature
                messageResult = ResourceUtil.GetResource(typeof(Errors), "MinTempGreaterThanMaxTempError", cultureID) as string;
            }

            // Equal values also fail, because the check uses >=, so inlet must be strictly below
            // outlet.
            return messageResult;
        }
        #endregion

        #region Temperature Management
        /// <summary>
        /// Check the tempreature range 
        /// </summary>
        /// <param name="tempUnit">Tempreature Unit</param>
        /// <param name="temp1">process inlet temperature</param>
        /// <param name="temp2">Process outlet temperature</param>
        /// <param name="minTemp">Min Temperature</param>
        /// <param name="maxTemp">Max Temperature</param>
        /// <param name="isMaxTemp"> true if checking max tempreture, false if checking min tempreture </param>
        /// <param name="cultureID">Culture Code</param>
        /// <returns></returns>
        public static String CheckTemperatureRange(TemperatureUnits tempUnit, double temp1, double temp2, double minTemp, double maxTemp,
        bool isMaxTemp, int cultureID)
        {
            // minTemp and maxTemp arrive in kelvin; minTemperature and maxTemperature hold them
            // converted back to the display unit only for the message text.
            double temOutKelvin, temInKelvin, minTemperature, maxTemperature;
            // Stays null when the values are in range or the unit has no case, unlike
            // CheckTemperature which returns an empty string.
            string messageResult = null;

            // check for the temperature unit
            switch (tempUnit)
            {
                // Celsius input is moved to kelvin so it can be compared against the kelvin limits
                // directly.
                case TemperatureUnits.Celsius:

                    // temp1 is the inlet and goes into temOutKelvin; the names are swapped
                    // relative to the parameter meaning, but temp1 is the value tested when
                    // isMaxTemp is false.
                    temOutKelvin = TemperatureConversion.ConvertCelciusToKelvin(temp1);
                    temInKelvin = TemperatureConversion.ConvertCelciusToKelvin(temp2);

                    // Only the message uses these converted limits; the range test below still
                    // compares against the raw kelvin minTemp and maxTemp.
                    minTemperature = TemperatureConversion.ConvertKelvinToCelcius(minTemp);
                    maxTemperature = TemperatureConversion.ConvertKelvinToCelcius(maxTemp);


                    // isMaxTemp chooses which of the two temperatures is tested and which message
                    // key is used; the other temperature is ignored in this call.
                    if (isMaxTemp == false)
                    {

                        // Both limits are inclusive, so a value exactly at minTemp or maxTemp
                        // passes.
                        if (temOutKelvin < minTemp || temOutKelvin > maxTemp)
                        {
                            // If the inlet temperature is greater than max temperature or 
                            // less than mintemperature then display the error message
                            // inlet temperature should be between mintemperature and max temperature
                            messageResult = string.Format(CultureInfo.CurrentCulture,
                                            ResourceUtil.GetResource(typeof(Errors),
                                            "MinTempRangeError", cultureID) as string,
                                            minTemperature.ToString("##0.########"),
                                            maxTemperature.ToString("###.########"),
                                            EnumUtil.ToEnumString(tempUnit, false));

                        }

                    }

                    // The two flags are mutually exclusive, so at most one message is produced per
                    // call.
                    if (isMaxTemp == true)
                    {
                        // temp2 is the outlet value, held in temInKelvin, and is tested only when
                        // checking the max side.
                        if (temInKelvin < minTemp || temInKelvin > maxTemp)
                        {
                            // If the inlet temperature is greater than max temperature or 
                            // less than mintemperature then display the error message
                            // inlet temperature should be between mintemperature and max temperature
                            messageResult = string.Format(CultureInfo.CurrentCulture,
                                            ResourceUtil.GetResource(typeof(Errors),
                                            "MaxTempRangeError", cultureID) as string,
                                            minTemperature.ToString("##0.########"),
                                            maxTemperature.ToString("###.########"),
                                            EnumUtil.ToEnumString(tempUnit, false));
                        }
                    }

                    // Without a break the switch would not compile, since C# forbids falling
                    // through to the next case.
                    break;

                // Same pattern as Celsius: Fahrenheit input goes to kelvin for the test, and the
                // kelvin limits go to Fahrenheit for the message.
                case TemperatureUnits.Fahrenheit:
                    temOutKelvin = TemperatureConversion.ConvertFahrenHeitToKelvin(temp1);
                    temInKelvin = TemperatureConversion.ConvertFahrenHeitToKelvin(temp2);

                    // For example, a 273.15 K limit is shown as 32 in the message, while the test
                    // still uses 273.15.
                    minTemperature = TemperatureConversion.ConvertKelvinToFahrenHeit(minTemp);
                    maxTemperature = TemperatureConversion.ConvertKelvinToFahrenHeit(maxTemp);


                    // Inlet side: temp1, converted to kelvin, is checked against the kelvin
                    // limits.
                    if (isMaxTemp == false)
                    {

                        // The bounds are inclusive, as in the Celsius case.
                        if (temOutKelvin < minTemp || temOutKelvin > maxTemp)
                        {
                            // If the inlet temperature is greater than max temperature or 
                            // less than mintemperature then display the error message
                            // inlet temperature should be between mintemperature and max temperature
                            messageResult = string.Format(CultureInfo.CurrentCulture,
                                            ResourceUtil.GetResource(typeof(Errors),
                                            "MinTempRangeError", cultureID) as string,
                                            minTemperature.ToString("##0.########"),
                                            maxTemperature.ToString("###.########"),
                                            EnumUtil.ToEnumString(tempUnit, false));
                        }
                    }

                    // Outlet side: temp2 is checked and reported under the max-temperature message
                    // key.
                    if (isMaxTemp == true)
                    {
                        // The comparison stays in kelvin; only the displayed limits are in
                        // Fahrenheit.
                        if (temInKelvin < minTemp || temInKelvin > maxTemp)
                        {
                            // If the inlet temperature is greater than max temperature or 
                            // less than mintemperature then display the error message
                            // inlet temperature should be between mintemperature and max temperature
                            messageResult = string.Format(CultureInfo.CurrentCulture,
                                            ResourceUtil.GetResource(typeof(Errors),
                                            "MaxTempRangeError", cultureID) as string,
                                            minTemperature.ToString("##0.########"),
                                            maxTemperature.ToString("###.########"),
                                            EnumUtil.ToEnumString(tempUnit, false));
                        }
                    }

                    // Any unit without a case leaves messageResult null.
                    break;

                // Rankine input goes to kelvin for the test (5/9), and the kelvin limits go to
                // Rankine for the message (9/5).
                case TemperatureUnits.Rankine:
                    temOutKelvin = temp1 * 5 / 9;
                    temInKelvin = temp2 * 5 / 9;
                    minTemperature = minTemp * 9 / 5;
                    maxTemperature = maxTemp * 9 / 5;

                    // Inlet side for this unit, reported with the same min-temperature key as the
                    // other units.
                    if (isMaxTemp == false)
                    {
                        // The test is inclusive at both ends.
                        if (temOutKelvin < minTemp || temOutKelvin > maxTemp)
                        {
                            // If the temp1 is greater than max temperature or 
                            // less than mintemperature then display the error message
                            // temp1 temperature should be between mintemperature and max temperature
                            messageResult = string.Format(CultureInfo.CurrentCulture,
                                            ResourceUtil.GetResource(typeof(Errors),
                                            "MinTempRangeError", cultureID) as string,
                                            minTemperature.ToString("##0.########", CultureInfo.CurrentCulture),
                                            maxTemperature.ToString("###.########", CultureInfo.CurrentCulture),
                                            EnumUtil.ToEnumString(tempUnit, false));
                        }

                    }

                    // Outlet side for this unit, reported with the max-temperature key.
                    if (isMaxTemp == true)
                    {
                        // temp2, converted to kelvin, is compared to the kelvin limits.
                        if (temInKelvin < minTemp || temInKelvin > maxTemp)
                        {
                            // If the temp2 is greater than max temperature or 
                            // less than mintemperature then display the error message
                            // temp2 temperature should be between mintemperature and max temperature
                            messageResult = string.Format(CultureInfo.CurrentCulture,
                                            ResourceUtil.GetResource(typeof(Errors),
                                            "MaxTempRangeError", cultureID) as string,
                                            minTemperature.ToString("##0.########", CultureInfo.CurrentCulture),
                                            maxTemperature.ToString("###.########", CultureInfo.CurrentCulture),
                                            EnumUtil.ToEnumString(tempUnit, false));
                        }
                    }
                    // Leaving this case ends the method with null unless a range message was set
                    // above.
                    break;

                // Kelvin input is compared and shown as given, since the limits are in kelvin.
                case TemperatureUnits.Kelvin:
                    if (isMaxTemp == false)
                    {
                        if (temp1 < minTemp || temp1 > maxTemp)
                        {
                            messageResult = string.Format(CultureInfo.CurrentCulture,
                                            ResourceUtil.GetResource(typeof(Errors),
                                            "MinTempRangeError", cultureID) as string,
                                            minTemp.ToString("##0.########", CultureInfo.CurrentCulture),
                                            maxTemp.ToString("###.########", CultureInfo.CurrentCulture),
                                            EnumUtil.ToEnumString(tempUnit, false));
                        }
                    }

                    if (isMaxTemp == true)
                    {
                        if (temp2 < minTemp || temp2 > maxTemp)
                        {
                            messageResult = string.Format(CultureInfo.CurrentCulture,
                                            ResourceUtil.GetResource(typeof(Errors),
                                            "MaxTempRangeError", cultureID) as string,
                                            minTemp.ToString("##0.########", CultureInfo.CurrentCulture),
                                            maxTemp.ToString("###.########", CultureInfo.CurrentCulture),
                                            EnumUtil.ToEnumString(tempUnit, false));
                        }
                    }

                    break;
            }
            // Returns null when in range, otherwise a formatted message with the limits and the
            // unit name.
            return messageResult;
        }
        #endregion

        #region Reference Temperature
        /// <summary>
        /// Check the tempreature range 
        /// </summary>
        /// <param name="tempRefUnit">Tempreature Unit</param>
        /// <param name="refTemperature">Reference Temperature</param>        
        /// <param name="minTemp">Min Temperature</param>
        /// <param name="maxTemp">Max Temperature</param>        
        /// <param name="cultureID">Culture Code</param>
        /// <returns></returns>
        public static String CheckRefTemperatureRange(TemperatureUnits tempRefUnit, double refTemperature, double minTemp, double maxTemp, int cultureID)
        {
            // Same convention as CheckTemperatureRange: the limits arrive in kelvin and are
            // converted only for display.
            double refTempKelvin, minTemperature, maxTemperature;
            // Stays null when in range or for a unit with no case.
            string messageResult = null;

            // check for the temperature unit
            switch (tempRefUnit)
            {
                // The reference temperature in Celsius is converted to kelvin before the
                // comparison.
                case TemperatureUnits.Celsius:

                    // For example, 25 °C becomes about 298.15 K, which is then tested against the
                    // kelvin bounds.
                    refTempKelvin = TemperatureConversion.ConvertCelciusToKelvin(refTemperature);

                    // These converted limits appear only in the message text.
                    minTemperature = TemperatureConversion.ConvertKelvinToCelcius(minTemp);
                    maxTemperature = TemperatureConversion.ConvertKelvinToCelcius(maxTemp);

                    // The bounds are inclusive at both ends.
                    if (refTempKelvin < minTemp || refTempKelvin > maxTemp)
                    {

                        // If the refTempKelvin is greater than max refTempKelvin or 
                        // less than mintemperature then display the error message
                        // refTempKelvin should be between minRefTemperature and max refTempKelvin
                        messageResult = string.Format(CultureInfo.CurrentCulture,
                                        ResourceUtil.GetResource(typeof(Errors), "RefTempRangeError", cultureID) as string,
                                        minTemperature.ToString("##0.########"),
                                        maxTemperature.ToString("###.########"),
                                        EnumUtil.ToEnumString(tempRefUnit, false));

                    }
                    // Without a break the switch would not compile.
                    break;

                // Fahrenheit input is converted to kelvin for the test, and the limits to
                // Fahrenheit for the message.
                case TemperatureUnits.Fahrenheit:
                    refTempKelvin = TemperatureConversion.ConvertFahrenHeitToKelvin(refTemperature);

                    // Only the message shows these converted limits.
                    minTemperature = TemperatureConversion.ConvertKelvinToFahrenHeit(minTemp);
                    maxTemperature = TemperatureConversion.ConvertKelvinToFahrenHeit(maxTemp);

                    // The test compares kelvin values.
                    if (refTempKelvin < minTemp || refTempKelvin > maxTemp)
                    {
                        // If the refTempKelvin is greater than max refTempKelvin or 
                        // less than mintemperature then display the error message
                        // refTempKelvin should be between minRefTemperature and max refTempKelvin
                        messageResult = string.Format(CultureInfo.CurrentCulture,
                                        ResourceUtil.GetResource(typeof(Errors), "RefTempRangeError", cultureID) as string,
                                        minTemperature.ToString("##0.########"),
                                        maxTemperature.ToString("###.########"),
                                        EnumUtil.ToEnumString(tempRefUnit, false));
                    }
                    // Any unit without a case returns null.
                    break;

                // Rankine input is converted to kelvin for the test, and the limits to Rankine
                // for the message.
                case TemperatureUnits.Rankine:
                    refTempKelvin = refTemperature * 5 / 9;
                    minTemperature = minTemp * 9 / 5;
                    maxTemperature = maxTemp * 9 / 5;

                    // The bounds are inclusive at both ends.
                    if (refTempKelvin < minTemp || refTempKelvin > maxTemp)
                    {
                        // If the refTemperature is greater than max refTempKelvin or 
                        // less than mintemperature then display the error message
                        // refTemperature should be between mintemperature and max refTempKelvin

                        messageResult = string.Format(CultureInfo.CurrentCulture,
                                        ResourceUtil.GetResource(typeof(Errors), "RefTempRangeError", cultureID) as string,
                                        minTemperature.ToString("##0.########"),
                                        maxTemperature.ToString("###.########"),
                                        EnumUtil.ToEnumString(tempRefUnit, false));
                    }

                    // Leaving this case returns null unless the message was set.
                    break;

                // Kelvin input is compared and shown as given.
                case TemperatureUnits.Kelvin:
                    if (refTemperature < minTemp || refTemperature > maxTemp)
                    {
                        messageResult = string.Format(CultureInfo.CurrentCulture,
                                        ResourceUtil.GetResource(typeof(Errors), "RefTempRangeError", cultureID) as string,
                                        minTemp.ToString("##0.########"),
                                        maxTemp.ToString("###.########"),
                                        EnumUtil.ToEnumString(tempRefUnit, false));
                    }

                    break;
            }
            // Returns null or the formatted reference-range message.
            return messageResult;
        }
        #endregion

        #endregion

        #region Pressure
        /// <summary>
        /// Check the in and out pressure
        /// </summary>
        /// <param name="pressure1">pressure 1</param>
        /// <param name="pressure2">pressure 2</param>
        /// <param name="cultureID">culture code</param>
        /// <returns>error or warning message</returns>
        public static String CheckPressure(double pressure1, double pressure2,
                                            int cultureID)
        {
            // An empty string means the pair passed.
            string messageResult = string.Empty;

            // check if the min pressure is greater than the max pressure
            if (pressure1 >= pressure2)
            {
                // inlet pressure cannot be greater than outlet pressure
                messageResult = ResourceUtil.GetResource(typeof(Errors), "MinPressureGreaterThanMaxPressureError",
                                                         cultureID) as string;
            }

            // Equal pressures fail, because the check uses >=, so inlet must be strictly below
            // outlet.
            return messageResult;
        }
        #endregion

        #region Static Pressure
        /// <summary>
        /// Check the inlet pressure range
        /// </summary>
        /// <param name="pressureUnit">Pressure Unit</param>
        /// <param name="press1">Inlet Pressure</param>
        /// <param name="minPressure">Min Pressure</param>
        /// <param name="maxPressure">Max Pressure</param>
        /// <param name="cultureID">Culture Code</param>
        /// <returns></returns>
        public static String CheckLowerPressureRange(FluidStaticPressureUnits pressureUnit, double press1,
                                               double minPressure, double maxPressure, int cultureID)
        {
            // Returns an empty string, not null, when in range or for a unit with no case.
            string messageResult = String.Empty;
            // minPressure and maxPressure arrive in kPa; the ...KPA locals despite their names
            // hold the limits converted to the display unit.
            double press1KPA, minPressureKPA, maxPressureKPA;

            // Each unit case formats a four-argument message: min limit, max limit, unit name and
            // a confirmation text.
            switch (pressureUnit)
            {
                // kPa needs no conversion, because the limits are already in kPa.
                case FluidStaticPressureUnits.KPaAbsolute:

                    // Both bounds are inclusive.
                    if (press1 < minPressure || press1 > maxPressure)
                    {
                        // If the inlet pressure is greater than max pressure or 
                        // less than minpressure then display the error message
                        // inlet pressure should be between minpressure and max pressure
                        messageResult = string.Format(CultureInfo.CurrentCulture,
                                        ResourceUtil.GetResource(typeof(Errors), "MinPressureRangeError", cultureID) as string,
                                        minPressure.ToString("##0.########"), maxPressure.ToString("###.########"),
                                        EnumUtil.ToEnumString(pressureUnit, false),
                                        ResourceUtil.GetResource(typeof(Errors), "ConfirmationMessage", cultureID) as string);

                    }
                    // Without a break the switch would not compile.
                    break;
                // The input in bar is moved to kPa so it can be compared with the kPa limits.
                case FluidStaticPressureUnits.BarAbsolute:

                    //convert pressure values to kPa
                    press1KPA = PressureConversion.ConvertBarToKpa(press1);
                    // The limits go from kPa to bar only for the message; the test below still
                    // uses the raw kPa limits.
                    minPressureKPA = PressureConversion.ConvertKpaToBar(minPressure);
                    // "G" formatting prints the shortest round-trippable form in the current
                    // culture.
                    maxPressureKPA = PressureConversion.ConvertKpaToBar(maxPressure);

                    // This compares the converted input with the raw kPa limits.
                    if (press1KPA < minPressure || press1KPA > maxPressure)
                    {
                        // If the inlet pressure is greater than max pressure or 
                        // less than minpressure then display the error message
                        // inlet pressure should be between minpressure and max pressure
                        messageResult = string.Format(CultureInfo.CurrentCulture,
                                        ResourceUtil.GetResource(typeof(Errors), "MinPressureRangeError", cultureID) as string,
                                        minPressureKPA.ToString("G", CultureInfo.CurrentCulture),
                                        maxPressureKPA.ToString("G", CultureInfo.CurrentCulture),
                                        EnumUtil.ToEnumString(pressureUnit, false),
                                        ResourceUtil.GetResource(typeof(Errors), "ConfirmationMessage", cultureID) as string);
                    }
                        // Without a break the switch would not compile.
                        break;
                    

                // The input in psi is moved to kPa for the comparison.
                case FluidStaticPressureUnits.PsiAbsolute:
                    //convert pressure values to kPa
                    press1KPA = PressureConversion.ConvertPsiToKpa(press1);
                    // The minimum is shown in exponential notation ("E").
                    minPressureKPA = PressureConversion.ConvertKpaToPsi(minPressure);
                    // The maximum is rounded to three decimals with "N3", then parsed back to a
                    // float, so the message prints it without group separators.
                    maxPressureKPA = PressureConversion.ConvertKpaToPsi(maxPressure);

                    // This compares the kPa value with the raw kPa limits.
                    if (press1KPA < minPressure || press1KPA > maxPressure)
                    {
                        // If the inlet pressure is greater than max pressure or 
                        // less than minpressure then display the error message
                        // inlet pressure should be between minpressure and max pressure
                        messageResult = string.Format(CultureInfo.CurrentCulture,
                                        ResourceUtil.GetResource(typeof(Errors), "MinPressureRangeError", cultureID) as string,
                                        minPressureKPA.ToString("E", CultureInfo.CurrentCulture),
                                        Convert.ToSingle(maxPressureKPA.ToString("N3", CultureInfo.CurrentCulture)),
                                        EnumUtil.ToEnumString(pressureUnit, false),
                                        ResourceUtil.GetResource(typeof(Errors), "ConfirmationMessage", cultureID) as string);

                    }
                    // Without a break the switch would not compile.
                    break;

                // This unit is compared and printed with no conversion, the same as kPa.
                case FluidStaticPressureUnits.KPaGauge:
                    // Both bounds are inclusive.
                    if (press1 < minPressure || press1 > maxPressure)
                    {
                        // If the inlet pressure is greater than max pressure or 
                        // less than minpressure then display the error message
                        // inlet pressure should be between minpressure and max pressure
                        messageResult = string.Format(CultureInfo.CurrentCulture,
                                        ResourceUtil.GetResource(typeof(Errors), "MinPressureRangeError", cultureID) as string,
                                        minPressure.ToString("##0.########"), maxPressure.ToString("###.########"),
                                        EnumUtil.ToEnumString(pressureUnit, false),
                                        ResourceUtil.GetResource(typeof(Errors), "ConfirmationMessage", cultureID) as string);

                    }
                    // Without a break the switch would not compile.
                    break;
                // Handled the same as bara: the input is converted from bar to kPa and the limits
                // are shown in bar.
                case FluidStaticPressureUnits.BarGauge:

                    //convert pressure values to kPa
                    press1KPA = PressureConversion.ConvertBarToKpa(press1);
                    // These converted limits are used only for the message.
                    minPressureKPA = PressureConversion.ConvertKpaToBar(minPressure);
                    maxPressureKPA = PressureConversion.ConvertKpaToBar(maxPressure);

                    // The test uses the raw kPa limits.
                    if (press1KPA < minPressure || press1KPA > maxPressure)
                    {
                        // If the inlet pressure is greater than max pressure or 
                        // less than minpressure then display the error message
                        // inlet pressure should be between minpressure and max pressure
                        messageResult = string.Format(CultureInfo.CurrentCulture,
                                        ResourceUtil.GetResource(typeof(Errors), "MinPressureRangeError", cultureID) as string,
                                        minPressureKPA.ToString("G", CultureInfo.CurrentCulture),
                                        maxPressureKPA.ToString("G", CultureInfo.CurrentCulture),
                                        EnumUtil.ToEnumString(pressureUnit, false),
                                        ResourceUtil.GetResource(typeof(Errors), "ConfirmationMessage", cultureID) as string);

                    }
                    // Without a break the switch would not compile.
                    break;

                // Handled the same as psia: the input is converted from psi to kPa and the limits
                // are shown in psi.
                case FluidStaticPressureUnits.PsiGauge:
                    //convert pressure values to kPa
                    press1KPA = PressureConversion.ConvertPsiToKpa(press1);
                    // The minimum is printed with "E" and the maximum with "N3" parsed to a float,
                    // as in psia.
                    minPressureKPA = PressureConversion.ConvertKpaToPsi(minPressure);
                    // These values appear only in the message.
                    maxPressureKPA = PressureConversion.ConvertKpaToPsi(maxPressure);

                    // The test uses the raw kPa limits.
                    if (press1KPA < minPressure || press1KPA > maxPressure)
                    {
                        // If the inlet pressure is greater than max pressure or 
                        // less than minpressure then display the error message
                        // inlet pressure should be between minpressure and max pressure
                        messageResult = string.Format(CultureInfo.CurrentCulture,
                                        ResourceUtil.GetResource(typeof(Errors), "MinPressureRangeError", cultureID) as string,
                                        minPressureKPA.ToString("E", CultureInfo.CurrentCulture),
                                        Convert.ToSingle(maxPressureKPA.ToString("N3", CultureInfo.CurrentCulture)),
                                        EnumUtil.ToEnumString(pressureUnit, false),
                                        ResourceUtil.GetResource(typeof(Errors), "ConfirmationMessage", cultureID) as string);

                    }
                    // Without a break the switch would not compile.
                    break;

            }
            // An empty string means in range or an unhandled unit.
            return messageResult;

        }

        /// <summary>
        /// Check the outlet pressure range
        /// </summary>
        /// <param name="pressureUnit">Pressure Unit</param>
        /// <param name="press2">Outlet Pressure</param>
        /// <param name="minPressure">Min Pressure</param>
        /// <param name="maxPressure">Max Pressure</param>
        /// <param name="cultureID">Culture Code</param>
        /// <returns></returns>
        public static String CheckUpperPressureRange(FluidStaticPressureUnits pressureUnit, double press2, double minPressure,
                                               double maxPressure, int cultureID)
        {
            // Mirrors CheckLowerPressureRange but tests press2 and uses the max-pressure message
            // key.
            string messageResult = string.Empty;
            // The limits arrive in kPa; the ...KPA locals hold them converted to the display unit.
            double press2KPA, minPressureKPA, maxPressureKPA;
            // The unit cases match CheckLowerPressureRange one for one.
            switch (pressureUnit)
            {
                // No conversion is needed here.
                case FluidStaticPressureUnits.KPaAbsolute:
                    // Both bounds are inclusive.
                    if (press2 < minPressure || press2 > maxPressure)
                    {
                        // If the outlet pressure is greater than max pressure or 
                        // less than minpressure then display the error message
                        // outlet pressure should be between minpressure and max pressure
                        messageResult = string.Format(CultureInfo.CurrentCulture,
                                        ResourceUtil.GetResource(typeof(Errors), "MaxPressureRangeError", cultureID) as string,
                                        minPressure.ToString("##0.########"), maxPressure.ToString("###.########"),
                                        EnumUtil.ToEnumString(pressureUnit, false),
                                        ResourceUtil.GetResource(typeof(Errors), "ConfirmationMessage", cultureID) as string);
                    }
                    // Without a break the switch would not compile.
                    break;

                // The input in bar is converted to kPa for the test.
                case FluidStaticPressureUnits.BarAbsolute:
                    //convert pressure values to kPa
                    press2KPA = PressureConversion.ConvertBarToKpa(press2);
                    // The limits are in bar only for the message.
                    minPressureKPA = PressureConversion.ConvertKpaToBar(minPressure);
                    maxPressureKPA = PressureConversion.ConvertKpaToBar(maxPressure);

                    // This compares against the raw kPa limits.
                    if (press2KPA < minPressure || press2KPA > maxPressure)
                    {
                        // If the outlet pressure is greater than max pressure or 
                        // less than minpressure then display the error message
                        // outlet pressure should be between minpressure and max pressure
                        messageResult = string.Format(CultureInfo.CurrentCulture,
                                        ResourceUtil.GetResource(typeof(Errors), "MaxPressureRangeError", cultureID) as string,
                                        minPressureKPA.ToString("G", CultureInfo.CurrentCulture),
                                        maxPressureKPA.ToString("G", CultureInfo.CurrentCulture),
                                        EnumUtil.ToEnumString(pressureUnit, false),
                                        ResourceUtil.GetResource(typeof(Errors), "ConfirmationMessage", cultureID) as string);
                    }
                    // Without a break the switch would not compile.
                    break;

                // The input in psi is converted to kPa for the test.
                case FluidStaticPressureUnits.PsiAbsolute:
                    //convert pressure values to kPa
                    press2KPA = PressureConversion.ConvertPsiToKpa(press2);
                    // The minimum is shown with "E"; the maximum with "N3" parsed to a float.
                    minPressureKPA = PressureConversion.ConvertKpaToPsi(minPressure);
                    maxPressureKPA = PressureConversion.ConvertKpaToPsi(maxPressure);

                    // This compares against the raw kPa limits.
                    if (press2KPA < minPressure || press2KPA > maxPressure)
                    {
                        // If the outlet pressure is greater than max pressure or 
                        // less than minpressure then display the error message
                        // outlet pressure should be between minpressure and max pressure
                        messageResult = string.Format(CultureInfo.CurrentCulture,
                                        ResourceUtil.GetResource(typeof(Errors), "MaxPressureRangeError", cultureID) as string,
                                        minPressureKPA.ToString("E", CultureInfo.CurrentCulture),
                                        Convert.ToSingle(maxPressureKPA.ToString("N3", CultureInfo.CurrentCulture)),
                                        EnumUtil.ToEnumString(pressureUnit, false),
                                        ResourceUtil.GetResource(typeof(Errors), "ConfirmationMessage", cultureID) as string);
                    }
                    // Without a break the switch would not compile.
                    break;

                // This unit is not converted.
                case FluidStaticPressureUnits.KPaGauge:
                    // Both bounds are inclusive.
                    if (press2 < minPressure || press2 > maxPressure)
                    {
                        // If the outlet pressure is greater than max pressure or 
                        // less than minpressure then display the error message
                        // outlet pressure should be between minpressure and max pressure
                        messageResult = string.Format(CultureInfo.CurrentCulture,
                                        ResourceUtil.GetResource(typeof(Errors), "MaxPressureRangeError", cultureID) as string,
                                        minPressure.ToString("##0.########"), maxPressure.ToString("###.########"),
                                        EnumUtil.ToEnumString(pressureUnit, false),
                                        ResourceUtil.GetResource(typeof(Errors), "ConfirmationMessage", cultureID) as string);
                    }
                    // Without a break the switch would not compile.
                    break;
                // The same as bara.
                case FluidStaticPressureUnits.BarGauge:
                    //convert pressure values to kPa
                    press2KPA = PressureConversion.ConvertBarToKpa(press2);
                    // These values are used only for the message.
                    minPressureKPA = PressureConversion.ConvertKpaToBar(minPressure);
                    maxPressureKPA = PressureConversion.ConvertKpaToBar(maxPressure);

                    // This compares against the raw kPa limits.
                    if (press2KPA < minPressure || press2KPA > maxPressure)
                    {
                        // If the outlet pressure is greater than max pressure or 
                        // less than minpressure then display the error message
                        // outlet pressure should be between minpressure and max pressure
                        messageResult = string.Format(CultureInfo.CurrentCulture,
                                        ResourceUtil.GetResource(typeof(Errors), "MaxPressureRangeError", cultureID) as string,
                                        minPressureKPA.ToString("G", CultureInfo.CurrentCulture),
                                        maxPressureKPA.ToString("G", CultureInfo.CurrentCulture),
                                        EnumUtil.ToEnumString(pressureUnit, false),
                                        ResourceUtil.GetResource(typeof(Errors), "ConfirmationMessage", cultureID) as string);
                    }
                    // Without a break the switch would not compile.
                    break;

                // The same as psia.
                case FluidStaticPressureUnits.PsiGauge:
                    //convert pressure values to kPa
                    press2KPA = PressureConversion.ConvertPsiToKpa(press2);
                    // These values are used only for the message.
                    minPressureKPA = PressureConversion.ConvertKpaToPsi(minPressure);
                    // The display unit here is psi.
                    maxPressureKPA = PressureConversion.ConvertKpaToPsi(maxPressure);

                    // This compares against the raw kPa limits.
                    if (press2KPA < minPressure || press2KPA > maxPressure)
                    {
                        // If the outlet pressure is greater than max pressure or 
                        // less than minpressure then display the error message
                        // outlet pressure should be between minpressure and max pressure
                        messageResult = string.Format(CultureInfo.CurrentCulture,
                                        ResourceUtil.GetResource(typeof(Errors), "MaxPressureRangeError", cultureID) as string,
                                        minPressureKPA.ToString("E", CultureInfo.CurrentCulture),
                                        Convert.ToSingle(maxPressureKPA.ToString("N3", CultureInfo.CurrentCulture)),
                                        EnumUtil.ToEnumString(pressureUnit, false),
                                        ResourceUtil.GetResource(typeof(Errors), "ConfirmationMessage", cultureID) as string);
                    }
                    // Without a break the switch would not compile.
                    break;

            }
            // An empty string means in range or an unhandled unit.
            return messageResult;
        }
        #endregion

        #region Reference Pressure
        /// <summary>
        /// Check the inlet pressure range
        /// </summary>
        /// <param name="refPressureUnit">Pressure Unit</param>
        /// <param name="refPressure">Reference Pressure</param>
        /// <param name="minPressure">Minimum Range</param>
        /// <param name="maxPressure">Maximum Range</param>
        /// <param name="cultureID">Culture Code</param>
        /// <returns></returns>
        public static String CheckRefPressureRange(AtmosphericPressureUnits refPressureUnit, double refPressure,
                                               double minPressure, double maxPressure, int cultureID)
        {
            // Only kPa, bara and psia are handled; any other unit returns an empty string.
            string messageResult = string.Empty;
            // The limits arrive in kPa; the ...KPA locals hold them converted for display.
            double refPressureKPA, minPressureKPA, maxPressureKPA;
            switch (refPressureUnit)
            {
                // No conversion is needed.
                case AtmosphericPressureUnits.KPaAbsolute:

                    // Both bounds are inclusive.
                    if (refPressure < minPressure || refPressure > maxPressure)
                    {
                        // If the inlet pressure is greater than max pressure or 
                        // less than minpressure then display the error message
                        // inlet pressure should be between minpressure and max pressure
                        messageResult = string.Format(CultureInfo.CurrentCulture,
                                        ResourceUtil.GetResource(typeof(Errors), "RefPressureRangeError", cultureID) as string,
                                        minPressure.ToString("##0.########"), maxPressure.ToString("###.########"),
                                        EnumUtil.ToEnumString(refPressureUnit, false),
                                        ResourceUtil.GetResource(typeof(Errors), "ConfirmationMessage", cultureID) as string);

                    }
                    // Without a break the switch would not compile.
                    break;
                // The input in bar is converted to kPa for the test.
                case AtmosphericPressureUnits.BarAbsolute:

                    //convert pressure values to kPa
                    refPressureKPA = PressureConversion.ConvertBarToKpa(refPressure);
                    // The limits are shown in bar with "G".
                    minPressureKPA = PressureConversion.ConvertKpaToBar(minPressure);
                    // These values are used only for the message.
                    maxPressureKPA = PressureConversion.ConvertKpaToBar(maxPressure);

                    // This compares against the raw kPa limits.
                    if (refPressureKPA < minPressure || refPressureKPA > maxPressure)
                    {
                        // If the inlet pressure is greater than max pressure or 
                        // less than minpressure then display the error message
                        // inlet pressure should be between minpressure and max pressure
                        messageResult = string.Format(CultureInfo.CurrentCulture,
                                        ResourceUtil.GetResource(typeof(Errors), "RefPressureRangeError", cultureID) as string,
                                        minPressureKPA.ToString("G", CultureInfo.CurrentCulture),
                                        maxPressureKPA.ToString("G", CultureInfo.CurrentCulture),
                                        EnumUtil.ToEnumString(refPressureUnit, false),
                                        ResourceUtil.GetResource(typeof(Errors), "ConfirmationMessage", cultureID) as string);

                    }
                    // Without a break the switch would not compile.
                    break;

                // The input in psi is converted to kPa for the test.
                case AtmosphericPressureUnits.PsiAbsolute:
                    //convert pressure values to kPa
                    refPressureKPA = PressureConversion.ConvertPsiToKpa(refPressure);
                    // The minimum is printed with "E" and the maximum rounded with "N3".
                    minPressureKPA = PressureConversion.ConvertKpaToPsi(minPressure);
                    // These values are used only for the message.
                    maxPressureKPA = PressureConversion.ConvertKpaToPsi(maxPressure);

                    // This compares against the raw kPa limits.
                    if (refPressureKPA < minPressure || refPressureKPA > maxPressure)
                    {
                        // If the inlet pressure is greater than max pressure or 
                        // less than minpressure then display the error message
                        // inlet pressure should be between minpressure and max pressure
                        messageResult = string.Format(CultureInfo.CurrentCulture,
                                        ResourceUtil.GetResource(typeof(Errors), "RefPressureRangeError", cultureID) as string,
                                        minPressureKPA.ToString("E", CultureInfo.CurrentCulture),
                                        Convert.ToSingle(maxPressureKPA.ToString("N3", CultureInfo.CurrentCulture)),
                                        EnumUtil.ToEnumString(refPressureUnit, false),
                                        ResourceUtil.GetResource(typeof(Errors), "ConfirmationMessage", cultureID) as string);

                    }
                    // Without a break the switch would not compile.
                    break;
            }
            // An empty string means the value passed.
            return messageResult;
        }
        #endregion
    }
}
