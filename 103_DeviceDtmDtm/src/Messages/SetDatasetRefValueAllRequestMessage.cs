/*
 * Batch request that bundles a list of single dataset-reference set requests into one message,
 * paired with a response that adds no fields.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DeviceDtm.Dtm.Messages
{
    /// <summary>
    /// datasetRefの一括設定リクエスト
    /// </summary>
    [DataContract]
    public class SetDatasetRefValueAllRequestMessage : Fdt.Dtm.DtmRequestMessage
    {
        /// <summary>
        /// The list reference is kept as passed, so later changes the caller makes to it show
        /// through Variables.
        /// </summary>
        public SetDatasetRefValueAllRequestMessage(List<SetDatasetRefValueRequestMessage> variables)
        {
            this.Variables = variables;
        }

        [DataMember]
        public List<SetDatasetRefValueRequestMessage> Variables { get; private set; }
    }

    /// <summary>
    /// datasetRefの一括設定レスポンス
    /// </summary>
    [DataContract]
    public class SetDatasetRefValueAllResponseMessage : Fdt.Dtm.DtmResponseMessage
    {

    }

}
