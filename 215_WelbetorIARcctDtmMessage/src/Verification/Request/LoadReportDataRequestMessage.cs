/*
 * Asks to load one stored report chosen by a result number, optionally with enhanced results.
 */
using System;
using System.Runtime.Serialization;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.Common.DataTypes;

namespace Welbetor.IA.Rcct.Dtm.Message.Verification.Request
{
    /// <summary>
    /// Represents request message for LoadReportData command
    /// </summary>
    [DataContract]
    public sealed class LoadReportDataRequestMessage : AdvancedFunctionDtmRequestMessage
    {
        /// <summary>
        /// isEnhancedResultEnabled defaults to false, so a call such as (id, 3) asks for result
        /// number 3 without enhanced results.
        /// </summary>
        public LoadReportDataRequestMessage(Guid invokeId, int tuHCCurrentResultNumber, bool isEnhancedResultEnabled = false)
            : base(invokeId)
        {
            this.TuHCCurrentResultNumber = tuHCCurrentResultNumber;
            this.IsEnhancedResultEnabled = isEnhancedResultEnabled;
        }
        /// <summary>
        /// Enhanced Result Flag
        /// </summary>
        [DataMember]
        public bool IsEnhancedResultEnabled { get; set; }
        /// <summary>
        /// File id to load
        /// </summary>
        [DataMember]
        public int TuHCCurrentResultNumber
        {
            // The public setter lets the result number be changed after construction.
            get;
            set;
        }
    }
}
