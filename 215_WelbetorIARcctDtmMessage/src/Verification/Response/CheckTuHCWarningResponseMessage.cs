using System.Runtime.Serialization;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.Common.DataTypes;

namespace Welbetor.IA.Rcct.Dtm.Message.Verification.Response
{
    /// <summary>
    /// Represents response message to CheckTuHCWarning command 
    /// </summary>
    [DataContract]
    public class CheckTuHCWarningResponseMessage : AdvancedFunctionDtmResponseMessage
    {
        /// <summary>
        /// Request successful status
        /// </summary>
        [DataMember]
        public bool IsSuccessed { get; set; }

        /// <summary>
        /// Tuhc Warning status
        /// </summary>
        [DataMember]
        public int TuHCWarning { get; set; }


    }
}
