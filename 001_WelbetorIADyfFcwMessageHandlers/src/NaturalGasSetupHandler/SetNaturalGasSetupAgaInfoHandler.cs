using System.Collections.Generic;
using Welbetor.IA.Dyf.Fcw.Calculations.Datatypes;
using Welbetor.IA.Dyf.Fcw.Calculations.Interfaces;
using Welbetor.IA.Dyf.Fcw.Datatypes.Messages;
using Welbetor.IA.Dyf.Fcw.Interfaces;

namespace Welbetor.IA.Dyf.Fcw.MessageHandlers.NaturalGasSetupHandler
{
    /// <summary>
    /// Set Natural Gas Setup AGA Info Handler and inherits from RequestHandler.
    /// </summary>
    public class SetNaturalGasSetupAgaInfoHandler : FcwMessageHandler.RequestHandler
    {
        /// <summary>
        /// Initializes a new instance of the SetNaturalGasSetupAgaInfoHandler class.
        /// </summary>
        /// <param name="fcwCalculations">FCW Calculations</param>
        /// <param name="iFcwExternalMessageHandler">FCW External Message Handler</param>
        public SetNaturalGasSetupAgaInfoHandler(IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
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
            SetNaturalGasSetupAgaInfoRequestMessage message = requestMessage as SetNaturalGasSetupAgaInfoRequestMessage;

            if (message == null)
            {
                if (Successor != null)
                {
                    return Successor.ProcessDtmMessage(requestMessage);
                }
                return null;
            }

            // A request without a Y21 list (its Y21 reads as an empty list) is allowed and still
            // stores the total mole value, with the stored component list.
            NaturalGasSetupAgaInformation naturalGasSetupAgaInformation = this.SetValues(message.Y21, message.TotalMole);

            FcwCalculations.SetNaturalGasSetupAgaInfo(naturalGasSetupAgaInformation);

            return new SetNaturalGasSetupAgaInfoResponseMessage();
        }

        /// <summary>
        /// Sets the Values.
        /// </summary>
        /// <param name="y21">For Y21 values</param>
        /// <param name="totalMole">For Total Mole</param>
        /// <returns>Returns NaturalGasSetupAgaInfo</returns>
        private NaturalGasSetupAgaInformation SetValues(List<double> y21, double totalMole)
        {
            // Starting from the stored setup keeps any fields this handler does not set; the Y21
            // list is replaced below, never appended to.
            NaturalGasSetupAgaInformation naturalGasSetupAgaInfo = FcwCalculations.GetNaturalGasSetupAga();

            naturalGasSetupAgaInfo.UI_DtlTotalMole = totalMole;
            // On a null or empty list Y21 and the per-component mole fields keep their earlier
            // stored values, and NewAgaSetup is not cleared.
            if (y21 == null || y21.Count == 0)
            {
                return naturalGasSetupAgaInfo;
            }

            naturalGasSetupAgaInfo.Y21 = new List<double>();
            for (int i = 0; i < y21.Count; i++)
            {
                naturalGasSetupAgaInfo.Y21.Add(y21[i]);
            }

            // The fixed index to component mapping below needs at least 21 entries; a shorter list
            // throws ArgumentOutOfRangeException after Y21 has already been partly filled. Extra
            // entries are kept in Y21 but are not mapped to any field.
            naturalGasSetupAgaInfo.UI_DtlMethaneMole = y21[0];
            naturalGasSetupAgaInfo.UI_DtlN2Mole = y21[1];
            naturalGasSetupAgaInfo.UI_DtlCO2Mole = y21[2];
            naturalGasSetupAgaInfo.UI_DtlEthaneMole = y21[3];
            naturalGasSetupAgaInfo.UI_DtlPropaneMole = y21[4];
            naturalGasSetupAgaInfo.UI_DtlWaterMole = y21[5];
            naturalGasSetupAgaInfo.UI_DtlH2SMole = y21[6];
            naturalGasSetupAgaInfo.UI_DtlH2Mole = y21[7];
            naturalGasSetupAgaInfo.UI_DtlCOMole = y21[8];
            naturalGasSetupAgaInfo.UI_DtlO2Mole = y21[9];
            naturalGasSetupAgaInfo.UI_DtlIsobutaneMole = y21[10];
            naturalGasSetupAgaInfo.UI_DtlButaneMole = y21[11];
            naturalGasSetupAgaInfo.UI_DtlIsoPentaneMole = y21[12];
            naturalGasSetupAgaInfo.UI_DtlPentaneMole = y21[13];
            naturalGasSetupAgaInfo.UI_DtlHexaneMole = y21[14];
            naturalGasSetupAgaInfo.UI_DtlHeptaneMole = y21[15];
            naturalGasSetupAgaInfo.UI_DtlOctaneMole = y21[16];
            naturalGasSetupAgaInfo.UI_DtlNonaneMole = y21[17];
            naturalGasSetupAgaInfo.UI_DtlDecaneMole = y21[18];
            naturalGasSetupAgaInfo.UI_DtlHe4Mole = y21[19];
            naturalGasSetupAgaInfo.UI_DtlArMole = y21[20];
            // Cleared only when a full component list has been mapped.
            naturalGasSetupAgaInfo.NewAgaSetup = false;

            return naturalGasSetupAgaInfo;
        }
    }
}
