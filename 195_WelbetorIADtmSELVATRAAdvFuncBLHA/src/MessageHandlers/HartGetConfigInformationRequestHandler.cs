/*
 * Answers a configuration-folder request by reading the device type, revision and ID in one
 * adaptor call and building a relative path from them. GetConfigInformation owns the error
 * reporting. GetDeviceDevRev only reads, converts and formats the three values, and any exception
 * it throws is caught by the caller and turned into DeviceDataAccessFail.
 */
using Welbetor.IA.Device.AdvFunc.Datatypes;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Device.AdvFunc.Datatypes.Utility;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.Device.AdvFunc.BL.MessageHandlers;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using System.Collections.Generic;

namespace Welbetor.IA.Dtm.SELVATRA.AdvFunc.BL.HART.MessageHandlers
{
    public class HartGetConfigInformationRequestHandler : GetConfigInformationRequestHandler
    {
        public HartGetConfigInformationRequestHandler(IFunctionComponentAdaptor componentAdaptor) : base(componentAdaptor)
        {

        }

        protected override bool GetConfigInformation(out ConfigFolderInfo configInfo, out ParameterAccessError error)
        {
            configInfo = null;
            error = null;
            try
            {
                // configInfo is created before the read, so on failure the caller still receives a
                // non-null object whose RelativePath was never set; callers must check the return
                // value, not configInfo.
                configInfo = new ConfigFolderInfo();
                var deviceType = "HART";
                var subDeviceType = "000037";

                var devType = string.Empty;
                var devRev = string.Empty;
                var devId = string.Empty;
                if (GetDeviceDevRev(out devType, out devRev, out devId))
                {
                   // With devRev "03", for example, the path becomes
                   // Config\HART\000037\<devType>\03.
                   configInfo.RelativePath = string.Format("Config\\{0}\\{1}\\{2}\\{3}", deviceType, subDeviceType, devType, devRev);
                   return true;
                }
             
            }
            catch
            {
            }
            // Reached when the read reports failure or when any step throws, such as a missing
            // response entry or a revision that is not a decimal number.
            error = new ParameterAccessError() { Error = DataAccessError.DeviceDataAccessFail };
            return false;
        }
        private bool GetDeviceDevRev(out string devType, out string devRev, out string devId)
        {
            var paramIds = new List<string>() { "DeviceType", "DevRev", "DeviceID" };
            List<ReadParameterResponseInfo> responseInfos = null;
            // Find returns null for an ID the response lacks, which makes the property access
            // below throw; that exception is caught in GetConfigInformation.
            if (ComponentAdaptor.ReadParameter(paramIds, out responseInfos))
            {
                var responseInfo_1 = responseInfos.Find(r => r.Id == "DeviceType");
                var responseInfo_2 = responseInfos.Find(r => r.Id == "DevRev");
                var responseInfo_3 = responseInfos.Find(r => r.Id == "DeviceID");

                var param_1 = DataValueConverter.ConvertToDataValue(responseInfo_1.Value, Datatype.ASCIIString, 1, false);//devtype
                var param_2 = DataValueConverter.ConvertToDataValue(responseInfo_2.Value, Datatype.ASCIIString, 4, false);//devrev
                var param_3 = DataValueConverter.ConvertToDataValue(responseInfo_3.Value, Datatype.ASCIIString, 4, false);
                devType = string.Format("{0:X4}", (param_1 as StringValue).Value);
                // The revision text is parsed as decimal and written as at least two uppercase hex
                // digits, so "10" becomes "0A". The ID likewise becomes at least six digits, with
                // "255" giving "0000FF".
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
