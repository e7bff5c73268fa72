using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Device.AdvFunc.Datatypes;
using Welbetor.IA.Device.AdvFunc.Datatypes.Message;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;

namespace Welbetor.IA.Dtm.Device.AdvFunc.BL.MessageHandlers
{
    /// <summary>
    /// Base for reading device information. An exception gives a failed response with DeviceInfo
    /// and the error left null.
    /// </summary>
    public abstract class GetDeviceInfoFromDeviceRequestHandler : AdvFuncMessageRequestHandler
    {
        #region - Constructor-
        /// <summary>
        /// Initializes a instance of GetDeviceInfoFromDeviceRequestHandler.
        /// </summary>
        /// <param name="parameterAccessor">The accessor to device parameter.</param>
        public GetDeviceInfoFromDeviceRequestHandler(IFunctionComponentAdaptor parameterAccessor)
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
            var message = requestMessage as GetDeviceInfoFromDeviceRequestMessage;
            if (message != null)
            {
                try
                {
                    ParameterAccessError error = null;
                    DeviceInfo deviceInfo = null;
                    // The derived class decides success. deviceInfo is expected to be null on
                    // failure, though this is not enforced here.
                    bool result = this.GetDeviceInfo(out deviceInfo, out error);

                    GetDeviceInfoFromDeviceResponseMessage response = new GetDeviceInfoFromDeviceResponseMessage() 
                    { 
                        IsSucceed = result, 
                        ErrorInfo = error,
                        DeviceInfo = deviceInfo
                    };
                    return response;
                }
                catch { }

                return new GetDeviceInfoFromDeviceResponseMessage() { IsSucceed = false };
            }

            return null;
        }
        #endregion

        #region - Protected functions -
        /// <summary>
        /// Get DeviceInfo
        /// </summary>
        /// <param name="deviceInfo">When get deviceInfo correctly,deviceInfo must assign value;If error, deviceInfo is null</param>
        /// <param name="error">If get deviceInfo error,record the error info to error,else error is null</param>
        /// <returns>If get deviceInfo correctly, result is true,else result is false</returns>
        protected abstract bool GetDeviceInfo(out DeviceInfo deviceInfo, out ParameterAccessError error);
        #endregion
    }
}
