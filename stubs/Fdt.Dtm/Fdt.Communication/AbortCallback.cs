// Stand-in for the FDT 2 standard library type Fdt.Communication.AbortCallback: called by a communication channel when a connection is aborted.
namespace Fdt.Communication
{
    public delegate void AbortCallback(AbortMessage abortMessage);
}
