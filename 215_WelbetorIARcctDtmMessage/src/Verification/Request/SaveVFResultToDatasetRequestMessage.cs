/*
 * Carries a raw byte array of result data to be saved; KnownType registers DataValue with the
 * serializer for this contract.
 */
using System;
using System.Runtime.Serialization;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.Common.DataTypes;
namespace Welbetor.IA.Rcct.Dtm.Message.Verification.Request
{
    /// <summary>
    /// Represents request message for SaveVFResultToDataset command
    /// </summary>
    [KnownType(typeof(DataValue))]
    [DataContract]
    public class SaveVFResultToDatasetRequestMessage : AdvancedFunctionDtmRequestMessage
    {
        /// <summary>
        /// Sets only the invoke id, so VFResultData stays null until the caller assigns it.
        /// </summary>
        public SaveVFResultToDatasetRequestMessage(Guid invokeId)
            : base(invokeId)
        {
            
        }
        /// <summary>
        /// VF Result Data
        /// </summary>
        [DataMember]
        public byte[] VFResultData { get; set; }
    }
}
