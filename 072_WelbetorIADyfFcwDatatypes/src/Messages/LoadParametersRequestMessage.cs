/*
 * Asks the service to load parameters from a file path, which is sent as a plain string.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.Messages
{
    [DataContract]
    public class LoadParametersRequestMessage : FcwRequestMessage
    {
        public LoadParametersRequestMessage(string filePath)
        {
            FilePath = filePath;
        }

        /// <summary>
        /// The path is passed through unchecked; it is resolved where the request is handled.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string FilePath { get; set; }
    }
}
