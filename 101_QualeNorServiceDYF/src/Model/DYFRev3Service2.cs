/*
 * Drives the device's second service function with the same block-mode handling as the first: each
 * session and each batch of queued operations runs between InitTBBlockMode and ResetTBBlockMode.
 * InitializeService saves the two-byte DYFKey parameter in dyfkey and writes a fixed key there,
 * and CloseService writes the saved value back. Vortex frequency simulation and the sensor serial
 * number are written one at a time after an InvalidValue check. A BackgroundWorker repeats reads
 * of CheckFlowData and their non-constant units about every ten seconds until it is cancelled or a
 * pass fails, and reports each pass through CyclicReadHasError.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QualeNor.Model.Variables;
using QualeNor.Service.Operations;
using System.Windows;
using QualeNor.Model;
using QualeNor.Service.DYF.Resource;
using System.Diagnostics;

namespace QualeNor.Service.DYF.Model
{
    public class DYFRev3Service2 : DeviceService
    {
        //Fields
        #region Fields

        private DYFRev3Service2Variables variableTable = new DYFRev3Service2Variables();
        private DYFDevice device = new DYFDevice();

        /// <summary>
        /// Value read from DYFKey before the key write. It is null when no read has succeeded in
        /// the latest initialization, which makes ResetDyfKey skip the restore.
        /// </summary>
        private byte[] dyfkey;
        /// <summary>
        /// Created on the first StartCyclicRead and dropped by StopCyclicRead, so each start after
        /// a stop gets a new worker.
        /// </summary>
        private System.ComponentModel.BackgroundWorker cyclicReadWorker = null;
        private bool cyclicReadHasError = false;
        /// <summary>
        /// Called with the new value on every assignment of CyclicReadHasError, even when the value
        /// has not changed.
        /// </summary>
        public CommErrorChangedDelegate CyclicReadHasErrorChanged = null;
        #endregion



        //Constructor
        #region Constructor

        //Constructor
        public DYFRev3Service2()
            : base()
        {
            variableTable.Initialize();
        }

        #endregion
       

        public override VariablesTable VariableTable
        {
            get
            {
                return this.variableTable;
            }
        }
        
        /// <summary>
        /// Maps a VariableCommException or DeviceException from DYFDevice to false and sets
        /// HasCommError; other exceptions propagate.
        /// </summary>
        private bool InitTBBlockMode()
        {
            bool isOK = false;
            try
            {
                device.InitTBBlockMode();
                isOK = true;
            }
            catch (QualeNor.Model.Variables.VariableCommException)
            {
            }
            catch (DeviceException)
            {
            }
            
            if (!isOK)
            {
                HasCommError = true;
            }
            return isOK;
        }

        private bool ResetTBBlockMode()
        {
            bool isOK = false;
            try
            {
                device.ResetTBBlockMode();
                isOK = true;
            }
            catch (QualeNor.Model.Variables.VariableCommException)
            {
            }
            catch (DeviceException)
            {
            }
            
            if (!isOK)
            {
                HasCommError = true;
            }
            return isOK;
        }

        /// <summary>
        /// Enters block mode, swaps in the key only if that worked, and always tries to leave block
        /// mode. Any failed step gives false and sets HasCommError.
        /// </summary>
        public override bool InitializeService()
        {
            bool result = true;
            if (!InitTBBlockMode())
            {
                result = false;
            }
            if (result)
            {
                try
                {
                    InitDyfKey();
                }
                catch (QualeNor.Model.Variables.VariableCommException)
                {
                    result = false;
                }
                catch (DeviceException)
                {
                    result = false;
                }
                if (!result)
                {
                    HasCommError = true;
                }
            }
            if (!ResetTBBlockMode())
            {
                result = false;
            }
            return result;
        }

        public ParameterInfo DYFKey
        {
            get { return variableTable.DYFKeyParamInfo; }
        }
        
        /// <summary>
        /// Restores DYFKey inside block mode. It returns nothing, so failures show only through
        /// HasCommError.
        /// </summary>
        public override void CloseService()
        {
            bool result = true;
            if (!InitTBBlockMode())
            {
                result = false;
            }
            if (result)
            {
                try
                {
                    ResetDyfKey();
                }
                catch (VariableCommException)
                {
                    result = false;
                }
                catch (DeviceException)
                {
                    result = false;
                }
                if (!result)
                {
                    HasCommError = true;
                }
            }
            if (!ResetTBBlockMode())
            {
                result = false;
            }
        }

        /// <summary>
        /// Reads into a local buffer and copies it to dyfkey only after the read succeeds, then
        /// writes the fixed key. A negative result from either call throws VariableCommException.
        /// If the write fails, dyfkey is already set and the old value is still restored on close.
        /// </summary>
        private void InitDyfKey()
        {
            byte[] keys = { 0x00, 0x00 };

            short[] keyLength = { 2 };

            // Cleared first so that a value saved by an earlier initialization is never restored
            // after this read fails.
            dyfkey = null;
            byte[] readKey = new byte[2];
            int res = CommInterface.CommExReadFF(this.DYFKey.BlockTag, this.DYFKey.Parameter,
                        this.DYFKey.SubParameter, ref readKey, ref keyLength);
            if (res < 0)
            {
                throw new VariableCommException(string.Format(Strings.Error_FailedToReadParameter,
                                                string.Format("{0}.{1}", this.DYFKey.BlockTag, this.DYFKey.Parameter)));
            }
            dyfkey = readKey;
            // Puts the fixed key into keys before the two-byte write.
            DataUtility.CopyToByteArrayLocal(ref keys, 0x464D, 2, 0);
            res = CommInterface.CommExWriteFF(this.DYFKey.BlockTag, this.DYFKey.Parameter,
                        this.DYFKey.SubParameter, keys, 2);
            if (res < 0)
            {
                throw new VariableCommException(string.Format(Strings.Error_FailedToWriteParameter,
                                                string.Format("{0}.{1}", this.DYFKey.BlockTag, this.DYFKey.Parameter)));
            }
        }

        /// <summary>
        /// Writes back the bytes saved by InitDyfKey; if the read step did not succeed, dyfkey is
        /// null and nothing is written.
        /// </summary>
        private void ResetDyfKey()
        {
            if (this.dyfkey == null)
            {
                return;
            }
            int res = CommInterface.CommExWriteFF(this.DYFKey.BlockTag, this.DYFKey.Parameter,
                        this.DYFKey.SubParameter, this.dyfkey, 2);
            if (res < 0)
            {
                throw new VariableCommException(string.Format(Strings.Error_FailedToWriteParameter,
                                                string.Format("{0}.{1}", this.DYFKey.BlockTag, this.DYFKey.Parameter)));
            }
        }

        /// <summary>
        /// Wraps the base handling of queued operations between entering and leaving block mode,
        /// each run through ExcuteOperation.
        /// </summary>
        protected override void OnExcutedOperation(object sender, System.ComponentModel.DoWorkEventArgs e)
        {

            ExcuteOperation(new QualeNor.Service.Operations.Operation() { ExcuteAction = device.InitTBBlockMode });
            base.OnExcutedOperation(sender, e);
            ExcuteOperation(new QualeNor.Service.Operations.Operation() { ExcuteAction = device.ResetTBBlockMode });
        }

        /// <summary>
        /// An InvalidValue flag shows a message box and returns false. Otherwise the write and a
        /// clear of the modified flag run in that order through ExcuteOperations.
        /// </summary>
        public bool WriteVortexFrequencySimulation()
        {
            if (VortexFrequencySimulation.InvalidValue)
            {
                MessageBox.Show("Vortex Frequency Simulation has invalid value.",
                    "Write Vortex Frequency Simulation", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return false;
            }

            List<IOperation> operations = new List<IOperation>();
            operations.Add(VariableTable.FindWriteOperation(this.VortexFrequencySimulation));
            operations.Add(new ClearVariableModifiedOperation() { Variable = this.VortexFrequencySimulation });

            return ExcuteOperations(operations.ToList());
        }

        /// <summary>
        /// Wraps the single variable in a list, because ReadVariables takes a list.
        /// </summary>
        public bool ReadSensorSerialNumber()
        {
            List<Variable> variables = new List<Variable>();
            variables.Add(this.SensorSerialNumber);
            return ReadVariables(variables);
        }

        /// <summary>
        /// Same InvalidValue check as the other writes, then a base WriteVariables call on the
        /// single variable.
        /// </summary>
        public bool WriteSensorSerialNumber()
        {
            if (SensorSerialNumber.InvalidValue)
            {
                MessageBox.Show("Sensor Serial Number has invalid value.",
                    "Write Sensor Serial Number", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return false;
            }

            List<Variable> variables = new List<Variable>();
            variables.Add(this.SensorSerialNumber);
            return WriteVariables(variables, true);
        }

        /// <summary>
        /// This service contributes no printable text.
        /// </summary>
        public override string CreateServiceInfo()
        {
            return string.Empty;
        }
        public Variable VortexFrequencySimulation
        {
            get { return this.variableTable.VortexFrequencySimulation; }
        }

        public Variable SensorSerialNumber
        {
            get { return this.variableTable.SensorSerialNumber; }
        }

        public List<Variable> CheckFlowData
        {
            get { return this.variableTable.CheckFlowData; }
        }
        /// <summary>
        /// The setter notifies the delegate first, then raises PropertyChanged. OnCyclicRead
        /// assigns it from the worker's thread, so in that case both notifications run off the UI
        /// thread.
        /// </summary>
        public bool CyclicReadHasError
        {
            get { return this.cyclicReadHasError; }
            set
            {
                this.cyclicReadHasError = value;
                OnCycliReadHasErrorChanged(this.cyclicReadHasError);
                RaisePropertyChanged("CyclicReadHasError");
            }
        }

        private void OnCycliReadHasErrorChanged(bool hasError)
        {
            if (CyclicReadHasErrorChanged != null)
            {
                CyclicReadHasErrorChanged(hasError);
            }
        }

        /// <summary>
        /// Does nothing while the worker is running. Otherwise it collects, in one set, the read
        /// operation for the unit of each CheckFlowData variable whose unit is present and not
        /// constant, then the variables' own reads added by FindReadOperations. It hands the set to
        /// the worker. The set drops repeats, such as one unit operation shared by several
        /// variables.
        /// </summary>
        public void StartCyclicRead()
        {
            if (cyclicReadWorker != null && cyclicReadWorker.IsBusy)
            {
                return;
            }
            if (cyclicReadWorker == null)
            {
                cyclicReadWorker = new System.ComponentModel.BackgroundWorker();
                // Cancellation support is what lets the CancelAsync call in StopCyclicRead reach
                // the loop in OnCyclicRead.
                cyclicReadWorker.WorkerSupportsCancellation = true;
                cyclicReadWorker.DoWork +=
                    new System.ComponentModel.DoWorkEventHandler(OnCyclicRead);
            }
            
            
            HashSet<IOperation> operatios = new HashSet<IOperation>();
            foreach (Variable variable in this.CheckFlowData)
            {
                if (variable.Unit != null && !variable.Unit.IsConstant)
                {
                    operatios.Add(VariableTable.FindReadOperaion(variable.Unit));
                }
            }
            VariableTable.FindReadOperations(this.CheckFlowData, ref operatios);
            cyclicReadWorker.RunWorkerAsync(operatios);
            
            
        }

        /// <summary>
        /// Each pass first waits ten seconds, checking for cancellation every 100 ms. It then runs
        /// the operations in set order and stops at the first one that returns false or throws a
        /// VariableCommException or VariableInvalidDataException. A pass that succeeds clears
        /// CyclicReadHasError and loops again. A pass that fails sets the flag and ends the loop,
        /// so reading stays stopped until StartCyclicRead is called again.
        /// </summary>
        private void OnCyclicRead(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            System.ComponentModel.BackgroundWorker worker = sender as System.ComponentModel.BackgroundWorker;
            HashSet<IOperation> operations = e.Argument as HashSet<IOperation>;
            // A null or empty set ends the worker at once without touching CyclicReadHasError.
            if (worker != null && operations!=null && operations.Count > 0)
            {
                bool isStopped = false;

                // The wait is measured from ticks, which is reset when each pass starts. The first
                // read therefore comes about ten seconds after the start, and later passes start
                // about ten seconds apart: a pass that takes 3 seconds leaves about 7 seconds of
                // waiting.
                TimeSpan delaySpan = new TimeSpan(0, 0, 10);
                long ticks = DateTime.Now.Ticks;
                bool repeat = true;
                while (repeat)
                {
                    repeat = false;

                    //wait 10 second
                    while (DateTime.Now.Ticks - ticks < delaySpan.Ticks)
                    {
                        if (worker.CancellationPending)
                        {
                            isStopped = true;
                            break;
                        }
                        System.Threading.Thread.Sleep(100);
                    }
                    if (!isStopped)
                    {
                        ticks = DateTime.Now.Ticks;
                        Trace.WriteLine(string.Format(
                            "Start cyclic excute operations : {0}",
                            System.DateTime.Now.ToString()));
                        bool excuteResult = true;
                        // Counts operations that returned without throwing, and is used only in
                        // trace output.
                        int index=0;
                        foreach (IOperation operation in operations)
                        {
                            if (worker.CancellationPending)
                            {
                                isStopped = true;
                                break;
                            }
                            try
                            {
                                excuteResult = operation.Excute();
                                Trace.WriteLine(string.Format(
                                    "cyclic excute operation : {0}",index++));

                            }
                            catch (VariableCommException commEx)
                            {
                                excuteResult = false;
                                Trace.WriteLine(commEx.Message);
                            }
                            catch (VariableInvalidDataException invalidDataEx)
                            {
                                excuteResult = false;
                                Trace.WriteLine(invalidDataEx.Message);
                            }
                            // One failed operation abandons the rest of this pass.
                            if (!excuteResult)
                            {
                                //failed 
                                break;
                            }
                        }
                        
                        Trace.WriteLine(string.Format(
                            "End cyclic excute operations : {0}",
                            System.DateTime.Now.ToLocalTime()));
                        
                        // A cancelled pass leaves CyclicReadHasError unchanged.
                        if (!isStopped)
                        {
                            if (excuteResult)
                            {
                                this.CyclicReadHasError = false;
                                repeat = true;
                            }
                            else
                            {
                                this.CyclicReadHasError = true;
                            }
                        }
                    }
                }
                // Marks the worker's run as ended by cancellation.
                e.Cancel = isStopped;
            }
            
        }

        /// <summary>
        /// Only requests cancellation and does not wait. The reference is dropped at once, so a
        /// following StartCyclicRead builds a new worker even while the old one is still finishing
        /// its pass.
        /// </summary>
        public void StopCyclicRead()
        {
            if (cyclicReadWorker != null && cyclicReadWorker.IsBusy)
            {
                cyclicReadWorker.CancelAsync();
            }
            cyclicReadWorker = null;
        }

        /// <summary>
        /// Same rule as in the first service: true only when the operation is, by reference, the
        /// table's write operation of a variable in PossibleWriteFailedVariables.
        /// </summary>
        protected override bool IsIgnoreFailedOperation(IOperation operation)
        {
            bool ignore = false;

            foreach (Variable v in variableTable.PossibleWriteFailedVariables)
            {
                IOperation wo = variableTable.FindWriteOperation(v);
                if(wo!=null && wo==operation)
                {
                    ignore = true;
                    break;
                }

            }
            return ignore;
        }
    }
}
