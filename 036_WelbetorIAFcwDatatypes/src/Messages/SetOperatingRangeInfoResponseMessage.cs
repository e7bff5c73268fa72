using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.Datatypes.Messages
{
    /// <summary>
    /// Represents a response to a SetOperatingRangeInfoRequestMessage.
    /// </summary>
    [DataContract]
    public class SetOperatingRangeInfoResponseMessage : FcwResponseMessage
    {
        /// <summary>
        /// Get/Set ErrorMessage
        /// </summary>
        [DataMember(IsRequired = true)]
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Get/Set ReturnValue
        /// </summary>
        [DataMember(IsRequired = true)]
        public int ReturnValue { get; set; }

        /// <summary>
        /// A constructor for an initiated object.
        /// </summary>
        /// <param name="errorMessage">The error message.</param>
        /// <param name="returnValue">The return value.</param>
        public SetOperatingRangeInfoResponseMessage(string errorMessage, int returnValue)
        {
            // Both members are required, so a response missing either element fails to
            // deserialize. A null ErrorMessage is still emitted as a nil element and is accepted.
            this.ErrorMessage = errorMessage;
            this.ReturnValue = returnValue;
        }
    }
}
