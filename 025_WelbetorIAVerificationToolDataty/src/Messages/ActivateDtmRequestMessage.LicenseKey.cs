using System;
using System.Runtime.Serialization;

namespace Welbetor.IA.VerificationTool.Datatypes.Messages
{
    /// <summary>
    /// Request Message to Activate DTM
    /// </summary>
    [DataContract]
    public partial class ActivateDtmRequestMessage : VerificationToolRequestMessage
    {
        /// <summary>
        /// Gets the license key.
        /// </summary>
        /// <value>
        /// The license key.
        /// </value>
        [DataMember(IsRequired = true)]
        public string LicenseKey { get; private set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="ActivateDtmRequestMessage"/> class.
		/// </summary>
		/// <param name="invokeId">The anterior invoke identifier.</param>
		/// <param name="licenseKey">The license key.</param>
		public ActivateDtmRequestMessage(Guid invokeId, String licenseKey)
        {
            // invokeId is accepted but never stored, so it does not reach the base message.
            this.LicenseKey = licenseKey;
        }
    }
}
