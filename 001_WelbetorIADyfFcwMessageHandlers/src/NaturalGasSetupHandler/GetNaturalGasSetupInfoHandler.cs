/*
 * Answers a request for the stored natural gas setup by reading it from the calculations object
 * and copying nine of its fields, several under new names, into a response data type. As one link
 * in a chain of request handlers, it handles only GetNaturalGasSetupInfoRequestMessage instances
 * and hands every other request to its successor.
 */
using Welbetor.IA.Dyf.Fcw.Calculations.Interfaces;
using Welbetor.IA.Dyf.Fcw.Datatypes.Messages;
using Welbetor.IA.Dyf.Fcw.Interfaces;

namespace Welbetor.IA.Dyf.Fcw.MessageHandlers.NaturalGasSetupHandler
{
    /// <summary>
    /// Get Natural Gas Setup Info Handler and inherits from RequestHandler.
    /// </summary>
    public class GetNaturalGasSetupInfoHandler : FcwMessageHandler.RequestHandler
    {
        /// <summary>
        /// Initializes a new instance of the GetNaturalGasSetupInfoHandler class.
        /// </summary>
        /// <param name="fcwCalculations">FCW Calculations</param>
        /// <param name="iFcwExternalMessageHandler">FCW External Message Handler</param>
        public GetNaturalGasSetupInfoHandler(IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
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
            // The as cast yields null for any other request type and for a null request, and both
            // are then passed along the chain.
            GetNaturalGasSetupInfoRequestMessage message = requestMessage as GetNaturalGasSetupInfoRequestMessage;

            if (message == null)
            {
                if (Successor != null)
                {
                    return Successor.ProcessDtmMessage(requestMessage);
                }
                // With no successor the request reached the end of the chain unhandled, so the
                // caller receives null instead of a response.
                return null;
            }

            Calculations.Datatypes.NaturalGasSetupInformation result = FcwCalculations.GetNaturalGasSetupInfo();

            // These renames, such as UI_CO2Mole to CarbonDioxideMole and UI_RgRelDens to
            // RealGasDensity, are the reverse of those in SetNaturalGasSetupInfoHandler, so a read
            // followed by a write carries these nine fields back unchanged.
            var returnValue = new Datatypes.NaturalGasSetup.NaturalGasSetupInfo
            {
                Gbl_PhysicalPropertyName = result.Gbl_PhysicalPropertyName,
                CarbonDioxideMole = result.UI_CO2Mole,
                CarbonMonoxideMole = result.UI_COMole,
                HydrogenMole = result.UI_H2Mole,
                NitrogenMole = result.UI_N2Mole,
                RealGasDensity = result.UI_RgRelDens,
                UI_VgHv = result.UI_VgHv,
                UI_VgHvUnit = result.UI_VgHvUnit,
                UI_VgHvStandard = result.UI_VgHvStandard
            };

            return new GetNaturalGasSetupInfoResponseMessage(returnValue);
        }
    }
}
