/*
 * Empty acknowledgement for setting the primary element; only FcwResponseMessage members travel.
 */
using System.Runtime.Serialization;
using Welbetor.IA.Fcw.Datatypes.Messages;

namespace Welbetor.IA.ExpandFcw.Datatypes.Messages
{
    [DataContract]
    public class SetPrimaryElementInfoResponseMessage : FcwResponseMessage
    {
    }
}
