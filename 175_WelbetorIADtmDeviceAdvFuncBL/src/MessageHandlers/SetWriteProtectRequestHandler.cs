using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.Device.AdvFunc.Datatypes.Message;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;

namespace Welbetor.IA.Dtm.Device.AdvFunc.BL.MessageHandlers
{
    /// <summary>
    /// Set Write Protect Request Handler
    /// </summary>
    public abstract class SetWriteProtectRequestHandler : AdvFuncMessageRequestHandler
    {
        /// <summary>
        /// Gets the component adaptor.
        /// </summary>
        /// <value>
        /// The component adaptor.
        /// </value>
        public IFunctionComponentAdaptor ComponentAdaptor { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="SetWriteProtectRequestHandler"/> class.
        /// </summary>
        /// <param name="componentAdaptor">The component adaptor.</param>
        public SetWriteProtectRequestHandler(IFunctionComponentAdaptor componentAdaptor)
        {
            this.ComponentAdaptor = componentAdaptor;
        }

        /// <summary>
        /// Sets the write protect.
        /// </summary>
        /// <param name="password">The password.</param>
        /// <param name="error">The error.</param>
        /// <returns></returns>
        protected abstract bool SetWriteProtect(string password, out ParameterAccessError error);

        /// <summary>
        /// Processes the DTM message.
        /// </summary>
        /// <param name="requestMessage">The request message.</param>
        /// <returns></returns>
        public override AdvanceFunctionResponseMessage ProcessDtmMessage(AdvanceFunctionRequestMessage requestMessage)
        {
            // Other request types return null so the dispatcher can offer them to another handler.
            SetWriteProtectRequestMessage request = requestMessage as SetWriteProtectRequestMessage;
            if (request != null)
            {
                try
                {
                    // The password goes to the subclass as received. Validation, including null or
                    // empty input, is up to the implementation.
                    string password = request.Password;
                    ParameterAccessError error = null;
                    // The result and the error come back through the subclass, and the device's
                    // reason on failure is passed to the screen unchanged.
                    bool result = this.SetWriteProtect(password, out error);

                    SetWriteProtectResponseMessage response = new SetWriteProtectResponseMessage();
                    response.IsSucceed = result;
                    response.ErrorInfo = error;
                    return response;
                }
                catch
                {
                }

                // Only exceptions land here. They are swallowed, so the screen sees a bare failure
                // with ErrorInfo left unset.
                SetWriteProtectResponseMessage failResult = new SetWriteProtectResponseMessage();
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
