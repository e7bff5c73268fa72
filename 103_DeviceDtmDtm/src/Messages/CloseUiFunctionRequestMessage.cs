/*
 * Data-contract request that carries a function id, an invoke id and an all-UI flag, all set by
 * the constructor. isAllUi is false when omitted.
 */
using System.Runtime.Serialization;
using System.Windows;
using Fdt.Dtm;
using Welbetor.Dds.Hart;
using Welbetor.Dtm.CondensedStatus.Infrastructure;
using Fdt.Dtm.Infrastructure.DataTypes;

namespace DeviceDtm.Dtm.Messages
{
    [DataContract]
    public class CloseUiFunctionRequestMessage : DtmRequestMessage
    {
        public CloseUiFunctionRequestMessage(int functionId, Fdt.InvokeId invokeId, bool isAllUi = false)
        {
            FunctionId = functionId;
            InvokeId = invokeId;
            IsAllUi = isAllUi;
        }

        [DataMember]
        public int FunctionId
        {
            get;
            private set;
        }

        /// <summary>
        /// Unlike the other two members, InvokeId has a public setter, so it can be changed after
        /// construction.
        /// </summary>
        [DataMember]
        public Fdt.InvokeId InvokeId
        {
            get;
            set;
        }

        [DataMember]
        public bool IsAllUi
        {
            get;
            private set;
        }
    }
}
