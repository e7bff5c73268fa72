using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct.Dtm.Message.Verification.Response
{
    /// <summary>
    /// FuncId46044 ReadTuHCProPer
    /// </summary>
    [DataContract]
    public sealed class ReadTuHCProPerResponseMessage : AdvancedFunctionDtmResponseMessage
    {
        /// <summary>
        /// Gets or sets the value of TuHC progress percentage
        /// </summary>
        [DataMember]
        public int TuHCProgressPercentage { get; set; }   

        /// <summary>
        /// The flag of success or not
        /// </summary>
        [DataMember]
        public bool IsSuccessed { get; set; }

        /// <summary>
        /// Constructor function
        /// </summary>
        public ReadTuHCProPerResponseMessage(int tuHCProgressPercentage)
        {
            // The percentage is not clamped to a range, and IsSuccessed is left false until
            // assigned.
            this.TuHCProgressPercentage = tuHCProgressPercentage;
        }
    }
}
