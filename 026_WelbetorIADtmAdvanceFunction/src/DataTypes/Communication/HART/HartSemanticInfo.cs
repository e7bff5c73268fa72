/*
 * Semantic info for HART that locates a value inside a command's response by start byte, start bit
 * and length. It can also list related parameters. The command and the three location values are
 * fixed by the constructor and read-only, while RelatedParams remains settable.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Welbetor.IA.Dtm.AdvanceFunction.DataTypes.Communication.HART
{
    [DataContract]
    public class HartSemanticInfo : SemanticInfo
    {
        /// <summary>
        /// The private fields themselves are the data members, so renaming a field changes the
        /// serialized contract.
        /// </summary>
        [DataMember(IsRequired = true)]
        byte command = 0;

        [DataMember(IsRequired = true)]
        uint startByte = 0;

        [DataMember(IsRequired = true)]
        uint startBit = 0;

        [DataMember(IsRequired = true)]
        uint length = 0;

        /// <summary>
        /// The statrt byte of response 
        /// </summary>
        public uint StartByte
        {
            get
            {
                return this.startByte;
            }
        }

        /// <summary>
        /// the start bit of response
        /// </summary>
        public uint StartBit
        {
            get
            {
                return this.startBit;
            }
        }


        /// <summary>
        /// The command no.
        /// </summary>
        public byte Command
        {
            get
            {
                return this.command;
            }
        }

        /// <summary>
        /// the response length
        /// </summary>
        public uint Length
        {
            get
            {
                return this.length;
            }
        }

        /// <summary>
        /// Marked required, so incoming data must contain this member even when it holds no list.
        /// The four-argument constructor leaves it null.
        /// </summary>
        [DataMember(IsRequired = true)]
        public IEnumerable<Parameter> RelatedParams { get; set; }
        /// <summary>
        /// Chains to the five-argument constructor with no related parameters.
        /// </summary>
        public HartSemanticInfo(byte commandNo, uint startByte, uint startBit, uint length) : this(commandNo,startByte,startBit,length,null)
        {
        }

        /// <summary>
        /// Stores the values as given, with no range check against each other or against the
        /// command's response size.
        /// </summary>
        public HartSemanticInfo(byte commandNo, uint startByte, uint startBit, uint length, IEnumerable<Parameter> relatedParameters)
        {
            this.command = commandNo;
            this.startByte = startByte;
            this.startBit = startBit;
            this.length = length;
            this.RelatedParams = relatedParameters;
        }
    }
}
