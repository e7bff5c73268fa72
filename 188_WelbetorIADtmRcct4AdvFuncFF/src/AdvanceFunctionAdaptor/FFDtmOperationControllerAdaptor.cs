using System;
using System.Collections.Generic;
using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;
using DtmOperation = Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations.DtmOperation;
using DtmOperationExecutionType = Fdt.Dtm.CommonComponent.Contract.DtmOperations.DtmOperationExecutionType;
using DtmOperationThreadType = Fdt.Dtm.CommonComponent.Contract.DtmOperations.DtmOperationThreadType;

namespace Welbetor.IA.Dtm.Rcct4.AdvFunc.FF.AdvanceFunctionAdaptor
{
    /// <summary>
    /// IDtmOperationController whose members all throw NotImplementedException.
    /// FunctionAdaptor.DtmOperation returns a different controller type.
    /// </summary>
    public class FFDtmOperationControllerAdaptor : IDtmOperationController
    {
        /// <summary>
        /// Cancels all.
        /// </summary>
        /// <param name="executionGroupFilter">The execution group filter.</param>
        public void CancelAll(Func<string, bool> executionGroupFilter)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Cancels all.
        /// </summary>
        /// <param name="executionGroupName">Name of the execution group.</param>
        public void CancelAll(string executionGroupName)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Cancels all.
        /// </summary>
        public void CancelAll()
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Gets the name of the default execution group.
        /// </summary>
        /// <value>
        /// The name of the default execution group.
        /// </value>
        public string DefaultExecutionGroupName
        {
            get { throw new NotImplementedException(); }
        }
        /// <summary>
        /// Starts the specified execution group name.
        /// </summary>
        /// <param name="executionGroupName">Name of the execution group.</param>
        /// <param name="operation">The operation.</param>
        /// <param name="schedulerType">Type of the scheduler.</param>
        /// <param name="threadType">Type of the thread.</param>
        public void Start(string executionGroupName, DtmOperation operation, DtmOperationExecutionType schedulerType, DtmOperationThreadType threadType)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Starts the specified execution group name.
        /// </summary>
        /// <param name="executionGroupName">Name of the execution group.</param>
        /// <param name="operations">The operations.</param>
        /// <param name="schedulerType">Type of the scheduler.</param>
        public void Start(string executionGroupName, IEnumerable<DtmOperation> operations, DtmOperationExecutionType schedulerType)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Starts the specified execution group name.
        /// </summary>
        /// <param name="executionGroupName">Name of the execution group.</param>
        /// <param name="operation">The operation.</param>
        /// <param name="schedulerType">Type of the scheduler.</param>
        public void Start(string executionGroupName, DtmOperation operation, DtmOperationExecutionType schedulerType)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Starts the specified operation.
        /// </summary>
        /// <param name="operation">The operation.</param>
        /// <param name="schedulerType">Type of the scheduler.</param>
        /// <param name="threadType">Type of the thread.</param>
        public void Start(DtmOperation operation, DtmOperationExecutionType schedulerType, DtmOperationThreadType threadType)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Starts the specified operations.
        /// </summary>
        /// <param name="operations">The operations.</param>
        /// <param name="schedulerType">Type of the scheduler.</param>
        public void Start(IEnumerable<DtmOperation> operations, DtmOperationExecutionType schedulerType)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Starts the specified operation.
        /// </summary>
        /// <param name="operation">The operation.</param>
        /// <param name="schedulerType">Type of the scheduler.</param>
        public void Start(DtmOperation operation, DtmOperationExecutionType schedulerType)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Waits the all.
        /// </summary>
        /// <param name="executionGroupFilter">The execution group filter.</param>
        public void WaitAll(Func<string, bool> executionGroupFilter)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Waits the all.
        /// </summary>
        /// <param name="executionGroupName">Name of the execution group.</param>
        public void WaitAll(string executionGroupName)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Waits the all.
        /// </summary>
        public void WaitAll()
        {
            throw new NotImplementedException();
        }
    }
}
