using System;
using System.Runtime.Serialization;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.Common.DataTypes;
using Welbetor.IA.Rcct.Common;

namespace Welbetor.IA.Rcct.Dtm.Message.BackupRestore.Request
{
    /// <summary>
    /// Represents dtm request message to BackupPrameters
    /// </summary>
    [DataContract]
    public sealed class BackupParametersRequest : AdvancedFunctionDtmRequestMessage
    {
        /// <summary>
        /// The scope chooses which parameters go into the backup.
        /// </summary>
        public BackupParametersRequest(Guid invokeId, BackupScope backupScope) : base(invokeId)
        {
            this.BackupScope = backupScope;
        }
        /// <summary>
        /// Gets the Backup Scope
        /// </summary>
        [DataMember]
        public BackupScope BackupScope { get; private set; }
    }
}
