using System.Runtime.Serialization;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.Common.DataTypes;

namespace Welbetor.IA.Rcct.Dtm.Message.Verification.Response
{
    /// <summary>
    /// Represents response message to CheckTuHCAlarm command 
    /// </summary>
    [DataContract]
    public class CheckTuHCAlarmResponseMessage : AdvancedFunctionDtmResponseMessage
    {
        /// <summary>
        /// Request successful status
        /// </summary>
        [DataMember]
        public bool IsSuccessed { get; set; }

        /// <summary>
        /// Tuhc Alarm status
        /// </summary>
        [DataMember]
        public int TuHCAlarm { get; set; }


    }
}
