using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.Device.AdvFunc.Datatypes.Message;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Device.AdvFunc.Datatypes;

namespace Welbetor.IA.Dtm.Device.AdvFunc.BL.MessageHandlers
{
    /// <summary>
    /// Unlike entering, leaving service mode passes the request's UserRole to the derived class.
    /// </summary>
    public abstract class LeaveServiceModeRequestHandler: AdvFuncMessageRequestHandler
    {
        #region - Constructor-
        /// <summary>
        /// Initializes LeaveServiceMode of MessageRequestHandler
        /// </summary>
        /// <param name="componentAdaptor">functionComponentAdaptor</param>
        public LeaveServiceModeRequestHandler(IFunctionComponentAdaptor componentAdaptor)
        {
            this.ComponentAdaptor = componentAdaptor;
        }

        #endregion

        #region - properties -
        /// <summary>
        /// Gets or sets FunctionComponentAdaptor instance.
        /// </summary>
        public IFunctionComponentAdaptor ComponentAdaptor { get; private set; }
        #endregion

        #region - Implements AdvFuncMessageRequestHandler
        public override AdvanceFunctionResponseMessage ProcessDtmMessage(AdvanceFunctionRequestMessage requestMessage)
        {
            var message = requestMessage as LeaveServiceModeRequestMessage;

            if (message != null)
            {
                try
                {
                    // For sent any request message. It's unnecessary to a input argument.
                    ParameterAccessError error = null;
                    bool result = this.LeaveServiceMode(message.UserRole, out error);

                    return new LeaveServiceModeResponseMessage() { IsSucceed = result, ErrorInfo = error };
                }
                catch
                {
                }

                // Only an exception reaches here, so no ErrorInfo is set.
                return new LeaveServiceModeResponseMessage() { IsSucceed = false };
            }

            return null;
        }
        #endregion

        #region - Abstract Function -
        /// <summary>
        /// LeaveServiceMode
        /// </summary>
        /// <param name="userRole">userRole</param>
        /// <param name="error">When parameter access is failed</param>
        /// <returns>If leave service mode correctly,result is true,else result is false</returns>
        protected abstract bool LeaveServiceMode(UserRoles userRole, out ParameterAccessError error);
        #endregion
    }
}
