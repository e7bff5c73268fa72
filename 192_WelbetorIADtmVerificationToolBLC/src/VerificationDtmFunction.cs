/*
 * Concrete verification function for device type 371E, revision 1. It takes all its tables and
 * handlers from DeviceVerificationDtmFunction and adds only the device identity and a request
 * filter.
 */
using Welbetor.IA.Dtm.AdvFunc.Comm;
using Welbetor.IA.Dtm.Device.AdvFunc;
using Welbetor.IA.Dtm.Device.AdvFunc.DA.HART;
using Welbetor.IA.Dtm.Device.AdvFunc.DA.HART.Parameters;
using Welbetor.IA.Dtm.VerificationTool.BL.CA.HART.Parameters;
using Welbetor.IA.Dtm.VerificationTool.BL.HART;
using Welbetor.IA.Device.AdvFunc.Datatypes;

namespace Welbetor.IA.Dtm.VerificationTool.BL.CA.HART
{
    public class VerificationDtmFunction : DeviceVerificationDtmFunction
    {
        public override DeviceTypeInfo GetInfo()
        {
            // Type and revision are fixed strings, so this function reports the same identity
            // whatever device is connected.
            return new DeviceTypeInfo { DeviceType = "371E", DeviceRev = "1"};
        }

        /// <summary>
        /// Takes only the advanced-function requests; any other request gives null and is dropped.
        /// </summary>
        protected override Welbetor.IA.Dtm.Device.AdvFunc.Datatypes.AdvFuncDtmRequestMessage CheckDtmRequestMessage(Fdt.Dtm.DtmRequestMessage request)
        {
            return request as Welbetor.IA.Dtm.Device.AdvFunc.Datatypes.AdvFuncDtmRequestMessage;
        }
    }
}
