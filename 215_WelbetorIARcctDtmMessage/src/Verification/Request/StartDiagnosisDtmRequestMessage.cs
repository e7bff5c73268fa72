/*
 * Starts a diagnosis, with a flag for enhanced results that one constructor sets and the other
 * leaves off.
 */
using System;
using System.Runtime.Serialization;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.Common.DataTypes;

namespace Welbetor.IA.Rcct.Dtm.Message.Verification.Request
{
    /// <summary>
    /// Represents dtm request message to StartDiagnosis
    /// </summary>
    [DataContract]
    public sealed class StartDiagnosisDtmRequestMessage : AdvancedFunctionDtmRequestMessage
    {
        /// <summary>
        /// Leaves IsEnhancedResultEnabled false, the bool default, which matches passing false to
        /// the other constructor.
        /// </summary>
        public StartDiagnosisDtmRequestMessage(Guid invokeId)
            : base(invokeId)
        {

        }
        public StartDiagnosisDtmRequestMessage(Guid invokeId, bool isEnhancedResultEnabled)
            : base(invokeId)
        {
            this.IsEnhancedResultEnabled = isEnhancedResultEnabled;
        }
        /// <summary>
        /// Enhanced Result Flag
        /// </summary>
        [DataMember]
        public bool IsEnhancedResultEnabled { get; set; }  
    }
}
