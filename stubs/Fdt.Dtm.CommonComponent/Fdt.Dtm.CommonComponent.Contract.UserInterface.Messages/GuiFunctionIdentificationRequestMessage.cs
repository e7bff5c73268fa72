// Stand-in for the FDT 2 Common Components type Fdt.Dtm.CommonComponent.Contract.UserInterface.Messages.GuiFunctionIdentificationRequestMessage: the message by which a user interface asks the device model which function it was opened for; a DTM registers it as a known user interface message type.
using System.Runtime.Serialization;

namespace Fdt.Dtm.CommonComponent.Contract.UserInterface.Messages
{
    [DataContract]
    public class GuiFunctionIdentificationRequestMessage : DtmRequestMessage
    {
        public GuiFunctionIdentificationRequestMessage()
            : base(true)
        {
        }
    }
}
