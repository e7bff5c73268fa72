/*
 * Data-contract request that adds no members to FcwRequestMessage.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.Datatypes.Messages
{
    [DataContract]
    public class WriteBinaryFileRequestMessage : FcwRequestMessage
    {
        
    }
}
