/*
 * Plugs the device-specific read sequence into the shared verification sequence provider.
 */
using Welbetor.IA.VerificationTool.UI;
using Welbetor.IA.VerificationTool.UI.Model;

namespace Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.Model
{
    public class CAVerficationSequenceProvider : VerficationSequenceProvider
    {
        public CAVerficationSequenceProvider(VerificationFunctionContext verificationFunctionContext)
            : base(verificationFunctionContext)
        {
        }
        /// <summary>
        /// Passes the inherited context on, so the read sequence uses this device family's
        /// parameter name list.
        /// </summary>
        public override ReadDeviceInfoSequence GenerateReadDeviceInfoSequence()
        {
            return new CAReadDeviceInfoSequence(verificationFunctionContext);
        }
    }
}
