using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.Datatypes.Messages
{
    /// <summary>
    /// Represents the response to a SetPhysicalPropertySetupInfoRequestMessage
    /// </summary>
    [DataContract]
    public class SetPhysicalPropertySetupInfoResponseMessage : FcwResponseMessage
    {
        /// <summary>
        /// Get/Set ResultInfo
        /// </summary>
        [DataMember]
        public FcwResultInfo ResultInfo { get; set; }
    }
}
