using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Device.AdvFunc.Datatypes.Message;
using Welbetor.IA.Device.AdvFunc.Datatypes.Model;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;

namespace Welbetor.IA.Dtm.Device.AdvFunc.BL.MessageHandlers
{
    /// <summary>
    /// Base for runtime-info requests. Only GetDtmRuntimeInfoRequestMessage is answered, and any
    /// other type yields null.
    /// </summary>
    public abstract class GetDtmRuntimeInfoRequestHandler : AdvFuncMessageRequestHandler
    {
        #region - Constructor-
        /// <summary>
        /// Initializes a instance of GetDtmRuntimeInfoRequestHandler.
        /// </summary>
        /// <param name="parameterAccessor">The accessor to device parameter.</param>
        public GetDtmRuntimeInfoRequestHandler(IFunctionComponentAdaptor parameterAccessor)
        {
            this.ParameterAccessor = parameterAccessor;
        }
        #endregion

        #region - Properties -
        /// <summary>
        /// Gets or sets DtmParameterAccessor instance.
        /// </summary>
        public IFunctionComponentAdaptor ParameterAccessor { get; private set; }
        #endregion

        #region - Implements MessageRequestHandler -
        public override AdvanceFunctionResponseMessage ProcessDtmMessage(AdvanceFunctionRequestMessage requestMessage)
        {
            var message = requestMessage as GetDtmRuntimeInfoRequestMessage;
            if (message != null)
            {
                try
                {
                    ParameterAccessError error = null;
                    DeviceDtmRuntimeInformation info = null;
                    // Exceptions from the derived GetDtmRuntimeInfo are swallowed and turned into
                    // a failed response with no DtmInfo and no error info.
                    bool result = this.GetDtmRuntimeInfo(out info,out error);

                    GetDtmRuntimeInfoResponseMessage response = new GetDtmRuntimeInfoResponseMessage()
                    {
                        IsSucceed = result,
                        ErrorInfo = error,
                        DtmInfo = info
                    };
                    return response;
                }
                catch { }

                // Reached only when an exception was thrown. A normal false result returns through
                // the first response, together with its error.
                return new GetDtmRuntimeInfoResponseMessage() { IsSucceed = false,  };
            }

            return null;
        }
        #endregion

        #region - Protected functions -
        /// <summary>
        /// Get DevicesDtmRuntimeInformation
        /// </summary>
        /// <param name="deviceInfo">When get the runtime information correctly,deviceInfo must assign value;If error, deviceInfo is null</param>
        /// <param name="error">If get the runtime information error,record the error info to error,else error is null</param>
        /// <returns>If get the runtime information correctly, result is true,else result is false</returns>
        protected abstract bool GetDtmRuntimeInfo(out DeviceDtmRuntimeInformation deviceInfo, out ParameterAccessError error);
        #endregion
    }
}
