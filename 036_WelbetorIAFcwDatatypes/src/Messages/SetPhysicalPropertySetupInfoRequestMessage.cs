using System.Runtime.Serialization;
using Welbetor.IA.Fcw.Datatypes.FluidPhysicalPropertySetup;

namespace Welbetor.IA.Fcw.Datatypes.Messages
{
    /// <summary>
    /// Represents a message to set the PhysicalPropertySetupInfo
    /// </summary>
    [DataContract]
    [KnownType(typeof(FluidPhysicalPropertySetupInitInfo))]
    public class SetPhysicalPropertySetupInfoRequestMessage : FcwRequestMessage
    {
        /// <summary>
        /// Get/Set PhysicalPropertySetupInfo
        /// </summary>
        [DataMember(IsRequired = true)]
        public FluidPhysicalPropertySetupInitInfo PhysicalPropertySetupInfo { get; set; }

        /// <summary>
        /// Get/Set CultureID  
        /// </summary>
        [DataMember(IsRequired = true)]
        public int CultureID { get; set; }

        /// <summary>
        /// Parameterized constructor.
        /// </summary>
        public SetPhysicalPropertySetupInfoRequestMessage(FluidPhysicalPropertySetupInitInfo physicalPropertySetupInfo, int cultureID)
        {
            // The serializer skips this constructor and sets both required members directly, so
            // nothing placed here constrains received messages. CultureID accepts any int without
            // checks.
            this.PhysicalPropertySetupInfo = physicalPropertySetupInfo;
            this.CultureID = cultureID;
        }
    }
}
