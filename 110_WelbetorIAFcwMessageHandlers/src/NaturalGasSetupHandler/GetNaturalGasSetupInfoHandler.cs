using Welbetor.IA.Fcw.Calculations.Datatypes;
using Welbetor.IA.Fcw.Calculations.Interfaces;

using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Datatypes.NaturalGasSetup;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.MessageHandlers;

using Welbetor.IA.Fcw.MessageHandlers.FcwMessageHandler;

namespace Welbetor.IA.Fcw.MessageHandlers.NaturalGasSetupHandler
{
    /// <summary>
    /// This handler class is used to process GetNaturalGasSetupInfoRequestMessage message.
    /// </summary>
    public class GetNaturalGasSetupInfoHandler : RequestHandler
    {
        /// <summary>
        /// This constructor create GetNaturalGasSetupInfoHandler instance.
        /// </summary>
        /// <param name="fcwCalculations">FCW calculation engine object.</param>
        /// <param name="iFcwExternalMessageHandler"> External message handler.</param>
        public GetNaturalGasSetupInfoHandler(IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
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
            GetNaturalGasSetupInfoRequestMessage message = requestMessage as GetNaturalGasSetupInfoRequestMessage;

            // Check request message type
            if (message == null)
            {
                // Pass to successor if exist
                if (Successor != null)
                {
                    return Successor.ProcessDtmMessage(requestMessage);
                }
                // Null means the request type is not handled anywhere in the chain.
                return null;
            }
            // Get calculation object
            NaturalGasSetupInformation gasSetupInformation = FcwCalculations.GetNaturalGasSetupInfo();

            // Fill data to message object.
            NaturalGasSetupInfo naturalGasSetupInfo = new NaturalGasSetupInfo();
            // When the engine has no setup, a default NaturalGasSetupInfo is still returned rather
            // than null.
            if (gasSetupInformation != null)
            {
                // This copy mirrors the fields written by SetNaturalGasSetupInfoHandler; a field
                // added on one side must also be added here to round-trip.
                naturalGasSetupInfo.Gbl_PhysicalPropertyName = gasSetupInformation.Gbl_PhysicalPropertyName;
                naturalGasSetupInfo.CarbonDioxideMole = gasSetupInformation.UI_CO2Mole;
                naturalGasSetupInfo.CarbonMonoxideMole = gasSetupInformation.UI_COMole;
                naturalGasSetupInfo.HydrogenMole = gasSetupInformation.UI_H2Mole;
                naturalGasSetupInfo.NitrogenMole = gasSetupInformation.UI_N2Mole;
                naturalGasSetupInfo.RealGasDensity = gasSetupInformation.UI_RgRelDens;
                naturalGasSetupInfo.UI_VgHv = gasSetupInformation.UI_VgHv;
                naturalGasSetupInfo.UI_VgHvUnit = gasSetupInformation.UI_VgHvUnit;
                naturalGasSetupInfo.UI_VgHvStandard = gasSetupInformation.UI_VgHvStandard;
            }

            // Return response message
            return new GetNaturalGasSetupInfoResponseMessage(naturalGasSetupInfo);
        }
    }
}
