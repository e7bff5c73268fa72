/*
 * Drives the device's first service function through DYFDevice and CommInterface. Each session and
 * each batch of queued operations runs between InitTBBlockMode and ResetTBBlockMode.
 * InitializeService reads the two-byte write-enable parameter into writeEnable and then writes a
 * fixed key there. CloseService writes the saved bytes back, so it restores something only after
 * an initialization whose read succeeded. The read and write methods pass variable groups from
 * DYFRev3Service1Variables to the DeviceService base and refuse writes when a variable is flagged
 * invalid. CreateServiceInfo renders those groups as a timestamped text report.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using QualeNor.Service.Operations;
using QualeNor.Model.Variables;
using System.Windows;
using QualeNor.Model;
using System.ComponentModel;
using QualeNor.Service.DYF.Resource;

namespace QualeNor.Service.DYF.Model
{
    public class DYFRev3Service1 : DeviceService
    {
        //Fields
        #region Fields
        private byte[] writeEnable;
        private DYFRev3Service1Variables variableTable = new DYFRev3Service1Variables();
        private DYFDevice device = new DYFDevice();
        #endregion
        

        //Constructor
        #region Constructor

        //Constructor
        public DYFRev3Service1()
            : base()
        {
            variableTable.Initialize();
        }
        
        #endregion

        /// <summary>
        /// Exposes the typed table to the DeviceService base, so its read and write calls and
        /// FindWriteOperation work on the same variables as this class.
        /// </summary>
        public override VariablesTable VariableTable
        {
            get
            {
                return variableTable;
            }
        }

        /// <summary>
        /// Block tag, parameter and subparameter of the write-enable parameter, used for the read,
        /// the key write and the restore.
        /// </summary>
        public ParameterInfo ServiceWriteEnbale
        {
            get { return variableTable.ServiceWriteEnbaleParamInfo; }
        }

        /// <summary>
        /// Saves the current value, then writes the key. A negative result from either
        /// CommInterface call throws VariableCommException naming the parameter as "tag.parameter".
        /// Only a failed read clears writeEnable, so if the read succeeds and the write fails, the
        /// saved bytes are still written back on close.
        /// </summary>
        private void InitServiceWriteEnable()
        {
            byte[] keys = { 0x00, 0x00 };

            short[] keyLength = { 2 };

            // The buffer must exist before the ref read fills it, and it replaces any value saved
            // by an earlier initialization.
            writeEnable = new byte[2];
            int res = CommInterface.CommExReadFF(this.ServiceWriteEnbale.BlockTag, this.ServiceWriteEnbale.Parameter,
                        this.ServiceWriteEnbale.SubParameter, ref writeEnable, ref keyLength);
            if (res < 0)
            {
                // Clearing the field here is what stops CloseService from writing back a buffer
                // that was never read.
                writeEnable = null;
                throw new VariableCommException(string.Format(Strings.Error_FailedToReadParameter,
                                                string.Format("{0}.{1}", this.ServiceWriteEnbale.BlockTag, this.ServiceWriteEnbale.Parameter)));
            }

            if (res >= 0)
            {
                //write service write enable 53 56 (Ascii char : SV)
                DataUtility.CopyToByteArrayLocal(ref keys, 0x5356, 2, 0);
                res = CommInterface.CommExWriteFF(this.ServiceWriteEnbale.BlockTag, this.ServiceWriteEnbale.Parameter,
                            this.ServiceWriteEnbale.SubParameter, keys, 2);
                if (res < 0)
                {
                    throw new VariableCommException(string.Format(Strings.Error_FailedToWriteParameter,
                                                    string.Format("{0}.{1}", this.ServiceWriteEnbale.BlockTag, this.ServiceWriteEnbale.Parameter)));
                }
            }
        }

        /// <summary>
        /// Writes back the saved enable bytes; does nothing when InitServiceWriteEnable has not
        /// read them successfully.
        /// </summary>
        private void ResetServiceWriteEnable()
        {
            if (this.writeEnable == null)
            {
                return;
            }
            int res = CommInterface.CommExWriteFF(this.ServiceWriteEnbale.BlockTag, this.ServiceWriteEnbale.Parameter,
                        this.ServiceWriteEnbale.SubParameter, this.writeEnable, 2);
            if (res < 0)
            {
                throw new VariableCommException(string.Format(Strings.Error_FailedToWriteParameter,
                                                string.Format("{0}.{1}", this.ServiceWriteEnbale.BlockTag, this.ServiceWriteEnbale.Parameter)));
            }
        }
        
        /// <summary>
        /// Turns a VariableCommException or DeviceException from DYFDevice into false and sets
        /// HasCommError; any other exception type still reaches the caller.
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

        /// <summary>
        /// Same conversion as InitTBBlockMode, applied to leaving block mode.
        /// </summary>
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
        /// Enters block mode, saves and replaces write enable only if that worked, then always
        /// tries to leave block mode. For example, if entering fails, writeEnable is untouched, the
        /// reset still runs and the result is false. Any failing step makes the result false and
        /// sets HasCommError.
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
                    InitServiceWriteEnable();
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
            // Runs whatever happened above, so every InitTBBlockMode attempt here is followed by a
            // reset.
            if (!ResetTBBlockMode())
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Mirror of InitializeService that restores write enable inside block mode. It returns
        /// nothing, so callers learn of failures only through HasCommError.
        /// </summary>
        public override void CloseService()
        {
            bool result = true;
            if (!InitTBBlockMode())
            {
                result = false;
            }
            if (result )
            {
                try
                {
                    ResetServiceWriteEnable();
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
        /// ReadSensorData and CreateTextData combine this list with AmpSensorData and
        /// BandSensorData, always in that order.
        /// </summary>
        public List<Variable> SensorData
        {
            get { return variableTable.SensorData; }
        }

        public List<Variable> AmpSensorData
        {
            get { return variableTable.AmpSensorData; }
        }

        public List<Variable> BandSensorData
        {
            get { return variableTable.BandSensorData; }
        }

        public Variable SensorDataLatch
        {
            get { return variableTable.SensorDataLatch; }
        }

        public List<Variable> SignalProcessingControl
        {
            get { return variableTable.SignalProcessingControl; }
        }
        public List<Variable> SignalProcessingData
        {
            get { return variableTable.SignalProcessingData; }
        }

        public bool ReadSignalProcessingControl()
        {
            return ReadVariables(this.SignalProcessingControl);
        }

        /// <summary>
        /// Checks every variable first. The first one flagged InvalidValue shows a message box and
        /// returns false with nothing written; otherwise the whole group goes to the base
        /// WriteVariables.
        /// </summary>
        public bool WriteSignalProcessingControl()
        {
            foreach (Variable variable in this.SignalProcessingControl)
            {
                if (variable.InvalidValue)
                {
                    MessageBox.Show("Some parameter has invalid value.",
                        "Write Signal Processing Control", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return false;
                }
            }
            return WriteVariables(this.SignalProcessingControl, true);
        }

        public bool ReadSignalProcessingData()
        {
            return ReadVariables(this.SignalProcessingData);
        }

        /// <summary>
        /// Builds two operations that ExcuteOperations runs in order: the variable's write
        /// operation from the table, then one that clears its modified flag.
        /// </summary>
        public bool WriteSensorDataLatch()
        {
            if (this.SensorDataLatch.InvalidValue)
            {
                MessageBox.Show("Sensor Data Latch has invalid value.",
                    "Write Sensor Data Latch", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return false;
            }

            List<IOperation> operations = new List<IOperation>();
            operations.Add(VariableTable.FindWriteOperation(this.SensorDataLatch));
            operations.Add(new ClearVariableModifiedOperation() { Variable = this.SensorDataLatch });

            return ExcuteOperations(operations.ToList());
        }

        /// <summary>
        /// Wraps the base handling of queued operations: entering block mode runs before it and
        /// leaving block mode runs after it, both as Operation objects passed to ExcuteOperation.
        /// </summary>
        protected override void OnExcutedOperation(object sender, System.ComponentModel.DoWorkEventArgs e)
        {

            ExcuteOperation(new QualeNor.Service.Operations.Operation() { ExcuteAction = device.InitTBBlockMode });
            base.OnExcutedOperation(sender, e);
            ExcuteOperation(new QualeNor.Service.Operations.Operation() { ExcuteAction = device.ResetTBBlockMode });
        }

        public bool ReadSensorData()
        {
            List<Variable> variables = new List<Variable>();
            variables.AddRange(this.SensorData);
            variables.AddRange(this.AmpSensorData);
            variables.AddRange(this.BandSensorData);
            return ReadVariables(variables);
        }

        /// <summary>
        /// The report is the header line, an empty line from the two newlines, then the three group
        /// sections.
        /// </summary>
        public override string CreateServiceInfo()
        {
            string sensorInfo = CreateHeader();
            sensorInfo += string.Format("{0}{0}", System.Environment.NewLine);
            sensorInfo += CreateTextData();
            return sensorInfo;
        }

        /// <summary>
        /// Each section starts with a newline, the header and another newline, then one row per
        /// variable. A row is the label left-aligned in 20 characters, a tab, a comma, a tab, the
        /// display value and CRLF. For example, label Gain with value 3 gives Gain plus 16 spaces,
        /// then "\t, \t3\r\n".
        /// </summary>
        private string CreateGroupTextData(string header, List<Variable> variables)
        {
            string text = string.Format("{0}{1}{0}", System.Environment.NewLine, header);
            foreach (Variable variable in variables)
            {
                text += string.Format("{0,-20:s}\t, \t{1:s}\r\n", variable.Label, variable.DisplayValue);
            }
            return text;
        }

        /// <summary>
        /// Sections come out as Signal Processing Control, then Signal Processing Data, then the
        /// three sensor lists merged under one Sensor Data heading.
        /// </summary>
        private string CreateTextData()
        {
            List<Variable> sensorData = new List<Variable>();
            sensorData.AddRange(this.SensorData);
            sensorData.AddRange(this.AmpSensorData);
            sensorData.AddRange(this.BandSensorData);

            string text = string.Empty;
            text += CreateGroupTextData("------------ Signal Processing Control ------------", this.SignalProcessingControl);
            text += CreateGroupTextData("------------ Signal Processing Data ---------------", this.SignalProcessingData);
            text += CreateGroupTextData("------------ Sensor Data --------------------------", sensorData);

            return text;
        }

        /// <summary>
        /// Month and day are zero-padded to two digits, while hour, minute and second are not.
        /// Month 7, day 3, hour 9, minute 5 and second 7 give 07/03/, then the year, then 9:5:7.
        /// </summary>
        private string CreateHeader()
        {
            string sensorModel = "DYF-FF";
            string dateTime = string.Format(
                "{0:00}/{1:00}/{2:d} {3:d}:{4:d}:{5:d}",
                System.DateTime.Now.Month,
                System.DateTime.Now.Day,
                System.DateTime.Now.Year,
                System.DateTime.Now.Hour,
                System.DateTime.Now.Minute,
                System.DateTime.Now.Second);

            return string.Format("{0} Sensor Information  {1}", sensorModel, dateTime); 

        }
        /// <summary>
        /// Returns true when the operation is the very instance the table gives as the write
        /// operation of a variable in PossibleWriteFailedVariables. The comparison is by reference,
        /// and variables with no write operation never match.
        /// </summary>
        protected override bool IsIgnoreFailedOperation(IOperation operation)
        {
            bool ignore = false;

            foreach (Variable v in variableTable.PossibleWriteFailedVariables)
            {
                IOperation wo = variableTable.FindWriteOperation(v);
                if (wo != null && wo == operation)
                {
                    ignore = true;
                    break;
                }

            }
            return ignore;
        }
       
    }
}
