/*
 * Builds a DeviceInfo from the device type, revision and device ID that GetDeviceDevRev reads, and
 * gives it to the base get-device-info handler.
 */
namespace Welbetor.IA.Dtm.SELVATRA.Verification.BL.HART.MessageHandlers
{
    using Welbetor.IA.Device.AdvFunc.Datatypes;
    using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
    using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
    using Welbetor.IA.Dtm.Device.AdvFunc.BL.MessageHandlers;
    
    public partial class HartGetDeviceInfoFromDeviceRequestHandler : GetDeviceInfoFromDeviceRequestHandler
    {
        public HartGetDeviceInfoFromDeviceRequestHandler(IFunctionComponentAdaptor componentAdaptor) : base(componentAdaptor)
        {
        }

        /// <summary>
        /// On success this returns true with error null; if GetDeviceDevRev returns false or
        /// anything throws, deviceInfo stays null and error is a COMMUNICATION_ERROR.
        /// </summary>
        protected override bool GetDeviceInfo(out DeviceInfo deviceInfo, out ParameterAccessError error)
        {
            deviceInfo = null;
            error = null;

            try
            {
                string deviceType;  // manufactor device code 
                string deviceRev; // manufactor device rev
                string deviceId;

                // TypeInfo is only built once all three values have been read.
                if (GetDeviceDevRev(out deviceType, out deviceRev, out deviceId))
                {
                    deviceInfo = new DeviceInfo();
                    deviceInfo.DeviceID = deviceId;
                    deviceInfo.TypeInfo = new DeviceTypeInfo();
                    deviceInfo.TypeInfo.DeviceType = deviceType;
                    deviceInfo.TypeInfo.DeviceRev = deviceRev;
                    return true;
                }
            }
            catch
            {

            }

            // Both failure paths end here, so an exception and a plain false read give the same
            // error code.
            error = new ParameterAccessError() { Error = DataAccessError.COMMUNICATION_ERROR, };
            return false;
        }
    }
}
