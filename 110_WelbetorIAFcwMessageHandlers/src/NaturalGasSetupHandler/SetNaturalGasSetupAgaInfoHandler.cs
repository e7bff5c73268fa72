using System.Collections.Generic;

using Welbetor.IA.Fcw.Calculations.Datatypes;
using Welbetor.IA.Fcw.Calculations.Interfaces;

using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.MessageHandlers;

using Welbetor.IA.Fcw.MessageHandlers.FcwMessageHandler;

namespace Welbetor.IA.Fcw.MessageHandlers.NaturalGasSetupHandler
{
    /// <summary>
    /// This handler class is used to process SetNaturalGasSetupAgaInfoRequestMessage message.
    /// </summary>
    public class SetNaturalGasSetupAgaInfoHandler : RequestHandler
    {
        /// <summary>
        /// This constructor create SetNaturalGasSetupAgaInfoHandler instance.
        /// </summary>
        /// <param name="fcwCalculations">FCW calculation engine object.</param>
        /// <param name="iFcwExternalMessageHandler"> External message handler.</param>
        public SetNaturalGasSetupAgaInfoHandler(IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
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
            SetNaturalGasSetupAgaInfoRequestMessage message = requestMessage as SetNaturalGasSetupAgaInfoRequestMessage;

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

            // The engine object is changed inside SetValues, then handed back to the engine.
            NaturalGasSetupAgaInformation gasSetupInformation = SetValues(message.Y21, message.TotalMole);
            FcwCalculations.SetNaturalGasSetupAgaInfo(gasSetupInformation);
            // Return response message
            return new SetNaturalGasSetupAgaInfoResponseMessage();
        }
        /// <summary>
        /// Copies a 21-entry composition into the engine setup. A null or empty list leaves Y21
        /// and the mole fields unchanged; a list shorter than 21 throws at indexing after the copy.
        /// </summary>
        private NaturalGasSetupAgaInformation SetValues(List<double> y21, double totalMole)
        {
            NaturalGasSetupAgaInformation gasSetupInformation = FcwCalculations.GetNaturalGasSetupAga();
            // Total mole is stored even when the list is null or empty.
            gasSetupInformation.UI_DtlTotalMole = totalMole;
            if (y21 == null || y21.Count == 0)
            {
                // This early return leaves NewAgaSetup unchanged.
                return gasSetupInformation;
            }

            // Y21 is replaced with a new list, so references that GetNaturalGasSetupAgaHandler
            // handed out earlier no longer point at the engine's list.
            gasSetupInformation.Y21 = new List<double>();
            for (int i = 0; i < y21.Count; i++)
            {
                gasSetupInformation.Y21.Add(y21[i]);
            }

            // The index order must match GetNaturalGasSetupAgaHandler: index 0 is methane and
            // index 20 is argon.
            gasSetupInformation.UI_DtlMethaneMole = y21[0];
            gasSetupInformation.UI_DtlN2Mole = y21[1];
            gasSetupInformation.UI_DtlCO2Mole = y21[2];
            gasSetupInformation.UI_DtlEthaneMole = y21[3];
            gasSetupInformation.UI_DtlPropaneMole = y21[4];
            gasSetupInformation.UI_DtlWaterMole = y21[5];
            gasSetupInformation.UI_DtlH2SMole = y21[6];
            gasSetupInformation.UI_DtlH2Mole = y21[7];
            gasSetupInformation.UI_DtlCOMole = y21[8];
            gasSetupInformation.UI_DtlO2Mole = y21[9];
            gasSetupInformation.UI_DtlIsobutaneMole = y21[10];
            gasSetupInformation.UI_DtlButaneMole = y21[11];
            gasSetupInformation.UI_DtlIsoPentaneMole = y21[12];
            gasSetupInformation.UI_DtlPentaneMole = y21[13];
            gasSetupInformation.UI_DtlHexaneMole = y21[14];
            gasSetupInformation.UI_DtlHeptaneMole = y21[15];
            gasSetupInformation.UI_DtlOctaneMole = y21[16];
            gasSetupInformation.UI_DtlNonaneMole = y21[17];
            gasSetupInformation.UI_DtlDecaneMole = y21[18];
            gasSetupInformation.UI_DtlHe4Mole = y21[19];
            gasSetupInformation.UI_DtlArMole = y21[20];
            // The flag is cleared only after a full composition has been applied.
            gasSetupInformation.NewAgaSetup = false;
            return gasSetupInformation;
        }
    }
}
