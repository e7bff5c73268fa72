namespace Welbetor.IA.Dtm.SELVATRA.Verification.BL.HART.MessageHandlers
{
    using System.Collections.Generic;
    using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
    using Welbetor.IA.Device.AdvFunc.Datatypes.Utility;
    using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

    /// <summary>
    /// Device identity half of the get device info from device request handler.
    /// </summary>
    public partial class HartGetDeviceInfoFromDeviceRequestHandler
    {
        /// <summary>
        /// Reads the three identity values in one request, the way the SELVATRA configuration
        /// information handler does: device type as "{0:X4}", revision as two and device id as six
        /// hex digits. A missing id throws, which the caller catches.
        /// </summary>
        private bool GetDeviceDevRev(out string devType, out string devRev, out string devId)
        {
            var paramIds = new List<string>() { "DeviceType", "DevRev", "DeviceID" };
            List<ReadParameterResponseInfo> responseInfos = null;
            if (ParameterAccessor.ReadParameter(paramIds, out responseInfos))
            {
                var responseInfo_1 = responseInfos.Find(r => r.Id == "DeviceType");
                var responseInfo_2 = responseInfos.Find(r => r.Id == "DevRev");
                var responseInfo_3 = responseInfos.Find(r => r.Id == "DeviceID");

                var param_1 = DataValueConverter.ConvertToDataValue(responseInfo_1.Value, Datatype.ASCIIString, 1, false);
                var param_2 = DataValueConverter.ConvertToDataValue(responseInfo_2.Value, Datatype.ASCIIString, 4, false);
                var param_3 = DataValueConverter.ConvertToDataValue(responseInfo_3.Value, Datatype.ASCIIString, 4, false);
                devType = string.Format("{0:X4}", (param_1 as StringValue).Value);
                devRev = string.Format("{0:X2}", uint.Parse((param_2 as StringValue).Value));
                devId = string.Format("{0:X6}", uint.Parse((param_3 as StringValue).Value));
                return true;
            }

            devType = string.Empty;
            devRev = string.Empty;
            devId = string.Empty;
            return false;
        }
    }
}
