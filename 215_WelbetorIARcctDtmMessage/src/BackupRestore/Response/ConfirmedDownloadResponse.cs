using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct.Dtm.Message.BackupRestore.Response
{
	#region ConfirmedDownloadResponse
	/// <summary>
	/// Outcome of a confirmed download. Details stays null unless assigned.
	/// </summary>
	[DataContract]
    public sealed class ConfirmedDownloadResponse
        : AdvancedFunctionDtmResponseMessage
	{
        public ConfirmedDownloadResponse(bool isSuccess)
		{
            this.IsSucessuful = isSuccess;
		}
        /// <summary>
        /// Gets or sets a value indicating whether this instance is sucessuful.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is sucessuful; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool IsSucessuful { get; set; }
        /// <summary>
        /// Gets or sets the details.
        /// </summary>
        /// <value>
        /// The details.
        /// </value>
        [DataMember]
        public string Details { get; set; }
	}
	#endregion
}
