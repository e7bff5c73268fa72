/*
 * Response that carries a success flag and the read verification result as a raw byte array. The
 * array stays null unless the sender assigns it.
 */
using Fdt.Dtm.DataAccess;
using System.Runtime.Serialization;

namespace Welbetor.IA.VerificationTool.Datatypes.Messages
{
    [DataContract]
    public class VerificationResultReadResponseMessage : VerificationToolResponseMessage
    {
        [DataMember]
        public bool IsSucceed
        {
            set;
            get;
        }

        [DataMember]
        public byte[] BinaryValue
        {
            set;
            get;
        }
    }
}
