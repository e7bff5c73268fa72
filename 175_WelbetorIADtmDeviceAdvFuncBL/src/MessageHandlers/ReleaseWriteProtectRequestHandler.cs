using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.Device.AdvFunc.Datatypes.Message;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;

namespace Welbetor.IA.Dtm.Device.AdvFunc.BL.MessageHandlers
{
    /// <summary>
    /// Release Write Protect Request Handler
    /// </summary>
    public abstract class ReleaseWriteProtectRequestHandler : AdvFuncMessageRequestHandler
    {
        /// <summary>
        /// Gets the component adaptor.
        /// </summary>
        /// <value>
        /// The component adaptor.
        /// </value>
        public IFunctionComponentAdaptor ComponentAdaptor { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReleaseWriteProtectRequestHandler"/> class.
        /// </summary>
        /// <param name="componentAdaptor">The component adaptor.</param>
        public ReleaseWriteProtectRequestHandler(IFunctionComponentAdaptor componentAdaptor)
        {
            this.ComponentAdaptor = componentAdaptor;
        }

        /// <summary>
        /// Releases the write protect.
        /// </summary>
        /// <param name="password">The password.</param>
        /// <param name="error">The error.</param>
        /// <returns></returns>
        protected abstract bool ReleaseWriteProtect(string password, out ParameterAccessError error);
         
        /// <summary>
        /// Processes the DTM message.
        /// </summary>
        /// <param name="requestMessage">The request message.</param>
        /// <returns></returns>
        public override AdvanceFunctionResponseMessage ProcessDtmMessage(AdvanceFunctionRequestMessage requestMessage)
        {
            // Any other request type gets null, not a failure, so it falls through to other
            // handlers.
            ReleaseWriteProtectRequestMessage request = requestMessage as ReleaseWriteProtectRequestMessage;
            if (request != null)
            {
                try
                {
                    // The password is passed on unchecked. A null or empty value is left to the
                    // subclass to accept or reject.
                    string password = request.Password;
                    ParameterAccessError error = null;
                    // The subclass reports success and fills error with the device's reason on
                    // failure. Both go back to the screen unchanged.
                    bool result = this.ReleaseWriteProtect(password, out error);

                    ReleaseWriteProtectResponseMessage response = new ReleaseWriteProtectResponseMessage();
                    response.IsSucceed = result;
                    response.ErrorInfo = error;
                    return response;
                }
                catch
                {
                }

                // Reached only after an exception. It is swallowed, so the reply says failure with
                // no ErrorInfo, and the password never appears in any message.
                ReleaseWriteProtectResponseMessage failResult = new ReleaseWriteProtectResponseMessage();
                failResult.IsSucceed = false;
                return failResult;
            }
            else
            {
                return null;
            }
        }
    }
}
