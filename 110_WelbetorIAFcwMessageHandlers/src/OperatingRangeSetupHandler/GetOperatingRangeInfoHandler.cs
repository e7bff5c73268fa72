/*
 * Answers a request for the current operating range setup by reading the calculation layer's
 * operating range record and copying it into a new response object. It sits in a chain of request
 * handlers: a request of any other type goes to the successor, or gets null at the end of the
 * chain. Numeric range values still holding the -999999 marker are reported as 0. Each stored unit
 * code is cast to its unit enum only when the enum defines it, so an unknown code leaves that unit
 * at its default.
 */
namespace Welbetor.IA.Fcw.MessageHandlers.OperatingRangeSetupHandler
{
    using System;
    using Welbetor.IA.Fcw.Calculations.Interfaces;
    using Welbetor.IA.Fcw.Datatypes.FluidOperatingRangeSetup;
    using Welbetor.IA.Fcw.Datatypes.Messages;
    using Welbetor.IA.Fcw.Interfaces;

    /// <summary>
    /// Class for <c>GetOperatingRangeInfoHandler</c>
    /// </summary>
    public class GetOperatingRangeInfoHandler : FcwMessageHandler.RequestHandler
    {
        /// <summary>
        /// Constant for Initial Value
        /// </summary>
        private const int InitialValue = -999999;
        /// <summary>
        /// Method to initialize an instance of GetOperatingRangeInfoHandler
        /// </summary>
        /// <param name="fcwCalculations">See <paramref name="fcwCalculations"/></param>
        /// <param name="iFcwExternalMessageHandler">See <paramref name="iFcwExternalMessageHandler"/></param>
        public GetOperatingRangeInfoHandler(IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
            : base(fcwCalculations, iFcwExternalMessageHandler)
        {
        }

        /// <summary>
        /// This method handles the GetOperatingRangeInfoRequestMessage and returns GetOperatingRangeInfoResponseMessage
        /// which has the Values of OperatingRangeInformation.
        /// </summary>
        /// <param name="requestMessage">GetOperatingRangeInfoRequestMessage</param>
        /// <returns>An instance of GetOperatingRangeInfoResponseMessage</returns>
        public override FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage)
        {
            // The as-cast yields null for every other request type, which is how this handler
            // tells whether the message is its own.
            GetOperatingRangeSetupInfoRequestMessage getOperatingRangeInfoRequest = requestMessage as GetOperatingRangeSetupInfoRequestMessage;

            if (getOperatingRangeInfoRequest == null)
            {
                // Not this handler's request: it goes down the chain, and with no successor the
                // chain ends and the caller gets null.
                return (Successor != null) ? Successor.ProcessDtmMessage(requestMessage) : null;
            }

            // The record is read on each request rather than cached, so the response shows its
            // state at call time.
            Welbetor.IA.Fcw.Calculations.Datatypes.OperatingRangeInformation operatingRangeInfo = FcwCalculations.GetOperatingRangeInfo();
            FluidOperatingRangeInfo fluidInformation = new FluidOperatingRangeInfo();
            // When the calculation layer returns no record, the response still goes out, carrying
            // a FluidOperatingRangeInfo with only its default values.
            if (operatingRangeInfo != null)
            {
                fluidInformation.FluidCat = operatingRangeInfo.UI_FluidCat;
                fluidInformation.FluidName = operatingRangeInfo.UI_FluidName;
                fluidInformation.FluidNameMethodCode = operatingRangeInfo.UI_FluidNameMethodCode;
                // Example: a stored UI_RangeP1 of -999999 becomes 0, while 3.5 is copied
                // unchanged. The same rule applies to every numeric range and reference value
                // below.
                fluidInformation.MinimumPressure = operatingRangeInfo.UI_RangeP1 == InitialValue ? 0 : operatingRangeInfo.UI_RangeP1;
                fluidInformation.Pressure = new Datatypes.Data.FluidStaticPressureDataValue();
                fluidInformation.Pressure.Value = operatingRangeInfo.UI_RangeP2 == InitialValue ? 0 : operatingRangeInfo.UI_RangeP2;
                // Units are stored as plain integer codes. Checking Enum.IsDefined first avoids
                // producing an enum value with no named member, and an unknown code leaves
                // Pressure.Unit at its default.
                if (Enum.IsDefined(typeof(Datatypes.Units.FluidStaticPressureUnits), operatingRangeInfo.UI_RangePUnit))
                {
                    fluidInformation.Pressure.Unit = (Datatypes.Units.FluidStaticPressureUnits)operatingRangeInfo.UI_RangePUnit;
                }

                fluidInformation.AtmosphericPressure = new Datatypes.Data.AtmosphericPressureDataValue();
                fluidInformation.AtmosphericPressure.Value = operatingRangeInfo.UI_AtmPress == InitialValue ? 0 : operatingRangeInfo.UI_AtmPress;
                if (Enum.IsDefined(typeof(Datatypes.Units.AtmosphericPressureUnits), operatingRangeInfo.UI_AtmPressUnit))
                {
                    fluidInformation.AtmosphericPressure.Unit = (Datatypes.Units.AtmosphericPressureUnits)operatingRangeInfo.UI_AtmPressUnit;
                }

                fluidInformation.MinimumTemperature = operatingRangeInfo.UI_RangeT1 == InitialValue ? 0 : operatingRangeInfo.UI_RangeT1;
                fluidInformation.Temperature = new Datatypes.Data.TemperatureDataValue();
                fluidInformation.Temperature.Value = operatingRangeInfo.UI_RangeT2 == InitialValue ? 0 : operatingRangeInfo.UI_RangeT2;
                // UI_RangeTUnit is widened to int before the check because Enum.IsDefined requires
                // the value to have the enum's underlying type; the other unit codes are passed as
                // they are.
                if (Enum.IsDefined(typeof(Datatypes.Units.TemperatureUnits), (int)operatingRangeInfo.UI_RangeTUnit))
                {
                    fluidInformation.Temperature.Unit = (Datatypes.Units.TemperatureUnits)operatingRangeInfo.UI_RangeTUnit;
                }

                fluidInformation.ReferencePressure = new Datatypes.Data.AtmosphericPressureDataValue();
                fluidInformation.ReferencePressure.Value = operatingRangeInfo.UI_PressRef == InitialValue ? 0 : operatingRangeInfo.UI_PressRef;
                if (Enum.IsDefined(typeof(Datatypes.Units.AtmosphericPressureUnits), operatingRangeInfo.UI_PressRefUnit))
                {
                    fluidInformation.ReferencePressure.Unit = (Datatypes.Units.AtmosphericPressureUnits)operatingRangeInfo.UI_PressRefUnit;
                }

                fluidInformation.ReferenceTemperature = new Datatypes.Data.TemperatureDataValue();
                fluidInformation.ReferenceTemperature.Value = operatingRangeInfo.UI_TempRef == InitialValue ? 0 : operatingRangeInfo.UI_TempRef;
                if (Enum.IsDefined(typeof(Datatypes.Units.TemperatureUnits), operatingRangeInfo.UI_TempRefUnit))
                {
                    fluidInformation.ReferenceTemperature.Unit = (Datatypes.Units.TemperatureUnits)operatingRangeInfo.UI_TempRefUnit;
                }

                // The DIPPR block is copied field by field into a new DipprInfo, so the response
                // does not share that object with the calculation record.
                fluidInformation.DipprInfo = new Datatypes.DipprInfo();
                fluidInformation.DipprInfo.DipprID = operatingRangeInfo.DipprInfo.DipprID;
                fluidInformation.DipprInfo.DipprName = operatingRangeInfo.DipprInfo.DipprName;
                fluidInformation.DipprInfo.DipprPmax = operatingRangeInfo.DipprInfo.DipprPmax;
                fluidInformation.DipprInfo.DipprPmin = operatingRangeInfo.DipprInfo.DipprPmin;
                fluidInformation.DipprInfo.DipprTmax = operatingRangeInfo.DipprInfo.DipprTmax;
                fluidInformation.DipprInfo.DipprTmin = operatingRangeInfo.DipprInfo.DipprTmin;
            }

            return new GetOperatingRangeSetupInfoResponseMessage(fluidInformation);
        }
    }
}
