/*
 * Data-contract request whose only declared member is FunctionId, with a private setter. Its
 * constructor takes no arguments.
 */
using System.Runtime.Serialization;
using System.Windows;
using Fdt.Dtm;
using Welbetor.Dds.Hart;
using Welbetor.Dtm.CondensedStatus.Infrastructure;


namespace DeviceDtm.Dtm.Messages
{
    [DataContract]
    public class GetCondensedStatusConfigDataRequestMessage : DtmRequestMessage
    {
        public GetCondensedStatusConfigDataRequestMessage()
        {

        }

        [DataMember]
        public int FunctionId
        {
            get;
            private set;
        }
    }
}
