using System.Runtime.Serialization;

namespace Welbetor.IA.Ofc.Datatypes.Messages
{
    /// <summary>
    /// The GetStaticPressureResponseMessage.
    /// </summary>
    [DataContract]
    public class GetStaticPressureResponseMessage : OfcResponseMessage
    {
        /// <summary>
        /// Gets or sets the Append value.
        /// </summary>
        [DataMember]
        public bool Append
        {
            get;
            set;
        }
    }
}
