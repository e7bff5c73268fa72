/*
 * Handles one kind of request in a chain of handlers and passes every other kind to the next
 * handler. For a matching request it loads the current operating range record from the calculation
 * layer and copies in the raw values and unit codes from the message. It then fills the standard
 * fields, converting temperatures to kelvin and pressures to pascal. The `info` field is the state
 * shared by the process method and the three store helpers, which write into it in place. The
 * fluid category then decides whether liquid data, gas data or a physical calculation is run, and
 * the result becomes a response carrying a warning text and an error code.
 */
using System;
using Welbetor.IA.Dyf.Fcw.Calculations.Interfaces;
using Welbetor.IA.Dyf.Fcw.Datatypes.Data;
using Welbetor.IA.Dyf.Fcw.Datatypes.Messages;
using Welbetor.IA.Dyf.Fcw.Datatypes.Units;
using Welbetor.IA.Dyf.Fcw.Interfaces;
using Welbetor.IA.Dyf.Fcw.MessageHandlers.FcwMessageHandler;
using Welbetor.IA.Dyf.Fcw.Calculations.Datatypes;
using Welbetor.IA.Dyf.Fcw.Calculations.Commons.Conversion;
using Welbetor.IA.Dyf.Fcw.Calculations.Commons.CommonInterface;

namespace Welbetor.IA.Dyf.Fcw.MessageHandlers.OperatingRangeSetupHandler
{
    /// <summary>
    /// Provide the functionality to set the operating range information
    /// </summary>
    public class SetOperatingRangeInfoHandler : RequestHandler
    {
        /// <summary>
        /// object of OperatingRangeInformation to store the operating range info.
        /// </summary>
        private OperatingRangeInformation info;

        /// <summary>
        /// Initializes a new instance of the <see cref="SetOperatingRangeInfoHandler" /> class.
        /// </summary>
        /// <param name="fcwCalculations">The Fcw Calculations object to do the calculations</param>
        /// <param name="iFcwExternalMessageHandler">The External dialog message handler object</param>
        public SetOperatingRangeInfoHandler(IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
            : base(fcwCalculations, iFcwExternalMessageHandler)
        {
        }

        /// <summary>
        /// Process the Set operating range Info message and Set the Operating Range information to FCW dll.
        /// </summary>
        /// <param name="requestMessage">The SetOperatingRangeInfoRequestMessage object</param>
        /// <returns>response message which represents SetOperatingRangeInfoResponseMessage </returns>  
        public override FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage)
        {
            // Cast the request message to SetOperatingRangeInfoRequest.
            var setOperatingRangeInformationRequestMessage = requestMessage as SetOperatingRangeInfoRequestMessage;

            // If cast failed, call successor message handler.
            if (null == setOperatingRangeInformationRequestMessage)
            {
                // A request of any other type goes to the successor unchanged; if there is no
                // successor, the caller gets null instead of a response.
                return Successor != null ? Successor.ProcessDtmMessage(requestMessage) : null;
            }

            // Get the operating range information from DLL
            this.info = FcwCalculations.GetOperatingRangeInfo();

            // Store the operating range information which is received from DTM.
            info.UI_RangeP1 = setOperatingRangeInformationRequestMessage.OperatingRangeInfo.MinimumPressure;
            // These lines read `.Value` and `.Unit` from the pressure, atmospheric, temperature
            // and reference objects, so each of them must be non-null here. MinimumPressure and
            // MinimumTemperature are plain doubles with no unit of their own.
            info.UI_RangeP2 = setOperatingRangeInformationRequestMessage.OperatingRangeInfo.Pressure.Value;
            info.UI_AtmPress = setOperatingRangeInformationRequestMessage.OperatingRangeInfo.AtmosphericPressure.Value;
            // Unit enums are stored as their integer values; the temperature range unit alone is
            // cast to short.
            info.UI_AtmPressUnit = (int)setOperatingRangeInformationRequestMessage.OperatingRangeInfo.AtmosphericPressure.Unit;
            info.UI_RangeT1 = setOperatingRangeInformationRequestMessage.OperatingRangeInfo.MinimumTemperature;
            info.UI_RangeT2 = setOperatingRangeInformationRequestMessage.OperatingRangeInfo.Temperature.Value;
            info.UI_RangePUnit = (int)setOperatingRangeInformationRequestMessage.OperatingRangeInfo.Pressure.Unit;
            info.UI_RangeTUnit = (short)setOperatingRangeInformationRequestMessage.OperatingRangeInfo.Temperature.Unit;
            info.UI_PressRef = setOperatingRangeInformationRequestMessage.OperatingRangeInfo.ReferencePressure.Value;
            info.UI_TempRef = setOperatingRangeInformationRequestMessage.OperatingRangeInfo.ReferenceTemperature.Value;
            info.UI_PressRefUnit = (int)setOperatingRangeInformationRequestMessage.OperatingRangeInfo.ReferencePressure.Unit;
            info.UI_TempRefUnit = (int)setOperatingRangeInformationRequestMessage.OperatingRangeInfo.ReferenceTemperature.Unit;

            // The minimum temperature is converted using the unit of the Temperature object, so
            // both range ends must be given in the same unit.
            StoreTemperatureDataValue(
                setOperatingRangeInformationRequestMessage.OperatingRangeInfo.MinimumTemperature,
                setOperatingRangeInformationRequestMessage.OperatingRangeInfo.Temperature,
                setOperatingRangeInformationRequestMessage.OperatingRangeInfo.ReferenceTemperature);
            // This call must run before StorePressureDataValue, because the gauge units there add
            // UI_AtmPressStandard. If the order is swapped, gauge pressures would be offset by
            // whatever atmospheric value the record held before.
            StoreAtmosphericDataValue(
                setOperatingRangeInformationRequestMessage.OperatingRangeInfo.AtmosphericPressure,
                setOperatingRangeInformationRequestMessage.OperatingRangeInfo.ReferencePressure);
            StorePressureDataValue(
                setOperatingRangeInformationRequestMessage.OperatingRangeInfo.MinimumPressure,
                setOperatingRangeInformationRequestMessage.OperatingRangeInfo.Pressure);
            // These defaults are what the liquid and gas branches return, since neither branch
            // changes them.
            int commErr = 0;
            string warning = string.Empty;
            // Category 3 selects the liquid path and 7 the gas path; any other value runs the
            // physical calculation.
            if (setOperatingRangeInformationRequestMessage.OperatingRangeInfo.FluidCat == 3)
            {
                // The global variables are filled from the record before the custom liquid data;
                // the same order holds for gas below.
                FcwCalculations.FillGlobalVariableForLiquid(info);
                FcwCalculations.FillCustomLiquid(info);
            }
            else if (setOperatingRangeInformationRequestMessage.OperatingRangeInfo.FluidCat == 7)
            {
                FcwCalculations.FillGlobalVariableForGas(info);
                FcwCalculations.FillCustomGas(info);
            }
            else
            {
                // The returned record replaces `info`, and commErr is written through the ref
                // parameter.
                info = FcwCalculations.CalcUiPhysical(info, ref commErr);

                // A nonzero commErr skips the warning check and the error-code reset, and it is
                // passed straight back in the response.
                if (commErr == 0)
                {
                    // Only the combination of error code 890 with sub-code 5 is passed back as a
                    // warning text; any other code leaves the warning empty.
                    if (info.Gbl_ErrorCode == CommonConstants.FCW_ERR_CODE_890 &&
                        info.Gbl_ErrorSubCode == CommonConstants.FCW_ERR_SUB_CODE_5)
                    {
                        warning = info.Gbl_ErrorMessage;
                    }
                    // The reset comes after the error message has been read, because the check
                    // above depends on the values it clears.
                    FcwCalculations.InitializeErrorCodes();
                }
            }

            // For example, a physical calculation with commErr 0 that reported code 890 and
            // sub-code 5 returns its error message with code 0.
            return new SetOperatingRangeInfoResponseMessage(warning, commErr);
        }

