using Fdt.Dtm.Infrastructure.DataTypes;
using System.Runtime.Serialization;

namespace Fdt.Dtm.Infrastructure.UserInterface.Messages
{
    /// <summary>
    /// Event message is sent, if all variables in an UI dataset are updated.
    /// </summary>
    [DataContract]
    public sealed class VariableUpdateMessage : DtmEventMessage
    {
        /// <summary>
        /// The container reference is stored as given, and null is not rejected.
        /// </summary>
        public VariableUpdateMessage(VariableContainer container)
            : base(true)
        {
            // The property name is spelled this way in the data contract, so renaming it changes
            // the member name that is serialized.
            VarialbleContainer = container;
        }

        /// <summary>
        /// The updated variable container
        /// </summary>
        [DataMember]
        public VariableContainer VarialbleContainer { get; private set; }
    }
}
