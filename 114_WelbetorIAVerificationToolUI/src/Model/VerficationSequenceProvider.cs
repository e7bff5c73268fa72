/*
 * Keeps one verification context and passes that same instance to every read-device-info sequence
 * it builds.
 */
namespace Welbetor.IA.VerificationTool.UI.Model
{
    public class VerficationSequenceProvider
    {

        public VerificationFunctionContext verificationFunctionContext { get; private set; }

        public VerficationSequenceProvider(VerificationFunctionContext verificationFunctionContext)
        {
            this.verificationFunctionContext = verificationFunctionContext;
        }



        /// <summary>
        /// Each call returns a new sequence; none is cached or reused.
        /// </summary>
        public virtual ReadDeviceInfoSequence GenerateReadDeviceInfoSequence()
        {
            return new ReadDeviceInfoSequence(verificationFunctionContext);
        }

    }
}
