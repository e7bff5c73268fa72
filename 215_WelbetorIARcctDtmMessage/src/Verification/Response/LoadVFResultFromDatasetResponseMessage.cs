using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct.Dtm.Message.Verification.Response
{
    /// <summary>
    /// FuncId46050 LoadVFResultFromDataset
    /// </summary>
    [KnownType(typeof(DataValue))]
    [DataContract]
    public class LoadVFResultFromDatasetResponseMessage : AdvancedFunctionDtmResponseMessage
    {
        /// <summary>
        /// The flag of success or not
        /// </summary>
        [DataMember]
        public bool IsSuccessed { get; set; }

        /// <summary>
        /// Parameters data
        /// </summary>
        [DataMember]
        public byte[] VFResultData { get; set; }

        /// <summary>
        /// Constructor Function
        /// </summary>
        public LoadVFResultFromDatasetResponseMessage()
        {
        }
    }
}
