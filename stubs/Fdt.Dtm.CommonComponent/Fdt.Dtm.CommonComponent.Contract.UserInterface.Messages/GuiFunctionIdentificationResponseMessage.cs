// Stand-in for the FDT 2 Common Components type Fdt.Dtm.CommonComponent.Contract.UserInterface.Messages.GuiFunctionIdentificationResponseMessage: the answer to GuiFunctionIdentificationRequestMessage; a DTM registers it as a known user interface message type.
using System.Runtime.Serialization;

namespace Fdt.Dtm.CommonComponent.Contract.UserInterface.Messages
{
    [DataContract]
    public class GuiFunctionIdentificationResponseMessage : DtmResponseMessage
    {
        public GuiFunctionIdentificationResponseMessage()
            : base(true)
        {
        }
    }
}
