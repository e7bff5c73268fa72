using System.Runtime.Serialization;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.Rcct.Dtm.Message.Verification.Response
{
    /// <summary>
    /// Represents response message for ReadCurrentResultNo command
    /// </summary>
    [DataContract]
    public sealed class ReadCurrentResultNoResponseMessage : AdvancedFunctionDtmResponseMessage
    {
        /// <summary>
        /// Represents TUHC Current Result file no
        /// </summary>
        [DataMember]
        public int TuHCCurrentResultNumber { get; set; }
        /// <summary>
        /// Specifies if request is sucessful or not
        /// </summary>
        [DataMember]
        public bool IsSuccessed { get; set; }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="tuHCCurrentResultNumber"></param>
        public ReadCurrentResultNoResponseMessage(int tuHCCurrentResultNumber)
        {
            // IsSuccessed is not set by this constructor and stays false unless the sender assigns
            // it.
            TuHCCurrentResultNumber = tuHCCurrentResultNumber;
        }

    }
}
