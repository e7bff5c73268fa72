/*
 * Stores a user-submitted operating range into the calculation layer's operating range record and
 * then starts the matching calculation. The handler fetches the record into the info field and
 * overwrites its UI values and unit codes from the request. The three private Store helpers then
 * write converted values into the record's Standard fields. They work only on info, so they must
 * run after it is fetched. Custom gas and liquid data tables are filled directly, while every
 * other fluid category goes through CalcUiPhysical, whose result code and one specific error
 * message are returned in the response.
 */
namespace Welbetor.IA.Fcw.MessageHandlers.OperatingRangeSetupHandler
{
    using System;
    using Welbetor.IA.Fcw.Calculations.Commons.Conversion;
    using Welbetor.IA.Fcw.Calculations.Interfaces;
    using Welbetor.IA.Fcw.Datatypes.Data;
    using Welbetor.IA.Fcw.Datatypes.Messages;
    using Welbetor.IA.Fcw.Datatypes.Units;
    using Welbetor.IA.Fcw.Interfaces;

    /// <summary>
    /// Class for <c>SetOperatingRangeInfoHandler</c>
    /// </summary>
    public class SetOperatingRangeInfoHandler : FcwMessageHandler.RequestHandler
    {
        /// <summary>
        /// Private OperatingRangeInformation member variable
        /// </summary>
        private Welbetor.IA.Fcw.Calculations.Datatypes.OperatingRangeInformation info;

        /// <summary>
        /// Method to initialize an instance of SetOperatingRangeInfoHandler
        /// </summary>
        /// <param name="fcwCalculations">See <paramref name="fcwCalculations"/></param>
        /// <param name="iFcwExternalMessageHandler">See <paramref name="iFcwExternalMessageHandler"/></param>
        public SetOperatingRangeInfoHandler(IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
            : base(fcwCalculations, iFcwExternalMessageHandler)
        {
        }

        /// <summary>
        /// This method handles the SetOperatingRangeInfoRequestMessage and returns SetOperatingRangeInfoResponseMessage
        /// which has Error String and ExceptionValue.
        /// </summary>
        /// <param name="requestMessage">SetOperatingRangeInfoRequestMessage</param>
        /// <returns>An instance of SetOperatingRangeInfoResponseMessage</returns>
        public override FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage)
        {
            // As in the other handlers of the chain, a failed cast means the request belongs to a
            // later handler, which receives it below. At the chain's end the caller gets null.
            SetOperatingRangeInfoRequestMessage setOperatingRangeInfoRequest = requestMessage as SetOperatingRangeInfoRequestMessage;

            if (setOperatingRangeInfoRequest == null)
            {
                return (Successor != null) ? Successor.ProcessDtmMessage(requestMessage) : null;
            }

            // A request without operating range data ends here with a response holding this text
            // and result 0; no record is fetched or changed.
            if (setOperatingRangeInfoRequest.OperatingRangeInfo == null)
            {
                return new SetOperatingRangeInfoResponseMessage("setOperatingRangeInfoRequest.OperatingRangeInfo", 0);
            }

            // The fetched record is kept in the info field so the Store helpers below can write
            // into it. It is also the object later passed to the Fill and CalcUiPhysical calls.
            info = FcwCalculations.GetOperatingRangeInfo();
            // The raw values and unit codes are copied as entered; their Standard counterparts are
            // filled by the helpers below.
            info.UI_RangeP1 = setOperatingRangeInfoRequest.OperatingRangeInfo.MinimumPressure;
            info.UI_RangeP2 = setOperatingRangeInfoRequest.OperatingRangeInfo.Pressure.Value;
            info.UI_AtmPress = setOperatingRangeInfoRequest.OperatingRangeInfo.AtmosphericPressure.Value;
            info.UI_AtmPressUnit = (int)setOperatingRangeInfoRequest.OperatingRangeInfo.AtmosphericPressure.Unit;
            info.UI_RangeT1 = setOperatingRangeInfoRequest.OperatingRangeInfo.MinimumTemperature;
            info.UI_RangeT2 = setOperatingRangeInfoRequest.OperatingRangeInfo.Temperature.Value;
            info.UI_RangePUnit = (int)setOperatingRangeInfoRequest.OperatingRangeInfo.Pressure.Unit;
            info.UI_RangeTUnit = (short)setOperatingRangeInfoRequest.OperatingRangeInfo.Temperature.Unit;
            info.UI_PressRef = setOperatingRangeInfoRequest.OperatingRangeInfo.ReferencePressure.Value;
            info.UI_TempRef = setOperatingRangeInfoRequest.OperatingRangeInfo.ReferenceTemperature.Value;
            info.UI_PressRefUnit = (int)setOperatingRangeInfoRequest.OperatingRangeInfo.ReferencePressure.Unit;
            info.UI_TempRefUnit = (int)setOperatingRangeInfoRequest.OperatingRangeInfo.ReferenceTemperature.Unit;

            // Converting to Standard Units
            this.StoreTemperatureDataValue(setOperatingRangeInfoRequest.OperatingRangeInfo.MinimumTemperature, setOperatingRangeInfoRequest.OperatingRangeInfo.Temperature, setOperatingRangeInfoRequest.OperatingRangeInfo.ReferenceTemperature);
            // Atmospheric pressure must be converted before the static pressure, because
            // StorePressureDataValue adds UI_AtmPressStandard to gauge readings. Swapping these
            // two calls would add whatever atmospheric value the record held before.
            this.StoreAtmosphericDataValue(setOperatingRangeInfoRequest.OperatingRangeInfo.AtmosphericPressure, setOperatingRangeInfoRequest.OperatingRangeInfo.ReferencePressure);
            this.StorePressureDataValue(setOperatingRangeInfoRequest.OperatingRangeInfo.MinimumPressure, setOperatingRangeInfoRequest.OperatingRangeInfo.Pressure);
            // This stays 0 in the custom-table branches, so those requests always get result 0 and
            // an empty message.
            int operatingRangeInfoUIresult = 0;
            string extraMesssage = string.Empty;

            // checking what is the fluid category, based on which the corresponding calculation to be done
            if (setOperatingRangeInfoRequest.OperatingRangeInfo.FluidCat == (int)Datatypes.FluidTypeSetup.CategoryType.LiquidCustomDataTable)
            {
                // For a custom liquid data table, the global liquid variables are filled before
                // the custom liquid table, both from the updated record. The gas branch below
                // follows the same order.
                FcwCalculations.FillGlobalVariableForLiquid(info);
                FcwCalculations.FillCustomLiquid(info);
            }
            else if (setOperatingRangeInfoRequest.OperatingRangeInfo.FluidCat == (int)Datatypes.FluidTypeSetup.CategoryType.GasCustomDataTable)
            {
                FcwCalculations.FillGlobalVariableForGas(info);
                FcwCalculations.FillCustomGas(info);
            }
            else
            {
                // Any other category runs the physical calculation. It returns a record that
                // replaces info and reports its status through the ref result code.
                info = FcwCalculations.CalcUiPhysical(info, ref operatingRangeInfoUIresult);

                if (operatingRangeInfoUIresult == 0)
                {
                    // Only this one error code and subcode pair copies the record's error message
                    // into the response; any other error leaves the message empty.
                    if (info.Gbl_ErrorCode == 890 && info.Gbl_ErrorSubCode == 5)
                    {
                        extraMesssage = info.Gbl_ErrorMessage;
                    }

                  // InitializeErrorCodes is called only when the result code is 0; with a non-zero
                  // result the record's error fields are left as CalcUiPhysical set them.
                  FcwCalculations.InitializeErrorCodes();
                }
            }

            return new SetOperatingRangeInfoResponseMessage(extraMesssage, operatingRangeInfoUIresult);
        }

