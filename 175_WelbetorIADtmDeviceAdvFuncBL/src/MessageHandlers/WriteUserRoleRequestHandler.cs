using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.Device.AdvFunc.Datatypes.Message;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;

namespace Welbetor.IA.Dtm.Device.AdvFunc.BL.MessageHandlers
{
    /// <summary>
    /// Write User Role Request Handler
    /// </summary>
    public abstract class WriteUserRoleRequestHandler : AdvFuncMessageRequestHandler
    {
        /// <summary>
        /// Gets the component adaptor.
        /// </summary>
        /// <value>
        /// The component adaptor.
        /// </value>
        public IFunctionComponentAdaptor ComponentAdaptor { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="WriteUserRoleRequestHandler"/> class.
        /// </summary>
        /// <param name="componentAdaptor">The component adaptor.</param>
        public WriteUserRoleRequestHandler(IFunctionComponentAdaptor componentAdaptor)
        {
            this.ComponentAdaptor = componentAdaptor;
        }

        /// <summary>
        /// Writes the user role.
        /// </summary>
        /// <param name="userRole">The user role.</param>
        /// <param name="error">The error.</param>
        /// <returns></returns>
        protected abstract bool WriteUserRole(string userRole, out ParameterAccessError error);

        /// <summary>
        /// Processes the DTM message.
        /// </summary>
        /// <param name="requestMessage">The request message.</param>
        /// <returns></returns>
        public override AdvanceFunctionResponseMessage ProcessDtmMessage(AdvanceFunctionRequestMessage requestMessage)
        {
            // A non-matching request gets null so it can be routed elsewhere.
            WriteUserRoleRequestMessage request = requestMessage as WriteUserRoleRequestMessage;
            if (request != null)
            {
                try
                {
                    ParameterAccessError error = null;
                    // The pin code is passed to the subclass as the user role value. How it is
                    // checked and written is the implementation's concern.
                    bool result = this.WriteUserRole(request.UserRolePinCode, out error);

                    WriteUserRoleResponseMessage response = new WriteUserRoleResponseMessage();
                    response.IsSucceed = result;
                    // The error is copied as set by the subclass. It may be null even on failure
                    // if the implementation gives no reason.
                    response.ErrorInfo = error;
                    return response;
                }
                catch
                {
                }

                // Reached only when WriteUserRole or building the response throws. The exception
                // is dropped and the reply reports failure with no error info.
                WriteUserRoleResponseMessage failResult = new WriteUserRoleResponseMessage();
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
