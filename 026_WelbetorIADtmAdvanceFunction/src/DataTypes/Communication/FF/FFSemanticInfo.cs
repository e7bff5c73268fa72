/*
 * Semantic info for Foundation Fieldbus that ties a parameter to an index and sub-index pair. Both
 * are fixed by the constructor and exposed read-only.
 */
using System;
using System.Runtime.Serialization;

namespace Welbetor.IA.Dtm.AdvanceFunction.DataTypes.Communication.FF
{
    [DataContract]
    public class FFSemanticInfo : SemanticInfo
    {
        /// <summary>
        /// The private fields themselves are serialized and marked required, so incoming data must
        /// contain both.
        /// </summary>
        [DataMember(IsRequired = true)]
        uint index = 0;

        [DataMember(IsRequired = true)]
        uint subIndex = 0;

        public uint Index
        {
            get { return index; }
        }

        public uint SubIndex
        {
            get { return subIndex; }
        }

        public FFSemanticInfo(uint index, uint subIndex)
        {
            this.index = index;
            this.subIndex = subIndex;
        }
    }
}
