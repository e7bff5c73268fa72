using Welbetor.IA.Fcw.Calculations.Datatypes;
using Welbetor.IA.Fcw.Calculations.Interfaces;

using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.MessageHandlers;

using Welbetor.IA.Fcw.MessageHandlers.FcwMessageHandler;

namespace Welbetor.IA.Fcw.MessageHandlers.NaturalGasSetupHandler
{
    /// <summary>
    /// This handler class is used to process FillXAgaArrayGross2RequestMessage message.
    /// </summary>
    public class FillXAgaArrayGross2Handler : RequestHandler
    {
        /// <summary>
        /// This constructor create FillXAgaArrayGross2Handler instance.
        /// </summary>
        /// <param name="fcwCalculations">FCW calculation engine object.</param>
        /// <param name="iFcwExternalMessageHandler"> External message handler.</param>
        public FillXAgaArrayGross2Handler(IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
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
            FillXAgaArrayGross2RequestMessage message = requestMessage as FillXAgaArrayGross2RequestMessage;

            // Check request message type
            if (message == null)
            {
                // Pass to successor if exist
                if (Successor != null)
                {
                    return Successor.ProcessDtmMessage(requestMessage);
                }
                // Null is returned only when this is the last handler and the type is still
                // unmatched.
                return null;
            }

            // A request without setup data is acknowledged with an empty response and leaves the
            // engine untouched.
            if (message.NaturalGasSetupInfo != null)
            {
                // Get calculation object
                NaturalGasSetupInformation gasSetupInformation = FcwCalculations.GetNaturalGasSetupInfo();

                // Update calculation object
                gasSetupInformation.Gbl_PhysicalPropertyName =
                    message.NaturalGasSetupInfo.Gbl_PhysicalPropertyName;
                // Unlike the Gross1 path, the heating value fields are not copied here; the engine
                // keeps whatever heating value it held before.
                gasSetupInformation.UI_RgRelDens = message.NaturalGasSetupInfo.RealGasDensity;
                gasSetupInformation.UI_CO2Mole = message.NaturalGasSetupInfo.CarbonDioxideMole;
                gasSetupInformation.UI_N2Mole = message.NaturalGasSetupInfo.NitrogenMole;
                gasSetupInformation.UI_H2Mole = message.NaturalGasSetupInfo.HydrogenMole;
                gasSetupInformation.UI_COMole = message.NaturalGasSetupInfo.CarbonMonoxideMole;

                // Nitrogen is passed in addition to CO2, H2 and CO, so the argument order must
                // match the engine signature exactly.
                FcwCalculations.FillXAgaArrayGross2(gasSetupInformation, gasSetupInformation.UI_CO2Mole, gasSetupInformation.UI_H2Mole, gasSetupInformation.UI_COMole, gasSetupInformation.UI_N2Mole);
            }

            // Return response message
            return new FillXAgaArrayGross2ResponseMessage();
        }
    }
}
