/*
 * Supplies device information to the verification context through IDeviceTypeInfoParser. Each call
 * returns a new DeviceInfo whose device type is the fixed string "371E", whatever component was
 * passed in.
 */
using Fdt.Dtm.CommonComponent.Contract.UserInterface;
using Welbetor.IA.Device.AdvFunc.Datatypes;
using Welbetor.IA.VerificationTool.UI;

namespace Welbetor.IA.Dtm.VerificationTool.UI.CA.HART
{
    public class DeviceTypeInfoParser:IDeviceTypeInfoParser
    {
        private IUserInterfaceFunctionComponent uiFunctionComponent;

        public DeviceTypeInfoParser(IUserInterfaceFunctionComponent functionComponent)
        {
            this.uiFunctionComponent = functionComponent;
        }
        public DeviceInfo GetDeviceInfoFromDTMUI()
        {
            return new DeviceInfo() 
            { 
                TypeInfo = new DeviceTypeInfo()
                { DeviceType = "371E" } 
            };
        }


    }
}
