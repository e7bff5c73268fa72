// Stand-in for the FDT 2 Common Components type Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations.DtmOperationManager: the operation controller of a DTM instance: runs started operations (synchronously, in parallel, or one at a time per execution group), and waits for or cancels them by group.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Fdt.Dtm.CommonComponent.Contract.DtmOperations;

namespace Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations
{
    public class DtmOperationManager : IDtmOperationController
    {
        private readonly object _Sync = new object();
        private readonly List<DtmOperation> _Running = new List<DtmOperation>();
        private readonly Dictionary<string, object> _GroupLocks = new Dictionary<string, object>();

        public DtmOperationManager()
            : this("Default")
        {
        }

        public DtmOperationManager(string defaultExecutionGroupName)
        {
            DefaultExecutionGroupName = defaultExecutionGroupName;
        }

        public string DefaultExecutionGroupName { get; private set; }

        public void Start(DtmOperation operation, DtmOperationExecutionType schedulerType)
        {
            Start(DefaultExecutionGroupName, operation, schedulerType, DtmOperationThreadType.Background);
        }

        public void Start(DtmOperation operation, DtmOperationExecutionType schedulerType, DtmOperationThreadType threadType)
        {
            Start(DefaultExecutionGroupName, operation, schedulerType, threadType);
        }

        public void Start(string executionGroupName, DtmOperation operation, DtmOperationExecutionType schedulerType)
        {
            Start(executionGroupName, operation, schedulerType, DtmOperationThreadType.Background);
        }

        public void Start(IEnumerable<DtmOperation> operations, DtmOperationExecutionType schedulerType)
        {
            Start(DefaultExecutionGroupName, operations, schedulerType);
        }

        public void Start(string executionGroupName, IEnumerable<DtmOperation> operations, DtmOperationExecutionType schedulerType)
        {
            foreach (var operation in operations)
            {
                Start(executionGroupName, operation, schedulerType);
            }
        }

        /// <summary>
        /// Synchronous operations, and any operation started for the caller's thread, run before
        /// Start returns. Serial and exclusive operations run one after another within their
        /// execution group; all others run in parallel on the thread pool.
        /// </summary>
        public void Start(string executionGroupName, DtmOperation operation, DtmOperationExecutionType schedulerType, DtmOperationThreadType threadType)
        {
            if (operation == null)
            {
                throw new ArgumentNullException("operation");
            }
            operation.ExecutionGroupName = executionGroupName ?? DefaultExecutionGroupName;
            lock (_Sync)
            {
                _Running.Add(operation);
            }
            operation.ContinueWith((finished, context) =>
            {
                lock (_Sync)
                {
                    _Running.Remove(finished);
                }
            });

            bool oneAtATime = schedulerType == DtmOperationExecutionType.Serial
                || schedulerType == DtmOperationExecutionType.Linear
                || schedulerType == DtmOperationExecutionType.ExclusiveLocal
                || schedulerType == DtmOperationExecutionType.ExclusiveLocalWithProgress
                || schedulerType == DtmOperationExecutionType.ProgressSequential
                || schedulerType == DtmOperationExecutionType.RunOncePerContextAndName;
            Action run = () =>
            {
                if (oneAtATime)
                {
                    lock (GetGroupLock(operation.ExecutionGroupName))
                    {
                        operation.ExecuteOperation();
                    }
                }
                else
                {
                    operation.ExecuteOperation();
                }
            };

            if (schedulerType == DtmOperationExecutionType.Synchronous || schedulerType == DtmOperationExecutionType.NonThreaded || threadType == DtmOperationThreadType.Caller)
            {
                run();
            }
            else
            {
                ThreadPool.QueueUserWorkItem(state => run());
            }
        }

        public void WaitAll()
        {
            WaitAll(groupName => true);
        }

        public void WaitAll(string executionGroupName)
        {
            WaitAll(groupName => groupName == executionGroupName);
        }

        /// <summary>Blocks until every running operation of the groups the filter accepts has completed.</summary>
        public void WaitAll(Func<string, bool> executionGroupFilter)
        {
            foreach (var operation in GetRunning(executionGroupFilter))
            {
                try
                {
                    operation.AsyncWaitHandle.WaitOne();
                }
                catch (ObjectDisposedException)
                {
                    // completed and ended meanwhile
                }
            }
        }

        public void CancelAll()
        {
            CancelAll(groupName => true);
        }

        public void CancelAll(string executionGroupName)
        {
            CancelAll(groupName => groupName == executionGroupName);
        }

        /// <summary>Requests cancellation of every running operation of the groups the filter accepts.</summary>
        public void CancelAll(Func<string, bool> executionGroupFilter)
        {
            foreach (var operation in GetRunning(executionGroupFilter))
            {
                try
                {
                    operation.Cancel();
                }
                catch (FdtCancelFailedException)
                {
                    // completed meanwhile
                }
            }
        }

        private List<DtmOperation> GetRunning(Func<string, bool> executionGroupFilter)
        {
            lock (_Sync)
            {
                return _Running.Where(operation => executionGroupFilter(operation.ExecutionGroupName)).ToList();
            }
        }

        private object GetGroupLock(string executionGroupName)
        {
            lock (_Sync)
            {
                object groupLock;
                if (!_GroupLocks.TryGetValue(executionGroupName, out groupLock))
                {
                    groupLock = new object();
                    _GroupLocks.Add(executionGroupName, groupLock);
                }
                return groupLock;
            }
        }
    }
}
