/*
 * Data-contract request that carries a symbol id plus a source id and a target id. All three are
 * fixed by the constructor through private setters.
 */
using System.Runtime.Serialization;
using System.Windows;
using Fdt.Dtm;
using Welbetor.Dds.Hart;
using Welbetor.Dtm.CondensedStatus.Infrastructure;
using Fdt.Dtm.Infrastructure.DataTypes;
using Fdt.Dtm.Infrastructure.DtmMessages;

namespace DeviceDtm.Dtm.Messages
{
    [DataContract]
    public class Copy2DdsDataRequestMessage : DtmRequestMessage
    {
        /// <summary>
        /// Note the parameter order: symId comes first, then sourceId, then distId, and distId
        /// becomes TargetDragonXId.
        /// </summary>
        public Copy2DdsDataRequestMessage(uint symId, int sourceId, int distId)
        {
            SourceDragonXId = sourceId;
            TargetDragonXId = distId;
            SymId = symId;
        }

        [DataMember]
        public uint SymId
        {
            get;
            private set;
        }

        [DataMember]
        public int SourceDragonXId
        {
            get;
            private set;
        }

        [DataMember]
        public int TargetDragonXId
        {
            get;
            private set;
        }
    }
}
