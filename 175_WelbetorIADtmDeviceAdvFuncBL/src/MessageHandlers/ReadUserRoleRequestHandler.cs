using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.Device.AdvFunc.Datatypes.Message;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Device.AdvFunc.Datatypes;

namespace Welbetor.IA.Dtm.Device.AdvFunc.BL.MessageHandlers
{
    /// <summary>
    /// Base for reading the user role. An exception gives a failed response whose UserRole is the
    /// enum default.
    /// </summary>
    public abstract class ReadUserRoleRequestHandler: AdvFuncMessageRequestHandler
    {
        #region - Constructor-
        /// <summary>
        /// Initializes ReadUserRole of MessageRequestHandler
        /// </summary>
        /// <param name="componentAdaptor">functionComponentAdaptor</param>
        public ReadUserRoleRequestHandler(IFunctionComponentAdaptor componentAdaptor)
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
            // Does not process any message other than ReadUserRoleRequestMessage.
            if (!(requestMessage is ReadUserRoleRequestMessage))
            {
                return null;
            }

            try
            {
                // For sent any request message. It's unnecessary to a input argument.
                ParameterAccessError error = null;
                UserRoles userRole;
                bool result = this.ReadUserRole(out userRole, out error);

                // userRole is returned even when result is false, so callers should check
                // IsSucceed first.
                return new ReadUserRoleResponseMessage() { IsSucceed = result, ErrorInfo = error,UserRole = userRole };
            }
            catch
            {
            }

            return new ReadUserRoleResponseMessage() { IsSucceed = false };
        }
        #endregion

        #region - Abstract Function -
        /// <summary>
        /// ReadUserRole
        /// </summary>
        /// <param name="userRole">When get IR_UserRole correctly,userRole must assign value</param>
        /// <param name="error">If get all IR_UserRole correctly,error is null;If get some paremeter error,record the error info to error</param>
        /// <returns>If get all IR_UserRole correctly,result is true,else result is false</returns>
        protected abstract bool ReadUserRole(out UserRoles userRole, out ParameterAccessError error);
        #endregion
    }
}
