/*
 * Abstract base that turns lists of variables into sets of read and write operations through a
 * subclass-supplied VariablesTable, then runs them one after another on a single BackgroundWorker.
 * Operations are gathered in a HashSet, so an operation shared by several variables, such as one
 * array read, runs once per batch. Only one batch can run at a time, and ExcuteOperations returns
 * false while the worker is busy. Listeners get progress and completion through the
 * ProgressChanged and RunWorkerCompleted delegates. Failures show up through HasCommError and
 * CommErrorChanged; the flag is cleared when a batch starts and set by any failed operation that
 * is not ignored.
 */
using QualeNor.Model;
using QualeNor.Model.Variables;
using QualeNor.Service.Operations;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.ComponentModel;
using WPF.MVVM.Componets;

namespace QualeNor.Service
{
    public delegate void CommErrorChangedDelegate(bool hasError);

    public abstract class DeviceService : ObservableObject
    {
        /// <summary>
        /// Cache filled on the first read of ReadVariablesOperations and assigned nowhere else, so
        /// variables added to the table afterwards are not in it.
        /// </summary>
        private List<IOperation> readVariablesOperations;
        private bool hasCommError = false;
        public CommErrorChangedDelegate CommErrorChanged;
        private BackgroundWorker worker;
        public ProgressChangedEventHandler ProgressChanged;
        public RunWorkerCompletedEventHandler RunWorkerCompleted;

        public abstract string CreateServiceInfo();

        public abstract VariablesTable VariableTable { get; }

        public virtual List<IOperation> ReadVariablesOperations
        {
            get
            {
                if (readVariablesOperations == null)
                {
                    HashSet<IOperation> hashSet = new HashSet<IOperation>();
                    foreach (var item in VariableTable.Variables)
                    {
                        // Constant units need no device read; only the read operation for a
                        // non-constant unit is collected, next to the variable's own.
                        if (item.Unit != null && !item.Unit.IsConstant)
                        {
                            hashSet.Add(VariableTable.FindReadOperaion(item.Unit));
                        }
                    }
                    VariableTable.FindReadOperations(VariableTable.Variables, ref hashSet);
                    readVariablesOperations = hashSet.ToList();
                }
                return readVariablesOperations;
            }
        }

        public virtual void ReadAllVariables()
        {
            ExcuteOperations(ReadVariablesOperations);
        }

        /// <summary>
        /// Returns false only for a null list or a busy worker; true means the batch was started,
        /// not that the reads succeeded, which RunWorkerCompleted reports.
        /// </summary>
        public virtual bool ReadVariables(List<Variable> variables)
        {
            if (variables == null) return false;
            HashSet<IOperation> hashSet = new HashSet<IOperation>();
            foreach (var item in variables)
            {
                if (item.Unit != null && !item.Unit.IsConstant)
                {
                    hashSet.Add(VariableTable.FindReadOperaion(item.Unit));
                }
            }
            VariableTable.FindReadOperations(variables, ref hashSet);
            return ExcuteOperations(hashSet.ToList());
        }

        /// <summary>
        /// With readback the same variables' read operations join the batch, so written values are
        /// fetched again.
        /// </summary>
        public virtual bool WriteVariables(List<Variable> variables, bool readback = false)
        {
            HashSet<IOperation> hashSet = new HashSet<IOperation>();
            VariableTable.FindWriteOperations(variables, ref hashSet);
            if (readback)
            {
                VariableTable.FindReadOperations(variables, ref hashSet);
            }
            return ExcuteOperations(hashSet.ToList());
        }

        public virtual bool InitializeService()
        {
            return true;
        }

        public virtual void CloseService()
        {
        }

        /// <summary>
        /// Reading this creates and wires the worker on first use.
        /// </summary>
        public virtual bool IsBusy
        {
            get
            {
                return Worker.IsBusy;
            }
        }

