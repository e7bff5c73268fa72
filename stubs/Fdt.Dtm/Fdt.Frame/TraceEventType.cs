// Stand-in for the FDT 2 standard library type Fdt.Frame.TraceEventType: the level of a trace event sent to the frame.
namespace Fdt.Frame
{
    public enum TraceEventType
    {
        Critical,
        Error,
        Warning,
        Information,
        Verbose
    }
}
