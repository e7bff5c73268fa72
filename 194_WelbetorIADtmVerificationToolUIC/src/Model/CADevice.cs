/*
 * Decides whether a device is supported: a DeviceInfo matches only when TypeInfo is set and its
 * DeviceType is exactly "371E".
 */
using Welbetor.IA.Device.AdvFunc.Datatypes;
using Welbetor.IA.VerificationTool.UI.Model;

namespace Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.Model
{
    public class CADevice:IMatchDevice
    {
        public  bool IsMatchDevice(DeviceInfo devInfo)
        {
 	        return devInfo.TypeInfo!=null && devInfo.TypeInfo.DeviceType == "371E";
        }
    }
}
