using Welbetor.IA.Fcw.Calculations.Datatypes;
using Welbetor.IA.Fcw.Calculations.Interfaces;

using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.MessageHandlers;

using Welbetor.IA.Fcw.MessageHandlers.FcwMessageHandler;

namespace Welbetor.IA.Fcw.MessageHandlers.NaturalGasSetupHandler
{
    /// <summary>
    /// This handler class is used to process SetNaturalGasSetupInfoRequestMessage message.
    /// </summary>
    public class SetNaturalGasSetupInfoHandler : RequestHandler
    {
        /// <summary>
        /// This constructor create SetNaturalGasSetupInfoHandler instance.
        /// </summary>
        /// <param name="fcwCalculations">FCW calculation engine object.</param>
        /// <param name="iFcwExternalMessageHandler"> External message handler.</param>
        public SetNaturalGasSetupInfoHandler(IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
            : base(fcwCalculations, iFcwExternalMessageHandler)
        {}

        /// <summary>
        /// Entry point for message handler.
        /// </summary>
        /// <param name="requestMessage">Request message from DTM Layer.</param>
        /// <returns>Output message to DTM Layer.</returns>
        public override FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage)
        {
            // The "as" cast yields null for other request types and for a null request, so both
            // are forwarded along the chain.
            SetNaturalGasSetupInfoRequestMessage message = requestMessage as SetNaturalGasSetupInfoRequestMessage;

            // Check request message type
            if (message == null)
            {
                // Pass to successor if exist
                if (Successor != null)
                {
                    return Successor.ProcessDtmMessage(requestMessage);
                }
                return null;
            }

            // Get calculation object
            NaturalGasSetupInformation gasSetupInformation = FcwCalculations.GetNaturalGasSetupInfo();
            // A null engine setup skips the update, but an empty response is still returned.
            if (gasSetupInformation != null)
            {
                // This assumes NaturalGasSetupInfo is set on the request; a null value throws
                // here.
                gasSetupInformation.Gbl_PhysicalPropertyName = message.NaturalGasSetupInfo.Gbl_PhysicalPropertyName;
                gasSetupInformation.UI_CO2Mole = message.NaturalGasSetupInfo.CarbonDioxideMole;
                gasSetupInformation.UI_COMole = message.NaturalGasSetupInfo.CarbonMonoxideMole;
                gasSetupInformation.UI_H2Mole = message.NaturalGasSetupInfo.HydrogenMole;
                gasSetupInformation.UI_N2Mole = message.NaturalGasSetupInfo.NitrogenMole;
                gasSetupInformation.UI_RgRelDens = message.NaturalGasSetupInfo.RealGasDensity;
                gasSetupInformation.UI_VgHv = message.NaturalGasSetupInfo.UI_VgHv;
                gasSetupInformation.UI_VgHvStandard = message.NaturalGasSetupInfo.UI_VgHvStandard;
                gasSetupInformation.UI_VgHvUnit = message.NaturalGasSetupInfo.UI_VgHvUnit;

                // The engine object is already changed by the lines above; this call gives it back
                // to the engine.
                FcwCalculations.SetNaturalGasSetupInfo(gasSetupInformation);
            }

            // Return response message
            return new SetNaturalGasSetupInfoResponseMessage();
        }
    }
}
