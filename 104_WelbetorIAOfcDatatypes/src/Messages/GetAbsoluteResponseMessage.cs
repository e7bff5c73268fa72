using Welbetor.IA.Ofc.Datatypes.MessageInfos;
using System.Runtime.Serialization;
namespace Welbetor.IA.Ofc.Datatypes.Messages
{
    /// <summary>
    /// The GetAbsoluteResponseMessage.
    /// </summary>
    [DataContract]
    [KnownType(typeof(AbsoluteInformation))]
    public class GetAbsoluteResponseMessage : OfcResponseMessage
    {
        /// <summary>
        /// Gets or sets the absolute information.
        /// </summary>
        [DataMember]
        public AbsoluteInformation AbsoluteInfo
        {
            get;
            set;
        }
    }
}
