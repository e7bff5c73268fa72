// Stand-in for the FDT 2 standard library type Fdt.Dtm.Functions.ICommandFunction: the command functions a DTM executes without a user interface.
using System;

namespace Fdt.Dtm.Functions
{
    public interface ICommandFunction
    {
        IAsyncResult BeginExecute(int functionId, FdtList<FunctionArgument> parameters, ProgressCallback progress, AsyncCallback callback, object asyncState);

        void CancelExecute(IAsyncResult asyncResult);

        FunctionResult EndExecute(IAsyncResult asyncResult);
    }
}
