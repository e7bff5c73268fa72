/*
 * Returns an error message together with an integer result for the operating-range update.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.Messages
{
    [DataContract]
    public class SetOperatingRangeInfoResponseMessage : FcwResponseMessage
    {
        /// <summary>
        /// Both values are stored as given; nothing ties the message text to the integer.
        /// </summary>
        public SetOperatingRangeInfoResponseMessage(string errorMessage, int returnValue)
        {
            ErrorMessage = errorMessage;
            ReturnValue = returnValue;
        }

        /// <summary>
        /// Required string that can still be null or empty.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Required integer, written even when it is zero.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int ReturnValue { get; set; }
    }
}
