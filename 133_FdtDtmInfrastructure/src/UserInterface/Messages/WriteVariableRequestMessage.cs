using System.Runtime.Serialization;
using Fdt.Dtm.Infrastructure.DataTypes;

namespace Fdt.Dtm.Infrastructure.UserInterface.Messages
{
    /// <summary>
    /// Request for writing a variable to the device.
    /// </summary>
    [DataContract]
    public sealed class WriteVariableRequestMessage : DtmRequestMessage
    {
        /// <summary>
        /// The container is stored as given, and null is not rejected.
        /// </summary>
        public WriteVariableRequestMessage(VariableContainer container)
            : base(true)
        {
            // The property name matches the one in VariableUpdateMessage, and it is the serialized
            // member name.
            VarialbleContainer = container;
        }

        /// <summary>
        /// The container that wrapps the variable
        /// </summary>
        [DataMember]
        public VariableContainer VarialbleContainer { get; private set; }
    }
}
