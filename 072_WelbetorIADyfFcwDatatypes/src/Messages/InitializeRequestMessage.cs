/*
 * Parameterless initialize request that declares no members of its own.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.Messages
{
    [DataContract]
    public class InitializeRequestMessage : FcwRequestMessage
    {
        public InitializeRequestMessage()
        {
        }
    }
}
