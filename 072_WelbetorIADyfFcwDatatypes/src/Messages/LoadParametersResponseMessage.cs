/*
 * Returns a single short status value from the parameter load.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.Messages
{
    [DataContract]
    public class LoadParametersResponseMessage : FcwResponseMessage
    {
        /// <summary>
        /// The value is stored as given; its meaning comes from the service.
        /// </summary>
        public LoadParametersResponseMessage(short retValue)
        {
            RetValue = retValue;
        }

        /// <summary>
        /// Required short, written even when it is zero.
        /// </summary>
        [DataMember(IsRequired = true)]
        public short RetValue { get; set; }
    }
}
