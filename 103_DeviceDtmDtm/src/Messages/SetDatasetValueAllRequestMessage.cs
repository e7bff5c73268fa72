/*
 * Batch request that bundles a list of single dataset set requests into one message, paired with a
 * response that adds no fields.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DeviceDtm.Dtm.Messages
{
    /// <summary>
    /// datasetの一括設定リクエスト
    /// </summary>
    [DataContract]
    public class SetDatasetValueAllRequestMessage : Fdt.Dtm.DtmRequestMessage
    {
        /// <summary>
        /// The list reference is kept as passed, so later changes the caller makes to it show
        /// through Variables.
        /// </summary>
        public SetDatasetValueAllRequestMessage(List<SetDatasetValueRequestMessage> variables)
        {
            this.Variables = variables;
        }

        [DataMember]
        public List<SetDatasetValueRequestMessage> Variables { get; private set; }
    }

    /// <summary>
    /// datasetの一括設定レスポンス
    /// </summary>
    [DataContract]
    public class SetDatasetValueAllResponseMessage : Fdt.Dtm.DtmResponseMessage
    {
        
    }

}
