/*
 * Contracts for a UI export exchange: the request carries no data, and the response returns one
 * string, Data, which must be present when read.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.Datatypes.Messages
{
    [DataContract]
    public class ExportUIRequestMessage : FcwRequestMessage
    {
    }

    [DataContract]
    public class ExportUIResponseMessage : FcwResponseMessage
    {
        [DataMember(IsRequired = true)]
        public string Data { get; set; }
        public ExportUIResponseMessage(string data)
        {
            this.Data = data;
        }
    }
}
