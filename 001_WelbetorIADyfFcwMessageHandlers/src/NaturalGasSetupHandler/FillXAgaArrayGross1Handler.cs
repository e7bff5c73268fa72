using Welbetor.IA.Dyf.Fcw.Calculations.Datatypes;
using Welbetor.IA.Dyf.Fcw.Datatypes.Messages;
using Welbetor.IA.Dyf.Fcw.Interfaces;
using Welbetor.IA.Dyf.Fcw.Calculations.Interfaces;

namespace Welbetor.IA.Dyf.Fcw.MessageHandlers.NaturalGasSetupHandler
{
    /// <summary>
    /// Handles the FillXAgaArrayGross1RequestMessage.
    /// </summary>
    public class FillXAgaArrayGross1Handler : FcwMessageHandler.RequestHandler
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FillXAgaArrayGross1Handler"/> class.
        /// </summary>
        /// <param name="fcwCalculations">FCW calculation.</param>
        /// <param name="iFcwExternalMessageHandler">Sends and receives messages from DYF interface.</param>
        public FillXAgaArrayGross1Handler(IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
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
            FillXAgaArrayGross1RequestMessage request = requestMessage as FillXAgaArrayGross1RequestMessage;

            if (request == null)
            {
                if (this.Successor != null)
                {
                    return this.Successor.ProcessDtmMessage(requestMessage);
                }

                return null;
            }

            // The engine's current setup is changed in place, so fields this request does not
            // carry keep their values.
            NaturalGasSetupInformation info = this.FcwCalculations.GetNaturalGasSetupInfo();

            // The property name, composition, density and heating value fields are all copied
            // before the fill call, since the engine reads them from info.
            info.Gbl_PhysicalPropertyName = request.NaturalGasSetupInfo.Gbl_PhysicalPropertyName;
            info.UI_CO2Mole = request.NaturalGasSetupInfo.CarbonDioxideMole;
            info.UI_COMole = request.NaturalGasSetupInfo.CarbonMonoxideMole;
            info.UI_H2Mole = request.NaturalGasSetupInfo.HydrogenMole;
            info.UI_N2Mole = request.NaturalGasSetupInfo.NitrogenMole;
            info.UI_RgRelDens = request.NaturalGasSetupInfo.RealGasDensity;
            info.UI_VgHv = request.NaturalGasSetupInfo.UI_VgHv;
            info.UI_VgHvUnit = request.NaturalGasSetupInfo.UI_VgHvUnit;
            info.UI_VgHvStandard = request.NaturalGasSetupInfo.UI_VgHvStandard;

            // The CO2, H2 and CO moles are passed again as separate arguments, taken from info
            // after the copy.
            this.FcwCalculations.FillXAgaArrayGross1(info, info.UI_CO2Mole, info.UI_H2Mole, info.UI_COMole);

            // The response is empty. Results stay in the engine's state.
            return new FillXAgaArrayGross1ResponseMessage();
        }
    }
}
