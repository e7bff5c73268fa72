// Stand-in for the FDT 2 standard library type Fdt.Communication.ConnectRequest: base of a request to open a connection through a communication channel.
using System.Runtime.Serialization;

namespace Fdt.Communication
{
    [DataContract]
    public class ConnectRequest
    {
    }
}
