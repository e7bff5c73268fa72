// Stand-in for the FDT 2 Common Components type Fdt.Dtm.CommonComponent.Contract.DtmOperations.IDtmOperationController: runs, waits for and cancels the DTM's operations by execution group.
using System;
using System.Collections.Generic;
using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;

namespace Fdt.Dtm.CommonComponent.Contract.DtmOperations
{
    public interface IDtmOperationController
    {
        string DefaultExecutionGroupName { get; }

        void CancelAll(Func<string, bool> executionGroupFilter);

        void CancelAll(string executionGroupName);

        void CancelAll();

        void WaitAll(Func<string, bool> executionGroupFilter);

        void WaitAll(string executionGroupName);

        void WaitAll();

        void Start(string executionGroupName, DtmOperation operation, DtmOperationExecutionType schedulerType, DtmOperationThreadType threadType);

        void Start(string executionGroupName, IEnumerable<DtmOperation> operations, DtmOperationExecutionType schedulerType);

        void Start(string executionGroupName, DtmOperation operation, DtmOperationExecutionType schedulerType);

        void Start(DtmOperation operation, DtmOperationExecutionType schedulerType, DtmOperationThreadType threadType);

        void Start(IEnumerable<DtmOperation> operations, DtmOperationExecutionType schedulerType);

        void Start(DtmOperation operation, DtmOperationExecutionType schedulerType);
    }
}
