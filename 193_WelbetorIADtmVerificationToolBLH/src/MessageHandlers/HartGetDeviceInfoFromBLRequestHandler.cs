/*
 * Answers device-type-info requests by asking an injected IGetDeviceTypeInfo source for its info
 * and wrapping the result in a response message. Any other request type, or a missing source,
 * yields null instead of a response.
 */
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.Device.AdvFunc.BL;
using Welbetor.IA.VerificationTool.Datatypes.Messages;

namespace Welbetor.IA.Dtm.VerificationTool.BL.HART.MessageHandlers
{
    public interface IGetDeviceTypeInfo
    {
        Welbetor.IA.Device.AdvFunc.Datatypes.DeviceTypeInfo GetInfo();
    }

    public class HartGetDeviceInfoFromBLRequestHandler : AdvFuncMessageRequestHandler
    {
        private IGetDeviceTypeInfo deviceInfo;

        /// <summary>
        /// The source may be null, in which case ProcessDtmMessage never builds a response.
        /// </summary>
        public HartGetDeviceInfoFromBLRequestHandler(IGetDeviceTypeInfo info)
        {
            deviceInfo = info;
        }

        public override AdvanceFunctionResponseMessage ProcessDtmMessage(AdvanceFunctionRequestMessage requestMessage)
        {
            if (requestMessage is GetDeviceTypeInfoFromBLRequestMessage && deviceInfo != null)
            {
                return new GetDeviceTypeInfoFromBLResponseMessage() { TypeInfo = deviceInfo.GetInfo() };
            }

            return null;
        }
    }
}
