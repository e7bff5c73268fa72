using System.Runtime.Serialization;
using Welbetor.IA.Ofc.Datatypes.MessageInfos;

namespace Welbetor.IA.Ofc.Datatypes.Messages
{
    /// <summary>
    /// The GetSensorOutputResponseMessage.
    /// </summary>
    [DataContract]
    [KnownType(typeof(OutputInformation))]
    public class GetSensorOutputResponseMessage : OfcResponseMessage
    {
        /// <summary>
        /// Gets or sets the output information.
        /// </summary>
        [DataMember]
        public OutputInformation OutputInfo
        {
            get;
            set;
        }
    }
}
