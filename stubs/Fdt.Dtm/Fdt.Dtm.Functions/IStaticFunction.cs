// Stand-in for the FDT 2 standard library type Fdt.Dtm.Functions.IStaticFunction: the static functions a DTM type executes without an instance.
using System;
using Fdt.Frame;

namespace Fdt.Dtm.Functions
{
    public interface IStaticFunction
    {
        void Init(Guid staticFunctionTag, string dtmRootPath, ITrace trace, TraceEventType traceLevel);

        IAsyncResult BeginRelease(ProgressCallback progress, AsyncCallback callback, object asyncState);

        IAsyncResult BeginExecute(int functionId, FdtList<FunctionArgument> parameters, ProgressCallback progress, AsyncCallback callback, object asyncState);

        void CancelExecute(IAsyncResult asyncResult);

        FunctionResult EndExecute(IAsyncResult asyncResult);
    }
}
