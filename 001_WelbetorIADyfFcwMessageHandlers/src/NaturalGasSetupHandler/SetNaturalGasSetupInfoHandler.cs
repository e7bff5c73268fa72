/*
 * Stores a natural gas setup sent in a request. It reads the current setup from the calculations
 * object, overwrites nine fields with the request's values and writes the whole object back.
 * Requests of any other type go to the successor handler, and the reply carries no data.
 */
using Welbetor.IA.Dyf.Fcw.Calculations.Datatypes;
using Welbetor.IA.Dyf.Fcw.Calculations.Interfaces;
using Welbetor.IA.Dyf.Fcw.Datatypes.Messages;
using Welbetor.IA.Dyf.Fcw.Interfaces;

namespace Welbetor.IA.Dyf.Fcw.MessageHandlers.NaturalGasSetupHandler
{
    /// <summary>
    /// Set Natural Gas Setup Info Handler and inherits from RequestHandler.
    /// </summary>
    public class SetNaturalGasSetupInfoHandler : FcwMessageHandler.RequestHandler
    {
        /// <summary>
        /// Initializes a new instance of the SetNaturalGasSetupInfoHandler class.
        /// </summary>
        /// <param name="fcwCalculations">FCW Calculations</param>
        /// <param name="iFcwExternalMessageHandler">FCW External Message Handler</param>
        public SetNaturalGasSetupInfoHandler(IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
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
            SetNaturalGasSetupInfoRequestMessage message = requestMessage as SetNaturalGasSetupInfoRequestMessage;

            if (message == null)
            {
                if (Successor != null)
                {
                    return Successor.ProcessDtmMessage(requestMessage);
                }
                // Null here means that no handler in the chain accepted the request.
                return null;
            }

            // Because this starts from the stored setup, any fields of NaturalGasSetupInformation
            // that are not copied below are written back with the values they already held.
            NaturalGasSetupInformation natualGasSetupInfo = FcwCalculations.GetNaturalGasSetupInfo();

            // message.NaturalGasSetupInfo must not be null, or this first copy throws
            // NullReferenceException. The mapping is the inverse of the one in
            // GetNaturalGasSetupInfoHandler: for example, CarbonDioxideMole goes to UI_CO2Mole and
            // RealGasDensity goes to UI_RgRelDens.
            natualGasSetupInfo.Gbl_PhysicalPropertyName = message.NaturalGasSetupInfo.Gbl_PhysicalPropertyName;
            natualGasSetupInfo.UI_CO2Mole = message.NaturalGasSetupInfo.CarbonDioxideMole;
            natualGasSetupInfo.UI_COMole = message.NaturalGasSetupInfo.CarbonMonoxideMole;
            natualGasSetupInfo.UI_H2Mole = message.NaturalGasSetupInfo.HydrogenMole;
            natualGasSetupInfo.UI_N2Mole = message.NaturalGasSetupInfo.NitrogenMole;
            natualGasSetupInfo.UI_RgRelDens = message.NaturalGasSetupInfo.RealGasDensity;
            natualGasSetupInfo.UI_VgHv = message.NaturalGasSetupInfo.UI_VgHv;
            natualGasSetupInfo.UI_VgHvStandard = message.NaturalGasSetupInfo.UI_VgHvStandard;
            natualGasSetupInfo.UI_VgHvUnit = message.NaturalGasSetupInfo.UI_VgHvUnit;

            // The calculations object receives all nine copied fields together in this one call,
            // after every copy above has run.
            FcwCalculations.SetNaturalGasSetupInfo(natualGasSetupInfo);

            return new SetNaturalGasSetupInfoResponseMessage();
        }
    }
}
