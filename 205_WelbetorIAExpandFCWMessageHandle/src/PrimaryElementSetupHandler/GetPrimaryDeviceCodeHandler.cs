/*
 * Answers primary-device-code requests by combining three readings from the shared calculations
 * object. These are the device code, read through IFcwCalculations2; the simple flow calculation
 * mode, taken from mode-selection info; and whether the primary element material or the pipe
 * material is "User defined material". Other messages go to the successor.
 */
using Welbetor.IA.ExpandFcw.Datatypes.Messages;
using GetPrimaryDeviceCodeRequestMessage = Welbetor.IA.ExpandFcw.Datatypes.Messages.GetPrimaryDeviceCodeRequestMessage;
using GetPrimaryDeviceCodeResponseMessage = Welbetor.IA.ExpandFcw.Datatypes.Messages.GetPrimaryDeviceCodeResponseMessage;
using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.MessageHandlers.FcwMessageHandler;
using Welbetor.IA.Fcw.Calculations.Interfaces;
using Welbetor.IA.Fcw.Calculations.Datatypes;

namespace Welbetor.IA.ExpandFcw.MessageHandlers.PrimaryElementSetupHandler
{
    public class GetPrimaryDeviceCodeHandler : RequestHandler
    {
        public GetPrimaryDeviceCodeHandler(IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
            : base(fcwCalculations, iFcwExternalMessageHandler)
        {
        }

        public override FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage)
        {
            if (requestMessage is GetPrimaryDeviceCodeRequestMessage)
            {
                // Requires the calculations object to implement IFcwCalculations2; otherwise the
                // cast gives null and the next line throws NullReferenceException.
                IFcwCalculations2 fcwCalculationsObject = this.FcwCalculations as IFcwCalculations2;
                int primaryDeviceCode = fcwCalculationsObject.GetPrimaryDeviceCode();

                int modeSel = this.FcwCalculations.GetModeSelectionInfo().Xmtr_SimpleFlowCalcMode;

                PrimaryElementSetupInformation primaryElementSetupInfo = this.FcwCalculations.GetPrimaryElementSetupInfo();

                bool isUserDefinedMaterial = false;
                // string.Compare here is case-sensitive, so "user defined material" in lower case
                // does not match; either field matching is enough to set the flag.
                if (string.Compare(primaryElementSetupInfo.UI_PEMaterial, "User defined material") == 0 || string.Compare(primaryElementSetupInfo.UI_PipeMaterial, "User defined material") == 0)
                {
                    isUserDefinedMaterial = true;
                }

                return new GetPrimaryDeviceCodeResponseMessage(primaryDeviceCode, modeSel, isUserDefinedMaterial);
            }
            else
            {
                return base.Successor == null ? null : base.Successor.ProcessDtmMessage(requestMessage);
            }
        }
    }
}
