using Welbetor.IA.Dyf.Fcw.Calculations.Datatypes;
using Welbetor.IA.Dyf.Fcw.Datatypes.Messages;
using Welbetor.IA.Dyf.Fcw.Interfaces;
using Welbetor.IA.Dyf.Fcw.Calculations.Interfaces;

namespace Welbetor.IA.Dyf.Fcw.MessageHandlers.NaturalGasSetupHandler
{
    /// <summary>
    /// Handles the FillXAgaArrayGross2RequestMessage.
    /// </summary>
    public class FillXAgaArrayGross2Handler : FcwMessageHandler.RequestHandler
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FillXAgaArrayGross2Handler"/> class.
        /// </summary>
        /// <param name="fcwCalculations">FCW calculation.</param>
        /// <param name="iFcwExternalMessageHandler">Sends and receives messages from DYF interface.</param>
        public FillXAgaArrayGross2Handler(IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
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
            FillXAgaArrayGross2RequestMessage request = requestMessage as FillXAgaArrayGross2RequestMessage;

            if (request == null)
            {
                if (this.Successor != null)
                {
                    return this.Successor.ProcessDtmMessage(requestMessage);
                }

                return null;
            }

            // The engine's setup object is edited in place, and heating value fields are left
            // unchanged for this method.
            NaturalGasSetupInformation info = this.FcwCalculations.GetNaturalGasSetupInfo();

            // Every field used by the fill is copied from the request before the call.
            info.Gbl_PhysicalPropertyName = request.NaturalGasSetupInfo.Gbl_PhysicalPropertyName;
            info.UI_RgRelDens = request.NaturalGasSetupInfo.RealGasDensity;
            info.UI_CO2Mole = request.NaturalGasSetupInfo.CarbonDioxideMole;
            info.UI_N2Mole = request.NaturalGasSetupInfo.NitrogenMole;
            info.UI_H2Mole = request.NaturalGasSetupInfo.HydrogenMole;
            info.UI_COMole = request.NaturalGasSetupInfo.CarbonMonoxideMole;
            // This variant also takes the N2 mole fraction, unlike the first gross method.
            this.FcwCalculations.FillXAgaArrayGross2(info, info.UI_CO2Mole, info.UI_H2Mole, info.UI_COMole, info.UI_N2Mole);

            // The response is empty. The filled values stay in the engine.
            return new FillXAgaArrayGross2ResponseMessage();
        }
    }
}