        /// <summary>
        /// Raises CommErrorChanged and PropertyChanged on every set, even when the value does not
        /// change; when ExcuteOperation sets it, this runs on the worker thread.
        /// </summary>
        public bool HasCommError
        {
            get
            {
                return hasCommError;
            }
            set
            {
                hasCommError = value;
                OnHasCommErrorChanged(hasCommError);
                RaisePropertyChanged("HasCommError");
            }
        }

        private void OnHasCommErrorChanged(bool hasCommError)
        {
            if (CommErrorChanged != null)
            {
                CommErrorChanged(hasCommError);
            }
        }

        /// <summary>
        /// Created once, with its three handlers attached only at creation.
        /// </summary>
        public BackgroundWorker Worker
        {
            get
            {
                if (worker == null)
                {
                    worker = new BackgroundWorker();
                    worker.WorkerReportsProgress = true;
                    worker.WorkerSupportsCancellation = true;
                    worker.DoWork += OnExcutedOperation;
                    worker.RunWorkerCompleted += OnExcuteOperationCompleted;
                    worker.ProgressChanged += OnExcutedOperationProgressChanged;
                }
                return worker;
            }
        }

        /// <summary>
        /// ProgressPercentage carries the count of finished operations, not a percentage: a batch
        /// of 5 reports 0, 1, 2, 3, 4, 5.
        /// </summary>
        protected virtual void OnExcutedOperationProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (ProgressChanged != null)
            {
                ProgressChanged(sender, e);
            }
        }

        /// <summary>
        /// e.Result is true only if every operation succeeded or was ignored; a cancelled batch has
        /// no Result.
        /// </summary>
        protected virtual void OnExcuteOperationCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (RunWorkerCompleted != null)
            {
                RunWorkerCompleted(sender, e);
            }
        }

        /// <summary>
        /// Goes through Worker first so the field is created before RunWorkerAsync uses it.
        /// </summary>
        public virtual bool ExcuteOperations(List<IOperation> operations)
        {
            if (Worker.IsBusy) return false;
            HasCommError = false;
            worker.RunWorkerAsync(operations);
            return true;
        }

        /// <summary>
        /// Runs on the worker thread with the list passed to RunWorkerAsync.
        /// </summary>
        protected virtual void OnExcutedOperation(object sender, DoWorkEventArgs e)
        {
            bool result = true;
            var operations = e.Argument as List<IOperation>;
            if (operations == null && operations.Count <= 0) return;
            int i = 0;
            worker.ReportProgress(i);

            foreach (var v in operations)
            {
                // Cancellation is checked before each operation, so an operation that has started
                // is always allowed to finish.
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }
                // Adds a 200 ms pause before each operation, so a batch of 10 takes at least 2
                // seconds.
                Thread.Sleep(200);
                // ExcuteOperation(v) is evaluated before result, so later operations still run
                // after a failure, while result stays false once any one fails.
                result = ExcuteOperation(v) && result ? true : false;
                i++;
                worker.ReportProgress(i);
            }

            e.Result = result;
        }

        /// <summary>
        /// Only these three exception types become a false result; any other exception leaves
        /// DoWork and reaches RunWorkerCompletedEventArgs.Error.
        /// </summary>
        public bool ExcuteOperation(IOperation v)
        {
            bool result = true;
            try
            {
                result = v.Excute();
            }
            catch (VariableCommException vex)
            {
                result = false;
            }
            catch (VariableInvalidDataException vex)
            {
                result = false;
            }
            catch (DeviceException dex)
            {
                result = false;
            }
            if (!result)
            {
                // A failure that a subclass chooses to ignore counts as success and does not set
                // HasCommError.
                if (IsIgnoreFailedOperation(v))
                {
                    result = true;
                }
            }
            // Only sets the flag; it is cleared only when ExcuteOperations starts a new batch.
            if (result == false)
            {
                HasCommError = true;
            }
            return result;
        }

        /// <summary>
        /// By default no failure is ignored.
        /// </summary>
        protected virtual bool IsIgnoreFailedOperation(IOperation operation)
        {
            return false;
        }
    }
}
