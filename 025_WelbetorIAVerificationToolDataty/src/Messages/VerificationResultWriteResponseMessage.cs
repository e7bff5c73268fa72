/*
 * Response that carries only a success flag for a result write, plus the inherited error
 * information.
 */
using Fdt.Dtm.DataAccess;
using System.Runtime.Serialization;

namespace Welbetor.IA.VerificationTool.Datatypes.Messages
{
    [DataContract]
    public class VerificationResultWriteResponseMessage : VerificationToolResponseMessage
    {
        [DataMember]
        public bool IsSucceed
        {
            set;
            get;
        }
    }
}