        /// <summary>
        /// Stores the Temperature value.
        /// </summary>
        /// <param name="minTemp">Minimum temperature value</param>
        /// <param name="temp">Temperature value</param>
        /// <param name="refTemp">Reference temperature value</param>
        private void StoreTemperatureDataValue(double minTemp, TemperatureDataValue temp, TemperatureDataValue refTemp)
        {
            // A null temperature skips the range conversion, leaving UI_RangeT1Standard and
            // UI_RangeT2Standard as the record held them. The minimum temperature has no unit of
            // its own and is converted with temp.Unit.
            if (temp != null)
            {
                TemperatureUnits temperatureUnit = temp.Unit;
                switch (temperatureUnit)
                {
                    case TemperatureUnits.Celsius:
                        info.UI_RangeT1Standard = TemperatureConversion.ConvertCelciusToKelvin(minTemp);
                        info.UI_RangeT2Standard = TemperatureConversion.ConvertCelciusToKelvin(temp.Value);
                        break;
                    case TemperatureUnits.Fahrenheit:
                        info.UI_RangeT1Standard = TemperatureConversion.ConvertFahrenHeitToKelvin(minTemp);
                        info.UI_RangeT2Standard = TemperatureConversion.ConvertFahrenHeitToKelvin(temp.Value);
                        break;
                    // Kelvin is the standard unit here, so the values are copied unchanged. A unit
                    // code that matches no case leaves the Standard fields untouched.
                    case TemperatureUnits.Kelvin:
                        info.UI_RangeT1Standard = minTemp;
                        info.UI_RangeT2Standard = temp.Value;
                        break;
                }
            }

            // The reference temperature is converted on its own with its own unit, so its unit may
            // differ from that of the range values.
            if (refTemp != null)
            {
                TemperatureUnits temperatureUnit = refTemp.Unit;
                switch (temperatureUnit)
                {
                    case TemperatureUnits.Celsius:
                        info.UI_TempRefStandard = TemperatureConversion.ConvertCelciusToKelvin(refTemp.Value);
                        break;
                    case TemperatureUnits.Fahrenheit:
                        info.UI_TempRefStandard = TemperatureConversion.ConvertFahrenHeitToKelvin(refTemp.Value);
                        break;
                    case TemperatureUnits.Kelvin:
                        info.UI_TempRefStandard = refTemp.Value;
                        break;
                }
            }
        }

