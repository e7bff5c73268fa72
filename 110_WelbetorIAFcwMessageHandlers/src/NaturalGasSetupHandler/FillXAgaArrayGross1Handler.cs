using Welbetor.IA.Fcw.Calculations.Datatypes;
using Welbetor.IA.Fcw.Calculations.Interfaces;
using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.MessageHandlers;
using Welbetor.IA.Fcw.MessageHandlers.FcwMessageHandler;

namespace Welbetor.IA.Fcw.MessageHandlers.NaturalGasSetupHandler
{
    /// <summary>
    /// This handler class is used to process FillXAgaArrayGross1RequestMessage message.
    /// </summary>
    public class FillXAgaArrayGross1Handler : RequestHandler
    {
        /// <summary>
        /// This constructor create FillXAgaArrayGross1Handler instance.
        /// </summary>
        /// <param name="fcwCalculations">FCW calculation engine object.</param>
        /// <param name="iFcwExternalMessageHandler"> External message handler.</param>
        public FillXAgaArrayGross1Handler(IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
            : base(fcwCalculations, iFcwExternalMessageHandler)
        {}

        /// <summary>
        /// Entry point for message handler.
        /// </summary>
        /// <param name="requestMessage">Request message from DTM Layer.</param>
        /// <returns>Output message to DTM Layer.</returns>
        public override FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage)
        {
            // The "as" cast yields null for any other request type and for a null request, so both
            // go down the chain rather than being handled here.
            FillXAgaArrayGross1RequestMessage message = requestMessage as FillXAgaArrayGross1RequestMessage;

            // Check request message type
            if (message == null)
            {
                // Pass to successor if exist
                if (Successor != null)
                {
                    // The original request, not the failed cast, is passed on so the next handler
                    // can test its own type.
                    return Successor.ProcessDtmMessage(requestMessage);
                }
                // Null means no handler in the chain owns this request type; callers must allow
                // for it.
                return null;
            }

            // Without setup data nothing is written to the engine, yet a response is still
            // returned, so the caller cannot tell an empty request from a processed one.
            if (message.NaturalGasSetupInfo != null)
            {
                // Get calculation object
                NaturalGasSetupInformation gasSetupInformation = FcwCalculations.GetNaturalGasSetupInfo();

                // Update calculation object
                gasSetupInformation.Gbl_PhysicalPropertyName = message.NaturalGasSetupInfo.Gbl_PhysicalPropertyName;
                // These mole fractions are written into the engine's own setup object before the
                // fill call, so they stay in the engine even if the fill call later fails.
                gasSetupInformation.UI_CO2Mole = message.NaturalGasSetupInfo.CarbonDioxideMole;
                gasSetupInformation.UI_COMole = message.NaturalGasSetupInfo.CarbonMonoxideMole;
                gasSetupInformation.UI_H2Mole = message.NaturalGasSetupInfo.HydrogenMole;
                gasSetupInformation.UI_N2Mole = message.NaturalGasSetupInfo.NitrogenMole;
                gasSetupInformation.UI_RgRelDens = message.NaturalGasSetupInfo.RealGasDensity;
                gasSetupInformation.UI_VgHv = message.NaturalGasSetupInfo.UI_VgHv;
                gasSetupInformation.UI_VgHvUnit = message.NaturalGasSetupInfo.UI_VgHvUnit;
                gasSetupInformation.UI_VgHvStandard = message.NaturalGasSetupInfo.UI_VgHvStandard;

                // The same values are passed twice, once inside the setup object and once as
                // separate arguments; both must stay in step when fields are renamed or reordered.
                FcwCalculations.FillXAgaArrayGross1(gasSetupInformation, gasSetupInformation.UI_CO2Mole, gasSetupInformation.UI_H2Mole, gasSetupInformation.UI_COMole);
            }

            // Return response message
            return new FillXAgaArrayGross1ResponseMessage();
        }
    }
}
