/*
 * Serializable response that adds no members of its own beyond its base message.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.Messages
{
    [DataContract]
    public class SetPrimaryElementInfoResponseMessage : FcwResponseMessage
    {
        public SetPrimaryElementInfoResponseMessage() { }
    }
}
