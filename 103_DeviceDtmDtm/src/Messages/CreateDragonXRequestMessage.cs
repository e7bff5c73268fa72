/*
 * Data-contract request carrying only a function id, which the constructor sets and a private
 * setter keeps read-only afterwards.
 */
using System.Runtime.Serialization;
using System.Windows;
using Fdt.Dtm;
using Welbetor.Dds.Hart;
using Welbetor.Dtm.CondensedStatus.Infrastructure;


namespace DeviceDtm.Dtm.Messages
{
    [DataContract]
    public class CreateDragonXRequestMessage : DtmRequestMessage
    {
        public CreateDragonXRequestMessage(int functionId)
        {
            FunctionId = functionId;
        }

        [DataMember]
        public int FunctionId
        {
            get;
            private set;
        }
    }
}
