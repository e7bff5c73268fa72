/*
 * Request carrying a function id and a modal flag, both set by the constructor behind private
 * setters. isModal is false when the caller omits it.
 */
using System.Runtime.Serialization;
using System.Windows;
using Fdt.Dtm;
using Welbetor.Dds.Hart;
using Welbetor.Dtm.CondensedStatus.Infrastructure;


namespace DeviceDtm.Dtm.Messages
{
    [DataContract]
    public class OpenUiFunctionRequestMessage : DtmRequestMessage
    {
        public OpenUiFunctionRequestMessage(int functionId, bool isModal = false)
        {
            FunctionId = functionId;
            IsModal = isModal;
        }

        [DataMember]
        public int FunctionId
        {
            get;
            private set;
        }

        [DataMember]
        public bool IsModal
        {
            get;
            private set;
        }
    }
}
