/*
 * Reply type for the Iso fill request. It declares no data members of its own.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.Datatypes.Messages
{
    [DataContract]
    public class FillXAgaArrayIsoResponseMessage : FcwResponseMessage
    {
    }
}
