using System.Runtime.Serialization;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.Common.DataTypes;

namespace Welbetor.IA.Rcct.Dtm.Message.Verification.Response
{
    /// <summary>
    /// Represents response message for ReadTuHCRetryNumber command
    /// </summary>
    [DataContract]
    public class ReadTuHCRetryNumberResponseMessage:AdvancedFunctionDtmResponseMessage
    {
        /// <summary>
        /// Specifies if request is successful or not
        /// </summary>
        [DataMember]
        public bool IsSuccessed { get; set; }

        /// <summary>
        /// Represents the TUHC retry number
        /// </summary>
        [DataMember]
        public uint TuHCRetryNumber { get; set; }
    }
}
