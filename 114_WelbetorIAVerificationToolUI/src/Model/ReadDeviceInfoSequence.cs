/*
 * Reads a fixed list of device-information parameters from the device one request at a time, reads
 * two more parameters inside service mode, and saves the collected values to a dataset file. A
 * caller resets progress with StartRead, then calls ReadNextOne again from each completion
 * callback until it returns false. parameterIndex is the only progress state, and it moves forward
 * only when a read succeeds. isBusy is set when a request starts and cleared in each completion
 * callback before the caller's callback runs. The save step takes values from the shared
 * FunctionContext variable list by name, so it has to follow the reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.VerificationTool.Datatypes.Messages;
using Welbetor.IA.VerificationTool.Datatypes.Parameters;
using Welbetor.IA.VerificationTool.Resources;

namespace Welbetor.IA.VerificationTool.UI.Model
{
    /// <summary>
    /// Several names share one value: Success, Succeed, Completed and Done equal True (2), Error
    /// equals False (0), and Stoped and UserCancelling equal Cancel (1), so a check against True
    /// also matches those aliases.
    /// </summary>
    public enum SequenceResultType
    {
        False,
        Cancel,
        True,
        ConnectionError,
        Warning,
        Retry,
        Success = True,
        Succeed = True,
        Completed = True,
        Done = True,
        Error = False,
        Stoped = Cancel,
        UserCancelling = Cancel
    }

    public class ReadDeviceInfoSequence
    {
        #region Members

        /// <summary>
        /// Lazily built list of parameter names, in the order they are read; the constructor fills
        /// it through GetDeviceInfoParameterNames.
        /// </summary>
        protected List<string> deviceInfoParameters;

        /// <summary>
        /// True while an asynchronous read, service-mode read or save is in progress; each callback
        /// clears it.
        /// </summary>
        private bool isBusy = false;

        private List<string> deviceInfoParamNames;

        /// <summary>
        /// Position of the last name that was read successfully; -1 means none yet, so the next
        /// read asks for entry 0.
        /// </summary>
        private int parameterIndex = -1;

        #endregion

        #region Constructors

        /// <summary>
        /// Calls the name getter so the list is built before any other member runs.
        /// </summary>
        public ReadDeviceInfoSequence()
        {
            GetDeviceInfoParameterNames();
        }

        public ReadDeviceInfoSequence(VerificationFunctionContext verificationFunctionContext)
            : this()
        {
            this.VerificationContext = verificationFunctionContext;
        }

        /// <summary>
        /// The context the sequence was made for; null when made without one.
        /// </summary>
        public VerificationFunctionContext VerificationContext { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// Builds the list only on the first call and returns the same instance after that; a
        /// derived class can override this to supply a different list.
        /// </summary>
        protected virtual List<string> GetDeviceInfoParameterNames()
        {
            if (deviceInfoParameters == null)
            {
                deviceInfoParameters = new List<string>()
                {
                    "Basic model code",
                    "Suffix Config 1",
                    "Suffix Config 2",
                    "Option 1",
                    "Option 2",
                    "Option 3",
                    "Option 4",

                    "Remote sensor basic model code",
                    "Remote sensor suffix Config 1",
                    "Remote sensor suffix Config 2",
                    "Remote sensor option 1",
                    "Remote sensor option 2",
                    "Remote sensor option 3",
                    "Remote sensor option 4",

                    "IO Type",
                    "Low MF",
                    "High MF",
                    "Low MF(EDF)",
                    "High MF(EDF)",
                    "Select flow sensor",
                    "Measure mode",
                    "Nominal size unit",
                    "Nominal size",
                    "Zero",
                    "Main board revision",
                    "Sensor board revision",
                    "Indicator board revision",
                    "Tag number",
                    "Transmitter serial NO",
                    "Flow sensor serial NO",
                    "Operation time",
                    "PV flow select",

                    "Velocity flow span",
                    "Velocity flow unit",
                    "Velocity flow damping AO/frequency",
                    "Volume flow span",
                    "Volume flow unit",
                    "Time unit",
                    "Volume flow damping AO/frequency",
                    "Mass flow span",
                    "Mass flow unit",
                    "Mass flow damping AO/frequency",
                    "Flow noise damping",
                    "Flow noise span",
                    "Velocity Check",

                    "Nominal size unit",
                    "Nominal size",
                    "SP Order"

            };
            }
            return deviceInfoParameters;
        }

        public int ParameterIndex
        {
            get { return parameterIndex; }
        }

        public bool IsBusy
        {
            get { return isBusy; }
        }

        public bool IsCompleted
        {
            // The list has 48 entries, so reading is complete once parameterIndex reaches 47. With
            // zero entries the check is -1 >= -1, which is already true before any read.
            get { return ParameterIndex >= ParametersCount - 1; }
        }

        public int ParametersCount
        {
            get { return GetDeviceInfoParameterNames().Count(); }
        }

        private string GetDeviceInfoParamName(int index)
        {
            return GetDeviceInfoParameterNames().ElementAt(index);
        }

        /// <summary>
        /// Resets progress so that the next ReadNextOne starts again from the first name.
        /// </summary>
        public void StartRead()
        {
            isBusy = false;
            parameterIndex = -1;
        }

        /// <summary>
        /// Create read variable request message
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        private ReadParameterRequestMessage CreateReadRequestMessage(int index)
        {
            return CreateReadRequestMessage(new List<string> { GetDeviceInfoParamName(index) });
        }

        private ReadParameterRequestMessage CreateReadRequestMessage(List<string> ids)
        {
            return new ReadParameterRequestMessage { Parameters = ids };
        }

        /// <summary>
        /// Returns an empty string for an out-of-range index, whereas GetDeviceInfoParamName throws
        /// in that case.
        /// </summary>
        private string GetParameterName(int index)
        {
            var parameterNames = GetDeviceInfoParameterNames();

            if (index >= 0 && index < parameterNames.Count)
            {
                return parameterNames[index];
            }
            else return string.Empty;
        }

        /// <summary>
        /// Read next one
        /// </summary>
        /// <returns></returns>
        public bool ReadNextOne(Action<bool> onReaded)
        {
            Action<bool, string> acoReaded = null;
            // Returns false without sending anything once every name has been read. Otherwise it
            // requests entry ParameterIndex + 1 and returns true at once, and the result arrives
            // through onReaded.
            if (!IsCompleted)
            {
                isBusy = true;

                var messages = new List<AdvanceFunctionRequestMessage>
                {
                    CreateReadRequestMessage(ParameterIndex + 1)
                };

                if (acoReaded == null)
                {
                    acoReaded = delegate (bool result, string error)
                    {
                        isBusy = false;
                        if (result)
                        {
                            // The index moves only on success, so after a failed read the next
                            // call asks for the same name again.
                            parameterIndex++;
                        }

                        if (onReaded != null) onReaded(result);
                    };
                }

                ReadWriteUtility.ReadParameter(messages, acoReaded, 3);

                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Reads "Sensor type" and "DC noise cut" in a single request and passes only the success
        /// flag on to the caller.
        /// </summary>
        private bool ReadSensorType(Action<bool> onReaded)
        {
            var messages = new List<AdvanceFunctionRequestMessage>();
            messages.Add(CreateReadRequestMessage(new List<string> { "Sensor type", "DC noise cut" }));
            ReadWriteUtility.ReadParameter(messages, delegate(bool result, string error)
            {
                if (onReaded != null) onReaded(result);
            }, 3);
            return true;
        }

        /// <summary>
        /// Enters service mode, reads the sensor parameters, then leaves service mode whatever the
        /// read result was. The outcome comes only from the read, and the leave result is ignored.
        /// If the device does not enter service mode, the outcome is False, and a cancelled entry
        /// gives Cancel. The method returns true at once.
        /// </summary>
        public bool ReadSeviceModeParameters(Action<SequenceResultType> onReaded)
        {
            isBusy = true;

            ServiceModeOperationUtility.EnterServiceMode(delegate(SequenceReadWriteResult retWP, bool entered)
            {
                if (retWP.Result == SequenceResultType.True)
                {
                    if (entered)
                    {
                        ReadSensorType(delegate(bool result)
                        {
                            ServiceModeOperationUtility.LeaveServiceMode(delegate(SequenceReadWriteResult retWPL, bool isleft)
                            {
                                isBusy = false;
                                if (onReaded != null)
                                {
                                    if (result)
                                        onReaded(SequenceResultType.True);
                                    else onReaded(SequenceResultType.False);
                                }
                            });
                        });
                    }
                    else
                    {
                        isBusy = false;
                        if (onReaded != null) onReaded(SequenceResultType.False);
                    }
                }
                else if (retWP.Result == SequenceResultType.Cancel)
                {
                    isBusy = false;
                    if (onReaded != null) onReaded(SequenceResultType.Cancel);
                }
                else
                {
                    isBusy = false;
                    if (onReaded != null) onReaded(SequenceResultType.False);
                }
            });

            return true;

        }

        /// <summary>
        /// Get all of the variables with string
        /// </summary>
        public List<VerificationToolParameter> AllVariables
        {
            get
            {
                return FunctionContext.Instance.Variables.StandardVFVariables;
            }
        }

        /// <summary>
        /// Get all of the variables with string
        /// </summary>
        public List<string> DeviceInfoParamNames
        {
            get
            {
                // Built once from deviceInfoParameters plus "Sensor type", so it depends on the
                // constructor having filled that field. "DC noise cut" is read but not listed
                // here, so it is not saved.
                if (deviceInfoParamNames == null)
                {
                    deviceInfoParamNames = new List<string>();
                    deviceInfoParamNames.AddRange(deviceInfoParameters);
                    deviceInfoParamNames.Add("Sensor type");
                }
                return deviceInfoParamNames;
            }
        }

        /// <summary>
        /// Save all variables to data set file
        /// </summary>
        /// <returns></returns>
        public bool SaveDeviceInfoToDataset(Action<bool> onSaved)
        {
            // Sends all matching variables in one save message and returns true at once; the real
            // result goes to onSaved.
            isBusy = true;

            var list = GetParameterDatas(AllVariables, DeviceInfoParamNames);
            var dataSetRequestMessage = new SaveToDatasetRequestMessage
            {
                Parameters = new List<VerificationToolParameter>(),
            };
            dataSetRequestMessage.Parameters.AddRange(list);
            var messages = new List<AdvanceFunctionRequestMessage>
            {
                dataSetRequestMessage
            };

            ReadWriteUtility.SaveToDataset(messages, delegate(bool retSave, string error)
            {
                // On failure an error box is shown before isBusy is cleared and the callback runs.
                if (!retSave)
                {
                    FunctionContext.Instance.UIFrame.ShowMessageBox(Resources.Resources.Message_Save_DeviceInfo_Parameter_Failed,
                        Resources.Resources.Caption_Verification_Tool, MessageBoxButton.OK, MessageBoxImage.Error);
                }
                isBusy = false;
                if (onSaved != null) onSaved(retSave);
            });

            return true;
        }

        /// <summary>
        /// Keeps the order of parameterNames and skips names with no matching variable. Find takes
        /// the first match, so a name that appears twice in the list adds the same parameter twice.
        /// </summary>
        private List<VerificationToolParameter> GetParameterDatas(List<VerificationToolParameter> variables,
            List<string> parameterNames)
        {
            var parameterList = new List<VerificationToolParameter>();
            foreach (var name in parameterNames)
            {
                var parameter = variables.Find(v => v.ParameterName == name);
                if (parameter != null)
                {
                    parameterList.Add(parameter);
                }
            }
            return parameterList;
        }

        #endregion
    }
}
