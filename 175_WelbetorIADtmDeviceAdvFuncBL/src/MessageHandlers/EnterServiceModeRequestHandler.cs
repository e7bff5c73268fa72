using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.Device.AdvFunc.Datatypes.Message;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;

namespace Welbetor.IA.Dtm.Device.AdvFunc.BL.MessageHandlers
{
    /// <summary>
    /// Any exception from EnterServiceMode becomes a failed response without error info.
    /// </summary>
    public abstract class EnterServiceModeRequestHandler: AdvFuncMessageRequestHandler
    {
        #region - Constructor-
        /// <summary>
        /// Initializes EnterServiceMode of MessageRequestHandler
        /// </summary>
        /// <param name="componentAdaptor">functionComponentAdaptor</param>
        public EnterServiceModeRequestHandler(IFunctionComponentAdaptor componentAdaptor)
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
            // Does not process any message other than EnterServiceModeRequestMessage.
            if (!(requestMessage is EnterServiceModeRequestMessage))
            {
                return null;
            }

            try
            {
                // For sent any request message. It's unnecessary to a input argument.
                ParameterAccessError error = null;
                bool isEntered;
                // isEntered is discarded, and only the return value and error reach the response.
                bool result = this.EnterServiceMode(out isEntered, out error);

                // A false result can still carry a null error.
                return new EnterServiceModeResponseMessage() { IsSucceed = result, ErrorInfo = error };
            }
            catch
            {
            }

            return new EnterServiceModeResponseMessage() { IsSucceed = false };
        }
        #endregion

        #region - Abstract Function -
        /// <summary>
        /// EnterServiceMode
        /// </summary>
        /// <param name="isEnterServiceMode">If enter into service mode,result is true,else result is false</param>
        /// <param name="error">When parameter access is failed</param>
        /// <returns>If enter into service mode correctly,result is true,else result is false</returns>
        protected abstract bool EnterServiceMode(out bool isEnterServiceMode, out ParameterAccessError error);
        #endregion
    }
}
