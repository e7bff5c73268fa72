using Welbetor.IA.Ofc.Datatypes.MessageInfos;
using System.Runtime.Serialization;
namespace Welbetor.IA.Ofc.Datatypes.Messages
{
    /// <summary>
    /// The GetUnitsResponseMessage.
    /// </summary>
    [DataContract]
    [KnownType(typeof(UnitInformation))]
    public class GetUnitsResponseMessage : OfcResponseMessage
    {
        /// <summary>
        /// Gets or sets the unit information.
        /// </summary>
        [DataMember]
        public UnitInformation UnitInfo
        {
            get;
            set;
        }
    }
}
