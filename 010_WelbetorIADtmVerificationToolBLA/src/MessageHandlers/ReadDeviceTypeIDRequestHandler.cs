using Welbetor.IA.AdvanceFunction.UI.DataTypes;

namespace Welbetor.IA.Dtm.VerificationTool.BL.AXG.HART.MessageHandlers
{
    /// <summary>
    /// represents the ReadDeviceTypeIDRequestHandler
    /// </summary>
    internal partial class ReadDeviceTypeIDRequestHandler : VerificationToolRequestHandler
    {
        /// <summary>
        /// Gets or sets VerificationToolDtmFunction
        /// </summary>
        public HartVerificationToolDtmFunction VerificationToolDtmFunction { get; private set; }

        /// <summary>
        /// Initializes a new instance of the ReadDeviceTypeIDRequestHandler class.
        /// </summary>
        /// <param name="verificationToolDtmFunction">verificationToolDtmFunction</param>
        public ReadDeviceTypeIDRequestHandler(HartVerificationToolDtmFunction verificationToolDtmFunction)
        {
            // The handler stores the function it is given and uses that same object for all device
            // access.
            VerificationToolDtmFunction = verificationToolDtmFunction;
        }
    }
}
