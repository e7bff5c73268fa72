/*
 * Answers a request for the operating range setup by reading the stored OperatingRangeInformation
 * and converting it into a FluidOperatingRangeInfo for the response. Numeric pressure and
 * temperature values equal to the InitialValue constant are reported as 0.0. Each unit code is
 * cast to its enum only when that enum defines it, and the DipprInfo fields are copied as they
 * are. Other request types are passed down the handler chain.
 */
using System;
using Welbetor.IA.Dyf.Fcw.Calculations.Interfaces;
using Welbetor.IA.Dyf.Fcw.Datatypes.Data;
using Welbetor.IA.Dyf.Fcw.Datatypes.FluidOperatingRangeSetup;
using Welbetor.IA.Dyf.Fcw.Datatypes.Messages;
using Welbetor.IA.Dyf.Fcw.Datatypes.Units;
using Welbetor.IA.Dyf.Fcw.Interfaces;

namespace Welbetor.IA.Dyf.Fcw.MessageHandlers.OperatingRangeSetupHandler
{
    /// <summary>
    /// Get OperatingRange Info Handler and inherits from RequestHandler.
    /// </summary>
    public class GetOperatingRangeInfoHandler : FcwMessageHandler.RequestHandler
    {
        // Initial value.
        private const int InitialValue = -999999;

        /// <summary>
        /// Initializes a new instance of the GetOperatingRangeInfoHandler class.
        /// </summary>
        /// <param name="fcwCalculations">FCW Calculations</param>
        /// <param name="iFcwExternalMessageHandler">FCW External Message Handler</param>
        public GetOperatingRangeInfoHandler(IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
            : base(fcwCalculations, iFcwExternalMessageHandler)
        {
        }

        /// <summary>
        /// Overridden Process method.
        /// </summary>
        /// <param name="requestMessage">Request Message</param>
        /// <returns>Response Message</returns>
        public override FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage)
        {
            GetOperatingRangeSetupInfoRequestMessage message = requestMessage as GetOperatingRangeSetupInfoRequestMessage;

            if (message == null)
            {
                if (Successor != null)
                {
                    return Successor.ProcessDtmMessage(requestMessage);
                }
                // Null tells the caller that no handler in the chain accepted this request.
                return null;
            }

            // Both operatingResult and its DipprInfo must be non-null, because both are
            // dereferenced below without a check.
            Calculations.Datatypes.OperatingRangeInformation operatingResult = FcwCalculations.GetOperatingRangeInfo();

            // Setting the measured values
            FluidOperatingRangeInfo operatingRangeInfo = new FluidOperatingRangeInfo();
            // Fluid category, name and method code are copied with no InitialValue test or
            // conversion.
            operatingRangeInfo.FluidCat = operatingResult.UI_FluidCat;
            operatingRangeInfo.FluidName = operatingResult.UI_FluidName;
            operatingRangeInfo.FluidNameMethodCode = operatingResult.UI_FluidNameMethodCode;
            // A stored value exactly equal to InitialValue (-999999) becomes 0.0, and any other
            // value passes through. For example, a UI_RangeP1 of -999999 yields a MinimumPressure
            // of 0.0, and one of 12.5 yields 12.5. The same test is applied to every numeric value
            // from here to the reference temperature.
            operatingRangeInfo.MinimumPressure = (operatingResult.UI_RangeP1 == InitialValue) ? 0.0d : operatingResult.UI_RangeP1;
            // Each data value object is created new before its Value and Unit are set, so the
            // response gets its own objects.
            operatingRangeInfo.Pressure = new FluidStaticPressureDataValue();
            operatingRangeInfo.Pressure.Value = (operatingResult.UI_RangeP2 == InitialValue) ? 0.0d : operatingResult.UI_RangeP2;
            // A unit code that the enum does not define is skipped instead of cast, which leaves
            // Unit as the new FluidStaticPressureDataValue set it. A cast alone would not fail,
            // but it would give an enum value with no name.
            if (Enum.IsDefined(typeof(FluidStaticPressureUnits), operatingResult.UI_RangePUnit))
            {
                operatingRangeInfo.Pressure.Unit = (FluidStaticPressureUnits)operatingResult.UI_RangePUnit;
            }

            operatingRangeInfo.AtmosphericPressure = new AtmosphericPressureDataValue();
            operatingRangeInfo.AtmosphericPressure.Value = (operatingResult.UI_AtmPress == InitialValue) ? 0.0d : operatingResult.UI_AtmPress;
            if (Enum.IsDefined(typeof(AtmosphericPressureUnits), operatingResult.UI_AtmPressUnit))
            {
                operatingRangeInfo.AtmosphericPressure.Unit = (AtmosphericPressureUnits)operatingResult.UI_AtmPressUnit;
            }

            operatingRangeInfo.MinimumTemperature = (operatingResult.UI_RangeT1 == InitialValue) ? 0.0d : operatingResult.UI_RangeT1;
            operatingRangeInfo.Temperature = new TemperatureDataValue();
            operatingRangeInfo.Temperature.Value = (operatingResult.UI_RangeT2 == InitialValue) ? 0.0d : operatingResult.UI_RangeT2;
            // This is the only unit check that casts its code to int before Enum.IsDefined; the
            // others pass the stored code as it is.
            if (Enum.IsDefined(typeof(TemperatureUnits), (int)operatingResult.UI_RangeTUnit))
            {
                operatingRangeInfo.Temperature.Unit = (TemperatureUnits)operatingResult.UI_RangeTUnit;
            }

            // The reference pressure uses the atmospheric pressure value and unit types, not the
            // static pressure types used for Pressure.
            operatingRangeInfo.ReferencePressure = new AtmosphericPressureDataValue();
            operatingRangeInfo.ReferencePressure.Value = (operatingResult.UI_PressRef == InitialValue) ? 0.0d : operatingResult.UI_PressRef;
            if (Enum.IsDefined(typeof(AtmosphericPressureUnits), operatingResult.UI_PressRefUnit))
            {
                operatingRangeInfo.ReferencePressure.Unit = (AtmosphericPressureUnits)operatingResult.UI_PressRefUnit;
            }

            operatingRangeInfo.ReferenceTemperature = new TemperatureDataValue();
            operatingRangeInfo.ReferenceTemperature.Value = (operatingResult.UI_TempRef == InitialValue) ? 0.0d : operatingResult.UI_TempRef;
            if (Enum.IsDefined(typeof(TemperatureUnits), operatingResult.UI_TempRefUnit))
            {
                operatingRangeInfo.ReferenceTemperature.Unit = (TemperatureUnits)operatingResult.UI_TempRefUnit;
            }

            // Setting Dippr info values.
            operatingRangeInfo.DipprInfo = new Datatypes.DipprInfo();

            // The DipprInfo fields skip the InitialValue test, so a stored -999999 in any of them
            // reaches the response unchanged.
            operatingRangeInfo.DipprInfo.DipprID = operatingResult.DipprInfo.DipprID;
            operatingRangeInfo.DipprInfo.DipprName = operatingResult.DipprInfo.DipprName;
            operatingRangeInfo.DipprInfo.DipprPmax = operatingResult.DipprInfo.DipprPmax;
            operatingRangeInfo.DipprInfo.DipprPmin = operatingResult.DipprInfo.DipprPmin;
            operatingRangeInfo.DipprInfo.DipprTmax = operatingResult.DipprInfo.DipprTmax;
            operatingRangeInfo.DipprInfo.DipprTmin = operatingResult.DipprInfo.DipprTmin;

            return new GetOperatingRangeSetupInfoResponseMessage(operatingRangeInfo);
        }
    }
}
