/*
 * Serializable basic-information model that adds one extra row, MeasureMode, which
 * CADeviceBasicInfoCreater fills in.
 */
using System;
using Welbetor.IA.VerificationTool.Datatypes;

namespace Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.Model
{
    [Serializable]
    public class CADeviceBasicInformationModel : DeviceBasicInformationModel
    {
        public DeviceInfoModel MeasureMode
        {
            get;
            set;
        }
    }
}
