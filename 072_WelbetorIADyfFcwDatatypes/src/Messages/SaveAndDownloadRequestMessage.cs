/*
 * Parameterless save-and-download request that declares no members of its own.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.Messages
{
    [DataContract]
    public class SaveAndDownloadRequestMessage : FcwRequestMessage
    {
        public SaveAndDownloadRequestMessage()
        {
        }
    }
}
