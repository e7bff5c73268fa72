using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using System.Collections;
using System.Runtime.Serialization;
using Welbetor.IA.Rcct.Common;


namespace Welbetor.IA.Rcct.Dtm.Message.BackupRestore.Response
{
    /// <summary>
    /// Deviceid 50001 BackupParametersResponse
    /// </summary>
    [KnownType(typeof(BackupParametersData))]
    [KnownType(typeof(BitArray))]
    [DataContract]
    public sealed class BackupParametersResponse : AdvancedFunctionDtmResponseMessage
    {
        /// <summary>
        /// Constructor Function
        /// </summary>
        /// <param name="isSuccess"></param>
        public BackupParametersResponse(bool isSuccess)
        {
           // Details and BackupData stay null until set; a caller should check IsSucessuful before
           // reading BackupData, since a failed backup may leave it null. BitArray is listed as a
           // known type for content inside the backup data.
           this.IsSucessuful = isSuccess;
        }
        
        /// <summary>
        /// Gets or sets whether back up succeed 
        /// </summary>
        [DataMember]
        public bool IsSucessuful { get; set; }

        /// <summary>
        /// Gets or sets the details infomation of backup error
        /// </summary>
        [DataMember]
        public string Details { get; set; }

        /// <summary>
        /// Gets or sets the backup data
        /// </summary>
        [DataMember]
        public BackupParametersData BackupData { get; set; }
    }
}
