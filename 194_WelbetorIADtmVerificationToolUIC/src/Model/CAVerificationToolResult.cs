/*
 * Verification result type for this device family, overriding how the basic device information
 * model is built from device variables.
 */
using System;
using Welbetor.IA.VerificationTool.Datatypes;
using Welbetor.IA.VerificationTool.UI.Model;

namespace Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.Model
{
    [Serializable]
    public class CAVerificationToolResult : VerificationToolResult
    {
        public override bool MakeDeviceBasicInfoModel(IDeviceVariableManager variables)
        {
            DeviceInfoModel = new CADeviceBasicInformationModel() ;
                CADeviceBasicInfoCreater creater = new CADeviceBasicInfoCreater(variables);
                CADeviceBasicInformationModel model = null;

                // The remote flag comes from this result's FlowSensorType. The creator's flag
                // becomes HasSomeDeviceInfoWrong and is also the return value.
                HasSomeDeviceInfoWrong = creater.CreateCADeviceBasicInfos(out model, FlowSensorType == EnumFlowSensorType.Remote);

            DeviceInfoModel = model;
            return HasSomeDeviceInfoWrong;
        }
    }
}
