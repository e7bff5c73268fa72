// Stands in for the SDKTYPELIBLib COM type library: the SDKHProtocol coclass, the HART protocol object that a
// module fills with a command and its request bytes and that the host's communication server answers with the
// reply bytes, the response status and the error code.
namespace SDKTYPELIBLib
{
    public class SDKHProtocol : ISDKHProtocol
    {
        public int Command { get; set; }
        public object RequestData { get; set; }
        public object ReplyData { get; set; }
        public int Status { get; set; }
        public object ErrorCode { get; set; }
    }
}
