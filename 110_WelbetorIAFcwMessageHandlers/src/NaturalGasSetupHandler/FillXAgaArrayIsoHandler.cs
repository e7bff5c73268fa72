using Welbetor.IA.Fcw.Calculations.Datatypes;
using Welbetor.IA.Fcw.Calculations.Interfaces;

using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.MessageHandlers;

using Welbetor.IA.Fcw.MessageHandlers.FcwMessageHandler;

namespace Welbetor.IA.Fcw.MessageHandlers.NaturalGasSetupHandler
{
    /// <summary>
    /// This handler class is used to process FillXAgaArrayIsoRequestMessage message.
    /// </summary>
    public class FillXAgaArrayIsoHandler : RequestHandler
    {
        /// <summary>
        /// This constructor create FillXAgaArrayIsoHandler instance.
        /// </summary>
        /// <param name="fcwCalculations">FCW calculation engine object.</param>
        /// <param name="iFcwExternalMessageHandler"> External message handler.</param>
        public FillXAgaArrayIsoHandler(IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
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
            FillXAgaArrayIsoRequestMessage message = requestMessage as FillXAgaArrayIsoRequestMessage;

            // Check request message type
            if (message == null)
            {
                // Pass to successor if exist
                if (Successor != null)
                {
                    return Successor.ProcessDtmMessage(requestMessage);
                }
                // Null is returned only when no later handler exists.
                return null;
            }

            // A request without setup data gets an empty response and no engine update.
            if (message.NaturalGasSetupInfo != null)
            {
                // Get calculation object
                NaturalGasSetupInformation gasSetupInformation = FcwCalculations.GetNaturalGasSetupInfo();

                // Update calculation object
                gasSetupInformation.UI_RgRelDens = message.NaturalGasSetupInfo.RealGasDensity;
                // Only relative density, CO2, H2 and the heating value fields are copied; N2, CO
                // and the property name keep their earlier engine values.
                gasSetupInformation.UI_CO2Mole = message.NaturalGasSetupInfo.CarbonDioxideMole;
                gasSetupInformation.UI_H2Mole = message.NaturalGasSetupInfo.HydrogenMole;
                gasSetupInformation.UI_VgHv = message.NaturalGasSetupInfo.UI_VgHv;
                gasSetupInformation.UI_VgHvUnit = message.NaturalGasSetupInfo.UI_VgHvUnit;
                gasSetupInformation.UI_VgHvStandard = message.NaturalGasSetupInfo.UI_VgHvStandard;

                // CO2 and H2 are read back from the setup object just written, so they match the
                // request values.
                FcwCalculations.FillXAgaArrayIso(gasSetupInformation, gasSetupInformation.UI_CO2Mole, gasSetupInformation.UI_H2Mole);
            }

            // Return response message
            return new FillXAgaArrayIsoResponseMessage();
        }
    }
}