        /// <summary>
        /// Get the temperature dataValue and reference dataValue of Temperature.
        /// </summary>
        /// <param name="minTemp">Minimum temperature</param>
        /// <param name="temp">Temperature data value</param>
        /// <param name="refTemp">Reference Temperature data value</param>
        private void StoreTemperatureDataValue(double minTemp, TemperatureDataValue temp,
        TemperatureDataValue refTemp)
        {
            // If temp is null, or its unit matches none of the cases, both range standard fields
            // keep the values loaded from GetOperatingRangeInfo.
            if (null != temp)
            {
                var temperatureUnit = temp.Unit;
                switch (temperatureUnit)
                {
                    case TemperatureUnits.DegreeCelsius:
                        // Celsius and Fahrenheit values go through the conversion helpers, so both
                        // ends of the range come out in kelvin.
                        info.UI_RangeT1Standard = TemperatureConversion.ConvertCelciusToKelvin(minTemp);
                        info.UI_RangeT2Standard = TemperatureConversion.ConvertCelciusToKelvin(temp.Value);
                        break;
                    case TemperatureUnits.DegreeFahrenheit:
                        info.UI_RangeT1Standard = TemperatureConversion.ConvertFahrenHeitToKelvin(minTemp);
                        info.UI_RangeT2Standard = TemperatureConversion.ConvertFahrenHeitToKelvin(temp.Value);
                        break;
                    case TemperatureUnits.Kelvin:
                        // Kelvin is already the standard unit, so the values are copied as they
                        // are.
                        info.UI_RangeT1Standard = minTemp;
                        info.UI_RangeT2Standard = temp.Value;
                        break;
                }
            }

            // The reference temperature is handled separately from the range and may use a
            // different unit.
            if (null != refTemp)
            {
                var temperatureUnit = refTemp.Unit;
                switch (temperatureUnit)
                {
                    case TemperatureUnits.DegreeCelsius:
                        info.UI_TempRefStandard = TemperatureConversion.ConvertCelciusToKelvin(refTemp.Value);
                        break;
                    case TemperatureUnits.DegreeFahrenheit:
                        info.UI_TempRefStandard = TemperatureConversion.ConvertFahrenHeitToKelvin(refTemp.Value);
                        break;
                    case TemperatureUnits.Kelvin:
                        info.UI_TempRefStandard = refTemp.Value;
                        break;
                }
            }
        }

