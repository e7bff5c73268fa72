using Welbetor.IA.Ofc.Datatypes.MessageInfos;
using System.Linq;
using System.Runtime.Serialization;

namespace Welbetor.IA.Ofc.Datatypes.Messages
{
    /// <summary>
    /// Messages from OFC to OUFG.
    /// </summary>
    [DataContract]
    [KnownType(typeof(CurrentUnitInformation))]
    public class GetCurrentUnitsResponseMessage : OfcResponseMessage
    {
        /// <summary>
        /// Gets or sets CurrentUnitInformation value.
        /// </summary>
        [DataMember]
        public CurrentUnitInformation CurrentUnitInfo
        {
            get;
            set;
        }
    }
}
