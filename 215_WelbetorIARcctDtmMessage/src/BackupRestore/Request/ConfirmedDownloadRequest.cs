using System;
using System.Runtime.Serialization;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.Common.DataTypes;

namespace Welbetor.IA.Rcct.Dtm.Message.BackupRestore.Request
{
    /// <summary>
    /// Represents dtm request message to ConfirmedDowload
    /// </summary>
    [DataContract]
    public sealed class ConfirmedDownloadRequest : AdvancedFunctionDtmRequestMessage
    {
        /// <summary>
        /// Only the invoke id is set; the file location and both outputs must be assigned
        /// afterwards.
        /// </summary>
        public ConfirmedDownloadRequest(Guid invokeId ) : base(invokeId)
        {
           
        }
        /// <summary>
        /// Gets Backup File location
        /// </summary>
        [DataMember]
        public string BackupFileLocation { get; set; }
        /// <summary>
        /// Gets the Selected Output-1
        /// </summary>
        [DataMember]
        public OutputType SelectedOutput1 { get; set; }
        /// <summary>
        /// Gets the selected Output-2
        /// </summary>
        [DataMember]
        public OutputType SelectedOutput2 { get; set; }
    }
}
