// Stand-in for the FDT 2 standard library type Fdt.Frame.ITrace: the frame's trace sink.
using System.Runtime.Serialization;

namespace Fdt.Frame
{
    public interface ITrace
    {
        void TraceEvent(TraceEventType eventType, string classification, string message);

        void TraceEvent(TraceEventType eventType, string classification, string message, params ISerializable[] data);
    }
}
