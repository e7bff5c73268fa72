using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct.Dtm.Message.Verification.Response
{
    /// <summary>
    /// Dvice information properties
    /// </summary>
    [DataContract]
    public sealed class DeviceInformation
    {
        /// <summary>
        /// Gets or sets tag
        /// </summary>
        [DataMember]
        public string Tag { get; private set; }
        
        /// <summary>
        /// Gets or sets deviceId
        /// </summary>
        [DataMember]
        public string DeviceId { get; private set; }

        /// <summary>
        /// Gets or sets vendor
        /// </summary>
        [DataMember]
        public string Vendor { get; private set; }

        /// <summary>
        /// Gets or sets model
        /// </summary>
        [DataMember]
        public string Model { get; private set; }

        /// <summary>
        /// Constructor function
        /// </summary>
        /// <param name="tag"></param>
        /// <param name="deviceId"></param>
        /// <param name="vendor"></param>
        /// <param name="model"></param>
        public DeviceInformation(string tag, string deviceId, string vendor, string model)
        {
            // All four strings are stored as given, and null is allowed; the private setters mean
            // these values can change only through this constructor or through deserialization.
            this.Tag = tag;
            this.DeviceId = deviceId;
            this.Vendor = vendor;
            this.Model = model;
        }
    }
}
