using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using System;
using System.Runtime.Serialization;
using Welbetor.IA.Rcct.Common;


namespace Welbetor.IA.Rcct.Dtm.Message.BackupRestore.Request
{
    /// <summary>
    /// Deviceid 50001 BackupToFileRequest
    /// </summary>
    [DataContract]
    public sealed class BackupToFileRequest : AdvancedFunctionDtmRequestMessage
    {
        /// <summary>
        /// Constructor Function
        /// </summary>
        /// <param name="invokeId"></param>
        /// <param name="filepath"></param>
        /// <param name="backupDataToWrite"></param>
        public BackupToFileRequest(Guid invokeId, string filepath, BackupParametersData backupDataToWrite)
            : base(invokeId)
        {
            // The file path and backup data are stored without validation; the one-argument
            // constructor leaves both null, and both have public setters for filling later.
            this.TargetFilePath = filepath;
            this.BackupData = backupDataToWrite;
        }

        /// <summary>
        /// Constructor Function
        /// </summary>
        /// <param name="invokeId"></param>
        public BackupToFileRequest(Guid invokeId)
            : base(invokeId)
        {
        }

        /// <summary>
        /// Gets or sets the target path for backup
        /// </summary>
        [DataMember]
        public string TargetFilePath { get; set; }

        /// <summary>
        /// Gets or sets the back up Data
        /// </summary>
        [DataMember]
        public BackupParametersData BackupData { get; set; }
    }
}
