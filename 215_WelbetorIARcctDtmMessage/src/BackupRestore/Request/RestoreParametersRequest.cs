using System;
using System.Runtime.Serialization;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Common.DataTypes;

namespace Welbetor.IA.Rcct.Dtm.Message.BackupRestore.Request
{
    /// <summary>
    /// Represents dtm request message to Restore prameters
    /// </summary>
    [DataContract]
    public sealed class RestoreParametersRequest : AdvancedFunctionDtmRequestMessage
    {
        /// <summary>
        /// The path is not checked here; the restore target selects which parameters are restored
        /// from the file.
        /// </summary>
        public RestoreParametersRequest(Guid invokeId, string filepath, BackupScope restoreTarget)
            : base(invokeId)
        {
            this.TargetFilePath = filepath;
            this.RestoreTarget = restoreTarget;
        }
        /// <summary>
        /// Gets the  File path to restore
        /// </summary>
        [DataMember]
        public string TargetFilePath { get; private set; }
        /// <summary>
        /// Gets the Restore Scope
        /// </summary>
        [DataMember]
        public BackupScope RestoreTarget { get; private set; }
    }
}
