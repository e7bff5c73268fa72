using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.Device.AdvFunc.Datatypes.Message;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Device.AdvFunc.Datatypes;

namespace Welbetor.IA.Dtm.Device.AdvFunc.BL.MessageHandlers
{
    /// <summary>
    /// Request type mismatch gives null, and an exception gives a failed response with no Config
    /// and no error. The derived class must keep configInfo null on failure.
    /// </summary>
    public abstract class GetConfigInformationRequestHandler : AdvFuncMessageRequestHandler
    {
        #region - Constructor-
        /// <summary>
        /// Initializes GetConfigInformation of MessageRequestHandler
        /// </summary>
        /// <param name="componentAdaptor">functionComponentAdaptor</param>
        public GetConfigInformationRequestHandler(IFunctionComponentAdaptor componentAdaptor)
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
            // Does not process any message other than GetConfigInformationRequestMessage.
            if (!(requestMessage is GetConfigInformationRequestMessage))
            {
                return null;
            }

            try
            {
                // For sent any request message. It's unnecessary to a input argument.
                ParameterAccessError error = null;
                ConfigFolderInfo configInfo = null;
                bool result = this.GetConfigInformation(out configInfo, out error);

                // Config is passed through even when result is false, so callers should check
                // IsSucceed first.
                return new GetConfigInformationResponseMessage(){IsSucceed = result,ErrorInfo = error,Config = configInfo };
            }
            catch
            {
            }

            return new GetConfigInformationResponseMessage() { IsSucceed = false };
        }
        #endregion

        #region - Abstract Function -
        /// <summary>
        /// GetConfigInformation
        /// </summary>
        /// <param name="configInfo">When get configInfo correctly,configInfo must assign value;If error, configInfo is null</param>
        /// <param name="error">If get configInfo correctly,error is null;If get some paremeter error,record the error info to error</param>
        /// <returns>If get configInfo correctly,result is true,else result is false</returns>
        protected abstract bool GetConfigInformation(out ConfigFolderInfo configInfo, out ParameterAccessError error);
        #endregion
    }
}
