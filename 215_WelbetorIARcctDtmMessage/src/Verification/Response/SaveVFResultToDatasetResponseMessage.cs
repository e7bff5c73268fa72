using System.Runtime.Serialization;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.Common.DataTypes;

namespace Welbetor.IA.Rcct.Dtm.Message.Verification.Response
{
    /// <summary>
    /// Represents response message for SaveVFResultToDataset command
    /// </summary>
    [DataContract]
    public class SaveVFResultToDatasetResponseMessage : AdvancedFunctionDtmResponseMessage
    {
        /// <summary>
        /// Specifies if request is sucessful or not
        /// </summary>
        [DataMember]
        public bool IsSuccessed { get; set; }

    }
}