        /// <summary>
        /// Stores the FluidStaticPressure value.
        /// </summary>
        /// <param name="minPressure">Minimum pressure value</param>
        /// <param name="pressure">Pressure value</param>
        private void StorePressureDataValue(double minPressure, FluidStaticPressureDataValue pressure)
        {
            // Without a pressure value nothing is converted, not even the minimum pressure,
            // because its unit comes from pressure.Unit.
            if (pressure == null)
            {
                return;
            }

            FluidStaticPressureUnits pressureUnit = pressure.Unit;

            switch (pressureUnit)
            {
                // Absolute units convert straight to pascals; the gauge cases below add
                // UI_AtmPressStandard to turn a gauge reading into an absolute one.
                case FluidStaticPressureUnits.KPaAbsolute:
                    info.UI_RangeP1Standard = PressureConversion.ConvertKpaToPascal(minPressure);
                    info.UI_RangeP2Standard = PressureConversion.ConvertKpaToPascal(pressure.Value);
                    break;
                case FluidStaticPressureUnits.BarAbsolute:
                    info.UI_RangeP1Standard = PressureConversion.ConvertBarToPascal(minPressure);
                    info.UI_RangeP2Standard = PressureConversion.ConvertBarToPascal(pressure.Value);
                    break;
                case FluidStaticPressureUnits.PsiAbsolute:
                    info.UI_RangeP1Standard = PressureConversion.ConvertpsiToPascal(minPressure);
                    info.UI_RangeP2Standard = PressureConversion.ConvertpsiToPascal(pressure.Value);
                    break;
                // Example: if UI_AtmPressStandard is 101325 and ConvertKpaToPascal returns 200000
                // for the entered value, UI_RangeP2Standard becomes 301325. An atmospheric unit
                // not matched in StoreAtmosphericDataValue leaves the added value as the record
                // already had it.
                case FluidStaticPressureUnits.KPaGauge:
                    info.UI_RangeP1Standard = PressureConversion.ConvertKpaToPascal(minPressure) + info.UI_AtmPressStandard;
                    info.UI_RangeP2Standard = PressureConversion.ConvertKpaToPascal(pressure.Value) + info.UI_AtmPressStandard;
                    break;
                case FluidStaticPressureUnits.BarGauge:
                    info.UI_RangeP1Standard = PressureConversion.ConvertBarToPascal(minPressure) + info.UI_AtmPressStandard;
                    info.UI_RangeP2Standard = PressureConversion.ConvertBarToPascal(pressure.Value) + info.UI_AtmPressStandard;
                    break;
                case FluidStaticPressureUnits.PsiGauge:
                    info.UI_RangeP1Standard = PressureConversion.ConvertpsiToPascal(minPressure) + info.UI_AtmPressStandard;
                    info.UI_RangeP2Standard = PressureConversion.ConvertpsiToPascal(pressure.Value) + info.UI_AtmPressStandard;
                    break;
            }
        }

        /// <summary>
        /// Stores the Atmosphere and Reference Atmosphere Pressure
        /// </summary>
        /// <param name="atmPressure">Atmosphere pressure value</param>
        /// <param name="refPressure">Reference Atmosphere pressure value</param>
        private void StoreAtmosphericDataValue(AtmosphericPressureDataValue atmPressure, AtmosphericPressureDataValue refPressure)
        {
            // Atmospheric and reference pressures take only absolute units, and each is converted
            // only when present. A null value or an unmatched unit leaves its Standard field
            // unchanged.
            if (atmPressure != null)
            {
                AtmosphericPressureUnits atmosPressureUnit = atmPressure.Unit;
                switch (atmosPressureUnit)
                {
                    case AtmosphericPressureUnits.KPaAbsolute:
                        info.UI_AtmPressStandard = PressureConversion.ConvertKpaToPascal(atmPressure.Value);
                        break;

                    case AtmosphericPressureUnits.BarAbsolute:
                        info.UI_AtmPressStandard = PressureConversion.ConvertBarToPascal(atmPressure.Value);
                        break;
                    case AtmosphericPressureUnits.PsiAbsolute:
                        info.UI_AtmPressStandard = PressureConversion.ConvertpsiToPascal(atmPressure.Value);
                        break;
                }
            }

            // The reference pressure uses its own unit and never depends on the atmospheric value
            // converted above.
            if (refPressure != null)
            {
                AtmosphericPressureUnits refPressureUnit = refPressure.Unit;

                switch (refPressureUnit)
                {
                    case AtmosphericPressureUnits.KPaAbsolute:
                        info.UI_PressRefStandard = PressureConversion.ConvertKpaToPascal(refPressure.Value);
                        break;

                    case AtmosphericPressureUnits.BarAbsolute:
                        info.UI_PressRefStandard = PressureConversion.ConvertBarToPascal(refPressure.Value);
                        break;
                    case AtmosphericPressureUnits.PsiAbsolute:
                        info.UI_PressRefStandard = PressureConversion.ConvertpsiToPascal(refPressure.Value);
                        break;
                }
            }
        }
    }
}
