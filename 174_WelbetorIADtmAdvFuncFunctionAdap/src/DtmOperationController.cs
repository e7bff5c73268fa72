/*
 * Implements IDtmOperationController by running each single DtmOperation at once and
 * synchronously. Start finds the ExecuteOperation method on DtmOperation by reflection and invokes
 * it with no arguments. For the Ui thread type the call goes through the context's dispatcher when
 * there is one; otherwise it runs on the calling thread. Execution group names and the scheduler
 * type do not affect how an operation runs. An error from the lookup or the call ends in the empty
 * catch, so Start returns normally.
 */
using System;
using System.Collections.Generic;
using Fdt.Dtm.CommonComponent.Contract;
using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
using System.Reflection;
using System.Windows.Threading;

namespace Welbetor.IA.Dtm.AdvFunc.Function.Adaptor
{
    public class DtmOperationController : IDtmOperationController
    {
        public AdvancedFunctionContext FunctionContext { get { return functionContext; } }
        /// <summary>
        /// The constructor argument replaces this initial instance, so FunctionContext is null if
        /// null was passed in; ExecuteOperation checks for that before it touches the dispatcher.
        /// </summary>
        AdvancedFunctionContext functionContext = new AdvancedFunctionContext();
        public DtmOperationController(AdvancedFunctionContext funcContext)
        {
            functionContext = funcContext;
        }

        public void CancelAll(Func<string, bool> executionGroupFilter)
        {
        }

        public void CancelAll(string executionGroupName)
        {
        }

        public void CancelAll()
        {
        }

        public string DefaultExecutionGroupName
        {
            get { return null; }
        }

        public void Start(string executionGroupName, DtmOperation operation, DtmOperationExecutionType schedulerType, DtmOperationThreadType threadType)
        {
            try
            {
                // A missing method makes GetMethodInfo throw ArgumentException, and the catch
                // below absorbs it, so nothing runs.
                var func = GetMethodInfo(typeof(DtmOperation), "ExecuteOperation", CalculateBindingFlags(operation));
                ExecuteOperation(operation, threadType, func);
            }
            catch
            {
                
            }
        }

        /// <summary>
        /// A null func, or a thread type other than those listed, runs nothing.
        /// </summary>
        private void ExecuteOperation(DtmOperation operation, DtmOperationThreadType threadType, MethodInfo func)
        {
            // From Start, func is never null here, because GetMethodInfo throws instead of
            // returning null.
            if (func != null)
            {
                if (threadType == DtmOperationThreadType.Caller)
                {
                    // The empty argument array means the call succeeds only if the method found
                    // takes no parameters.
                    func.Invoke(operation, new object[]{});
                }
                else if (threadType == DtmOperationThreadType.Ui)
                {
                    if (FunctionContext != null && FunctionContext.Dispatcher != null)
                    {
                        // Dispatcher.Invoke blocks until the UI thread has run the call, so Start
                        // returns only after the operation has finished.
                        FunctionContext.Dispatcher.Invoke(() =>
                        {
                            func.Invoke(operation, new object[] { });
                        });
                    }
                    else
                    {
                        // With no context or no dispatcher, a Ui-type operation falls back to the
                        // calling thread.
                        func.Invoke(operation, new object[] { });
                    }
                }
                else if (threadType == DtmOperationThreadType.Background || threadType == DtmOperationThreadType.Generator)
                {
                    // Background and Generator operations also run synchronously on the calling
                    // thread; no separate thread is started.
                    func.Invoke(operation, new object[] { });
                }
            }
        }


        public void Start(string executionGroupName, IEnumerable<DtmOperation> operations, DtmOperationExecutionType schedulerType)
        {
        }

        public void Start(string executionGroupName, DtmOperation operation, DtmOperationExecutionType schedulerType)
        {
            // The thread type defaults to Caller, so the operation runs synchronously on the
            // calling thread.
            Start(executionGroupName, operation, schedulerType, DtmOperationThreadType.Caller);
        }

        public void Start(DtmOperation operation, DtmOperationExecutionType schedulerType, DtmOperationThreadType threadType)
        {
            // Passes an empty group name, which Start does not use when it runs the operation.
            Start("", operation, schedulerType, threadType);
        }

        public void Start(IEnumerable<DtmOperation> operations, DtmOperationExecutionType schedulerType)
        {
        }

        public void Start(DtmOperation operation, DtmOperationExecutionType schedulerType)
        {
            Start("", operation, schedulerType);
        }

        public void WaitAll(Func<string, bool> executionGroupFilter)
        {
        }

        public void WaitAll(string executionGroupName)
        {
        }

        public void WaitAll()
        {
        }

        #region old
        private FieldInfo GetFieldInfo(Type type, string field, BindingFlags flags)
        {
            FieldInfo fieldInfo = type.GetField(field, flags);
            if (fieldInfo == null)
            {
                throw new System.ArgumentException("There is no field '" + field
                    + "' for type'" + type.ToString()
                    + "'.");
            }
            return fieldInfo;
        }

        /// <summary>
        /// Throws ArgumentException rather than returning null when no method of that name matches
        /// the flags.
        /// </summary>
        private static MethodInfo GetMethodInfo(Type type, string method, BindingFlags flags)
        {
            MethodInfo methodInfo = type.GetMethod(method, flags);
            if (methodInfo == null)
            {
                throw new System.ArgumentException("There is no method '" + method + "' for type'" + type.ToString() + "'.");
            }
            return methodInfo;
        }

        private BindingFlags CalculateBindingFlags(object instance)
        {
            // Example: a non-null operation gives Public | NonPublic | Instance, so non-public
            // instance methods are searched too. A null one gives Public | NonPublic | Static.
            return BindingFlags.Public
                | BindingFlags.NonPublic
                | (instance == null ? BindingFlags.Static : BindingFlags.Instance);
        }
        #endregion
        
    }
}
