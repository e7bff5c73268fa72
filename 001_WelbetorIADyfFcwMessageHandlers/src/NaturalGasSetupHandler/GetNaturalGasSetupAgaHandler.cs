/*
 * Answers an AGA setup request by reading the engine's AGA setup information and returning its
 * detail method name together with a 21-slot list of component mole values. Each slot is filled in
 * fixed order from the information's per-component fields. Requests of any other type are passed
 * to the next handler in the chain.
 */
using Welbetor.IA.Dyf.Fcw.Calculations.Datatypes;
using Welbetor.IA.Dyf.Fcw.Datatypes.Messages;
using Welbetor.IA.Dyf.Fcw.Interfaces;
using Welbetor.IA.Dyf.Fcw.Calculations.Interfaces;
using System.Collections.Generic;

namespace Welbetor.IA.Dyf.Fcw.MessageHandlers.NaturalGasSetupHandler
{
    /// <summary>
    /// Handles the GetNaturalGasSetupAgaInfoRequestMessage.
    /// </summary>
    public class GetNaturalGasSetupAgaHandler : Welbetor.IA.Dyf.Fcw.MessageHandlers.FcwMessageHandler.RequestHandler
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetNaturalGasSetupAgaHandler"/> class.
        /// </summary>
        /// <param name="fcwCalculations">FCW calculation.</param>
        /// <param name="iFcwExternalMessageHandler">Sends and receives messages from DYF interface.</param>
        public GetNaturalGasSetupAgaHandler(IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
            : base(fcwCalculations, iFcwExternalMessageHandler)
        {
        }

        /// <summary>
        /// Handles the request message from DYF host adapter and return response.
        /// </summary>
        /// <param name="requestMessage">DYF host adapter message.</param>
        /// <returns>Response message of FcwResponseMessage.</returns>
        public override FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage)
        {
            GetNaturalGasSetupAgaInfoRequestMessage request = requestMessage as GetNaturalGasSetupAgaInfoRequestMessage;

            if (request == null)
            {
                if (this.Successor != null)
                {
                    return this.Successor.ProcessDtmMessage(requestMessage);
                }

                return null;
            }

            // Both the method name and the mole values come from this one engine snapshot.
            NaturalGasSetupAgaInformation info = this.FcwCalculations.GetNaturalGasSetupAga();
            string detailMethodName = info.Gbl_Aga8DetailMethodName;
            // Y21 must already hold at least 21 entries; the List indexer does not grow the list,
            // so a shorter one throws ArgumentOutOfRangeException.
            List<double> y21 = info.Y21;
            // The slot order is set only by these assignments, starting with methane at 0,
            // nitrogen at 1 and carbon dioxide at 2. Anything reading the list must use the same
            // positions.
            y21[0] = info.UI_DtlMethaneMole;
            y21[1] = info.UI_DtlN2Mole;
            y21[2] = info.UI_DtlCO2Mole;
            y21[3] = info.UI_DtlEthaneMole;
            y21[4] = info.UI_DtlPropaneMole;
            y21[5] = info.UI_DtlWaterMole;
            y21[6] = info.UI_DtlH2SMole;
            y21[7] = info.UI_DtlH2Mole;
            y21[8] = info.UI_DtlCOMole;
            y21[9] = info.UI_DtlO2Mole;
            y21[10] = info.UI_DtlIsobutaneMole;
            y21[11] = info.UI_DtlButaneMole;
            y21[12] = info.UI_DtlIsoPentaneMole;
            y21[13] = info.UI_DtlPentaneMole;
            y21[14] = info.UI_DtlHexaneMole;
            y21[15] = info.UI_DtlHeptaneMole;
            y21[16] = info.UI_DtlOctaneMole;
            y21[17] = info.UI_DtlNonaneMole;
            y21[18] = info.UI_DtlDecaneMole;
            y21[19] = info.UI_DtlHe4Mole;
            // Argon fills the last slot, 20, so slots past 20 are left as they were.
            y21[20] = info.UI_DtlArMole;

            // The response carries the detail method name and the filled list.
            return new GetNaturalGasSetupAgaInfoResponseMessage(detailMethodName, y21);
        }
    }
}
