using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct.Dtm.Message.Verification.Response
{
    /// <summary>
    /// FuncId46042 WriteTuHCEnabled
    /// </summary>
    [DataContract]
    public class WriteTuHCEnabledResponsetMessage : AdvancedFunctionDtmResponseMessage
    {
        /// <summary>
        /// The flag of success or not
        /// </summary>
        [DataMember]
        public bool IsSuccessed { get; set; }

        /// <summary>
        /// Constructor Function
        /// </summary>
        public WriteTuHCEnabledResponsetMessage()
        {
        }
    }
}
