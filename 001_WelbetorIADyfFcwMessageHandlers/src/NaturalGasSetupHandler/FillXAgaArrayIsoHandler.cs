using Welbetor.IA.Dyf.Fcw.Calculations.Datatypes;
using Welbetor.IA.Dyf.Fcw.Calculations.Interfaces;
using Welbetor.IA.Dyf.Fcw.Datatypes.Messages;
using Welbetor.IA.Dyf.Fcw.Interfaces;

namespace Welbetor.IA.Dyf.Fcw.MessageHandlers.NaturalGasSetupHandler
{
    /// <summary>
    /// Handles the FillXAgaArraryIsoRequestMessage.
    /// </summary>
    public class FillXAgaArrayIsoHandler : FcwMessageHandler.RequestHandler
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FillXAgaArrayIsoHandler"/> class.
        /// </summary>
        /// <param name="fcwCalculations">FCW calculation.</param>
        /// <param name="iFcwExternalMessageHandler">Sends and receives messages from DYF interface.</param>
        public FillXAgaArrayIsoHandler(IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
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
            FillXAgaArrayIsoRequestMessage request = requestMessage as FillXAgaArrayIsoRequestMessage;

            if (request == null)
            {
                if (this.Successor != null)
                {
                    return this.Successor.ProcessDtmMessage(requestMessage);
                }

                return null;
            }

            // Only density, CO2, H2 and the heating value fields are copied. The property name, N2
            // and CO keep the engine's current values.
            NaturalGasSetupInformation info = this.FcwCalculations.GetNaturalGasSetupInfo();

            info.UI_RgRelDens = request.NaturalGasSetupInfo.RealGasDensity;
            info.UI_CO2Mole = request.NaturalGasSetupInfo.CarbonDioxideMole;
            info.UI_H2Mole = request.NaturalGasSetupInfo.HydrogenMole;
            info.UI_VgHv = request.NaturalGasSetupInfo.UI_VgHv;
            info.UI_VgHvUnit = request.NaturalGasSetupInfo.UI_VgHvUnit;
            info.UI_VgHvStandard = request.NaturalGasSetupInfo.UI_VgHvStandard;
            // The ISO fill takes only the CO2 and H2 moles as separate arguments.
            this.FcwCalculations.FillXAgaArrayIso(info, info.UI_CO2Mole, info.UI_H2Mole);

            // The response is empty. The filled values remain in the engine.
            return new FillXAgaArrayIsoResponseMessage();
        }
    }
}