        /// <summary>
        /// Get the dataValue of pressure.
        /// </summary>
        /// <param name="minPressure">Minimum pressure</param>
        /// <param name="pressure">Pressure data value</param>
        private void StorePressureDataValue(double minPressure, FluidStaticPressureDataValue pressure)
        {
            // The minimum pressure shares the unit of the pressure object; a null pressure or an
            // unlisted unit leaves both standard fields unchanged.
            if (null != pressure)
            {
                switch (pressure.Unit)
                {
                    // Kpa, Bar and Psi are treated as absolute and converted straight to pascal.
                    case FluidStaticPressureUnits.Kpa:
                        info.UI_RangeP1Standard = PressureConversion.ConvertKpaToPascal(minPressure);
                        info.UI_RangeP2Standard = PressureConversion.ConvertKpaToPascal(pressure.Value);
                        break;
                    case FluidStaticPressureUnits.Bar:
                        info.UI_RangeP1Standard = PressureConversion.ConvertBarToPascal(minPressure);
                        info.UI_RangeP2Standard = PressureConversion.ConvertBarToPascal(pressure.Value);
                        break;
                    case FluidStaticPressureUnits.Psi:
                        info.UI_RangeP1Standard = PressureConversion.ConvertpsiToPascal(minPressure);
                        info.UI_RangeP2Standard = PressureConversion.ConvertpsiToPascal(pressure.Value);
                        break;
                    // Gauge units are converted and then raised by the atmospheric pressure to
                    // give absolute values. For example, with UI_AtmPressStandard at 101325 and a
                    // converted gauge value of 200000, the stored value is 301325.
                    case FluidStaticPressureUnits.KpaG:
                        info.UI_RangeP1Standard = PressureConversion
                                                    .ConvertKpaToPascal(minPressure) + info.UI_AtmPressStandard;
                        info.UI_RangeP2Standard = PressureConversion
                                                    .ConvertKpaToPascal(pressure.Value) + info.UI_AtmPressStandard;
                        break;
                    // This depends on UI_AtmPressStandard having been set by
                    // StoreAtmosphericDataValue earlier in the same request.
                    case FluidStaticPressureUnits.BarG:
                        info.UI_RangeP1Standard = PressureConversion
                                                    .ConvertBarToPascal(minPressure) + info.UI_AtmPressStandard;
                        info.UI_RangeP2Standard = PressureConversion
                                                    .ConvertBarToPascal(pressure.Value) + info.UI_AtmPressStandard;
                        break;
                    case FluidStaticPressureUnits.PsiG:
                        info.UI_RangeP1Standard = PressureConversion
                                                    .ConvertpsiToPascal(minPressure) + info.UI_AtmPressStandard;
                        info.UI_RangeP2Standard = PressureConversion
                                                    .ConvertpsiToPascal(pressure.Value) + info.UI_AtmPressStandard;
                        break;
                }
            }
        }

        /// <summary>
        /// Get the dataValue of atmosheric pressure and pressure reference.
        /// </summary>
        /// <param name="atmPressure">Atmosheric Pressure data value</param>
        /// <param name="refPressure">Reference Pressure data value</param>
        private void StoreAtmosphericDataValue(AtmosphericPressureDataValue atmPressure,
        AtmosphericPressureDataValue refPressure)
        {
            // Atmospheric pressure accepts only Kpa, Bar and Psi; any other unit, or a null
            // object, keeps the standard value already in the record.
            if (null != atmPressure)
            {
                var pressureUnit = atmPressure.Unit;
                switch (pressureUnit)
                {
                    case AtmosphericPressureUnits.Kpa:
                        info.UI_AtmPressStandard = PressureConversion.ConvertKpaToPascal(atmPressure.Value);
                        break;
                    case AtmosphericPressureUnits.Bar:
                        info.UI_AtmPressStandard = PressureConversion.ConvertBarToPascal(atmPressure.Value);
                        break;
                    case AtmosphericPressureUnits.Psi:
                        info.UI_AtmPressStandard = PressureConversion.ConvertpsiToPascal(atmPressure.Value);
                        break;
                }
            }

            // The reference pressure uses the same three units and the same conversions, and it is
            // written to its own standard field.
            if (null != refPressure)
            {
                var pressureUnit = refPressure.Unit;
                switch (pressureUnit)
                {
                    case AtmosphericPressureUnits.Kpa:
                        info.UI_PressRefStandard = PressureConversion.ConvertKpaToPascal(refPressure.Value);
                        break;
                    case AtmosphericPressureUnits.Bar:
                        info.UI_PressRefStandard = PressureConversion.ConvertBarToPascal(refPressure.Value);
                        break;
                    case AtmosphericPressureUnits.Psi:
                        info.UI_PressRefStandard = PressureConversion.ConvertpsiToPascal(refPressure.Value);
                        break;
                }
            }
        }
    }
}
