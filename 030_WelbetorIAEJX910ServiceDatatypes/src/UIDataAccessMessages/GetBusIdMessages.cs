/*
 * Pairs an empty request with a response that returns the bus identifier as a string, both
 * exchanged as data contracts.
 */
namespace Welbetor.IA.EJX910.Service.Datatypes.UIDataAccessMessages
{
    using System.Runtime.Serialization;

    [DataContract]
    public class GetBusIdRequestMessage : ServiceRequestMessage
    {
    }

    [DataContract]
    public class GetBusIdResponseMessage : ServiceResponseMessage
    {
        [DataMember]
        public string BusId { get; set; }
    }
}
