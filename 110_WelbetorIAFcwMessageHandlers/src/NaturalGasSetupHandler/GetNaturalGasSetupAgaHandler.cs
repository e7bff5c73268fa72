/*
 * Answers a request for the detailed AGA composition by reading the engine's
 * NaturalGasSetupAgaInformation and returning its method name plus a 21-entry mole list. Requests
 * of any other type are passed on to the successor handler. The list's index order is the same one
 * SetNaturalGasSetupAgaInfoHandler reads when it stores a composition, so a value set at a given
 * slot comes back at that slot.
 */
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
    /// This handler class is used to process GetNaturalGasSetupAgaInfoRequestMessage message.
    /// </summary>
    public class GetNaturalGasSetupAgaHandler : RequestHandler
    {
        /// <summary>
        /// This constructor create GetNaturalGasSetupAgaHandler instance.
        /// </summary>
        /// <param name="fcwCalculations">FCW calculation engine object.</param>
        /// <param name="iFcwExternalMessageHandler"> External message handler.</param>
        public GetNaturalGasSetupAgaHandler(IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
            : base(fcwCalculations, iFcwExternalMessageHandler)
        {}

        /// <summary>
        /// Entry point for message handler.
        /// </summary>
        /// <param name="requestMessage">Request message from DTM Layer.</param>
        /// <returns>Output message to DTM Layer.</returns>
        public override FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage)
        {
            // The as cast yields null both for a null request and for any other message type, so
            // both take the forwarding branch.
            GetNaturalGasSetupAgaInfoRequestMessage message = requestMessage as GetNaturalGasSetupAgaInfoRequestMessage;

            // Check request message type
            if (message == null)
            {
                // Pass to successor if exist
                if (Successor != null)
                {
                    return Successor.ProcessDtmMessage(requestMessage);
                }
                // No successor left: null tells the caller that no handler took the message.
                return null;
            }

            // If the engine returns no setup, the response carries these defaults: an empty method
            // name and a null mole list.
            NaturalGasSetupAgaInformation gasSetupInformation = FcwCalculations.GetNaturalGasSetupAga();
            string aga8MethodName = string.Empty;
            List<double> aga8Moles = null;
            if (gasSetupInformation != null)
            {
                aga8MethodName = gasSetupInformation.Gbl_Aga8DetailMethodName;
                // Y21 is filled in place rather than replaced, so it must already hold at least 21
                // entries. A shorter list makes the indexer throw ArgumentOutOfRangeException, and
                // a null one throws NullReferenceException.
                aga8Moles = gasSetupInformation.Y21;
                // Slots follow a fixed order, from 0 methane through 20 argon. For example,
                // UI_DtlH2Mole goes to index 7, the same index SetValues reads back into
                // UI_DtlH2Mole.
                aga8Moles[0] = gasSetupInformation.UI_DtlMethaneMole;
                aga8Moles[1] = gasSetupInformation.UI_DtlN2Mole;
                aga8Moles[2] = gasSetupInformation.UI_DtlCO2Mole;
                aga8Moles[3] = gasSetupInformation.UI_DtlEthaneMole;
                aga8Moles[4] = gasSetupInformation.UI_DtlPropaneMole;
                aga8Moles[5] = gasSetupInformation.UI_DtlWaterMole;
                aga8Moles[6] = gasSetupInformation.UI_DtlH2SMole;
                aga8Moles[7] = gasSetupInformation.UI_DtlH2Mole;
                aga8Moles[8] = gasSetupInformation.UI_DtlCOMole;
                aga8Moles[9] = gasSetupInformation.UI_DtlO2Mole;
                aga8Moles[10] = gasSetupInformation.UI_DtlIsobutaneMole;
                aga8Moles[11] = gasSetupInformation.UI_DtlButaneMole;
                aga8Moles[12] = gasSetupInformation.UI_DtlIsoPentaneMole;
                aga8Moles[13] = gasSetupInformation.UI_DtlPentaneMole;
                aga8Moles[14] = gasSetupInformation.UI_DtlHexaneMole;
                aga8Moles[15] = gasSetupInformation.UI_DtlHeptaneMole;
                aga8Moles[16] = gasSetupInformation.UI_DtlOctaneMole;
                aga8Moles[17] = gasSetupInformation.UI_DtlNonaneMole;
                aga8Moles[18] = gasSetupInformation.UI_DtlDecaneMole;
                aga8Moles[19] = gasSetupInformation.UI_DtlHe4Mole;
                aga8Moles[20] = gasSetupInformation.UI_DtlArMole;
            }

            // Return response message
            return new GetNaturalGasSetupAgaInfoResponseMessage(aga8MethodName, aga8Moles);
        }
    }
}
