/*
 * Contracts for a transmitter export exchange: the request has no members, and the response
 * returns one required string, Data, set by its constructor.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.Datatypes.Messages
{
    [DataContract]
    public class ExportXmtrRequestMessage : FcwRequestMessage
    {
    }

    [DataContract]
    public class ExportXmtrResponseMessage : FcwResponseMessage
    {
        [DataMember(IsRequired = true)]
        public string Data { get; set; }
        public ExportXmtrResponseMessage(string data)
        {
            this.Data = data;
        }
    }
}
