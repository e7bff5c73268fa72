using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using System;
using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct.Dtm.Message.Verification.Request
{
    /// <summary>
    /// FuncId46032 ActivateDtm
    /// </summary>
    [DataContract]
    public sealed class ActivateDtmRequestMessage : AdvancedFunctionDtmRequestMessage
    {
        /// <summary>
        /// Gets or sets license key
        /// </summary>
        [DataMember(IsRequired = true)]
        public string LicenseKey { get; private set; }

        /// <summary>
        /// Constructor method
        /// </summary>
        /// <param name="invokeId">message unique id</param>
        /// <param name="licenseKey">license key</param>
        public ActivateDtmRequestMessage(Guid invokeId, string licenseKey)
            : base(invokeId)
        {
            // LicenseKey is IsRequired, so a null key makes serialization fail; an empty string is
            // passed through unchecked.
            this.LicenseKey = licenseKey;
        }
    }
}
