/*
 * Reads the saved rollback file, reads the device's current values, and builds a text that sets
 * each saved value beside the current one. It then drives the rollback dialogs in order:
 * confirmation, in-process, completed. ShowRollbackParemeterView installs the RollbackCompleted
 * handler and then calls GetRollbackParemeter, whose device callbacks all end in
 * RaiseRollbackCompleted. On Success the handler shows the confirmation dialog with
 * RollbackString; any other result ends the busy state and closes the tool. When the file names a
 * service parameter, write protection is released and service mode is entered before the read, and
 * service mode is left before the text is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Welbetor.IA.VerificationTool.UI.Model;
using Welbetor.IA.VerificationTool.UI;
using Welbetor.IA.VerificationTool.UI.ViewModel;
using System.Windows;
using System.Threading;
using System.Windows.Forms;
using Welbetor.IA.VerificationTool.Datatypes.Parameters;
using Welbetor.IA.VerificationTool.Datatypes.Messages;
using System.Globalization;
using Welbetor.IA.VerificationTool.Resources;
using Welbetor.IA.Device.AdvFunc.Datatypes.Utility;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using ParameterConverter = Welbetor.IA.Device.AdvFunc.Datatypes.Utility.ParameterConverter;

namespace Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.Rollback
{
    public class RollbackMessageDisplay : VerificationModelBase
    {
        /// <summary>
        /// A single delegate field, not an event list. ShowRollbackParemeterView replaces any
        /// earlier handler, and RaiseRollbackCompleted invokes it.
        /// </summary>
        public EventHandler<SequenceCompletedEventArgs<SequenceResultType>> RollbackCompleted;
        /// <summary>
        /// Holds the comparison text. It is set only on the success paths, just before Success is
        /// raised.
        /// </summary>
        private string rollbackString = string.Empty;
        /// <summary>
        /// Never reassigned, so the path that uses it (a rollback file with no entries) reports OK.
        /// </summary>
        SequenceResultType IsSequenceOK = SequenceResultType.Success;

        public RollbackMessageDisplay(VerificationFunctionContext context)
            : base(context)
        {
        }

        /// <summary>
        /// show rollback parameter detail confirmation window
        /// </summary>
        public void ShowRollbackParemeterView()
        {
            // The handler is assigned before GetRollbackParemeter starts its device calls, so a
            // result raised at once, such as the empty-file case, is not dropped.
            RollbackCompleted = (s, e) =>
            {
                // The dialog is created through the dispatcher, so it runs on the UI thread
                // whichever thread raised the result.
                if (e.Result == SequenceResultType.Success)
                {
                    VerificationContext.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        RollbackParameterView parameterView = new RollbackParameterView();
                        RollbackParameterViewModel parameterViewModel = new RollbackParameterViewModel(parameterView, RollbackString);
                        parameterView.DataContext = parameterViewModel;
                        // Blocks until the dialog closes. It returns true only when the OK command
                        // set DialogResult; closing the window any other way ends the busy state
                        // with no rollback.
                        bool? result = parameterView.ShowDialog();
                        if (result == true)
                        {
                            ShowRollbackInProcessView();
                        }
                        else
                        {
                            VerificationContext.EndBusy();
                        }
                    })); 
                }
                else if (e.Result == SequenceResultType.Cancel)
                {
                    // Cancel and any other failure are handled the same way: the busy state ends
                    // and the tool is closed.
                    VerificationContext.EndBusy();
                    ConnectionErrorMessageUtility.CloseVerificationTool(VerificationContext);
                }
                else
                {
                    VerificationContext.EndBusy();
                    ConnectionErrorMessageUtility.CloseVerificationTool(VerificationContext);
                }
            };
            GetRollbackParemeter();
        }

        /// <summary>
        /// Show rollback inprocess view
        /// </summary>
        private void ShowRollbackInProcessView()
        {
            // Queued on the dispatcher. The worker inside the dialog starts when the dialog loads.
            VerificationContext.Dispatcher.BeginInvoke(new Action(() =>
            {
                RollbackInProcessView inProcessView = new RollbackInProcessView();
                RollbackInProcessViewModel InProcessViewModel = new RollbackInProcessViewModel(inProcessView, VerificationContext);
                inProcessView.DataContext = InProcessViewModel;
                bool? result = inProcessView.ShowDialog();
                // True only when the worker finished with no cancel and no error. Anything else
                // ends the busy state and asks the frame to close.
                if (result == true)
                {
                    ShowRollbackCompletedView();
                }
                else
                {
                    VerificationContext.EndBusy();
                    // Delegate BeginInvoke runs the close request on a thread-pool thread, so it
                    // does not run inside this dispatcher callback.
                    new Action(() =>
                    {
                        VerificationContext.UIFrame.SendCloseRequest();
                    }).BeginInvoke(null, null);
                }
            }));            
        }

        /// <summary>
        /// Show rollback completed view
        /// </summary>
        private void ShowRollbackCompletedView()
        {
            // Reached from a callback already running on the dispatcher thread, so Invoke runs the
            // body at once.
            VerificationContext.Dispatcher.Invoke(new Action(() =>
            {
                RollbackCompletedView completedView = new RollbackCompletedView();
                RollbackCompletedViewModel completedViewModel = new RollbackCompletedViewModel(completedView);
                completedView.DataContext = completedViewModel;
                completedView.ShowDialog();
                // The busy state ends once the dialog closes, whatever its result.
                VerificationContext.EndBusy();
            }));
        }

        /// <summary>
        /// Raises a property change on each set. The confirmation model receives a copy of the
        /// current string.
        /// </summary>
        public string RollbackString
        {
            get
            {
                return rollbackString;
            }
            set
            {
                rollbackString = value;
                this.RaisePropertyChanged("RollbackString");
            }
        }

        #region Private methods
        /// <summary>
        /// Collects the distinct parameter names in the rollback file and notes whether any is a
        /// service parameter. It then reads those names from the device, either inside service mode
        /// or directly, and ends by raising a result. A null file list raises nothing.
        /// </summary>
        private void GetRollbackParemeter()
        {
            List<VerificationToolRollbackParameter> rollbackParameters = new List<VerificationToolRollbackParameter>();
            // The list created above is replaced by the file's contents, which may be null.
            rollbackParameters = RollBackManager.ReadBinaryFile();
            bool isServiceModeExist = false;
            List<string> parameters = new List<string>();
            if (rollbackParameters != null)
            {
                foreach (var parameter in rollbackParameters)
                {
                    // Set once, when the first name found in ServiceParameters appears. Later
                    // entries do not clear it.
                    if (!isServiceModeExist && VerificationToolServiceParameter.ServiceParameters.Contains(parameter.ParameterName))
                    {
                        isServiceModeExist = true;
                    }

                    // Keeps the first occurrence of each name. For example, file entries A, B, A
                    // give the names [A, B].
                    if (!parameters.Contains(parameter.ParameterName))
                    {
                        parameters.Add(parameter.ParameterName);
                    }
                }

                // With no names, the busy state ends and Success is raised. RollbackString is not
                // rebuilt here, so the dialog shows its current value.
                if (parameters.Count > 0)
                {
                    if (isServiceModeExist)
                    {
                        // Service parameters need write protection released before service mode
                        // can be entered. Cancel and failure end the busy state and raise the
                        // matching result.
                        VerificationContext.WriteProtect.ReleaseWriteProtect((isReleased) =>
                        {
                            if (isReleased.Result == SequenceResultType.Success)
                            {
                                EnterServiceModeOperation(parameters, rollbackParameters);
                            }
                            else if (isReleased.Result == SequenceResultType.Cancel)
                            {
                                VerificationContext.EndBusy();
                                RaiseRollbackCompleted(SequenceResultType.Cancel);
                            }
                            else
                            {
                                VerificationContext.EndBusy();
                                RaiseRollbackCompleted(SequenceResultType.False);
                            }
                        });
                    }
                    else
                    {
                        StringBuilder strBuilder = new StringBuilder();
                        ReadVFParameterRequestMessage message = new ReadVFParameterRequestMessage();
                        message.Parameters = parameters;
                        List<ReadVFParameterRequestMessage> messages = new List<ReadVFParameterRequestMessage>();
                        messages.Add(message);
                        // Only when the read succeeds is the text built and Success raised. The
                        // busy state stays on, because the dialog chain ends it later.
                        ReadWriteUtility.ReadVFParameter(messages, new Action<bool, string>((retRead, errorRead) =>
                        {
                            if (retRead)
                            {
                                strBuilder = DisplayRollBackParameter(rollbackParameters);
                                RollbackString = strBuilder.ToString();
                                RaiseRollbackCompleted(SequenceResultType.Success);
                            }
                            else
                            {
                                VerificationContext.EndBusy();
                                RaiseRollbackCompleted(SequenceResultType.False);
                            }
                        }), 3);
                    }
                }
                else
                {
                    VerificationContext.EndBusy();
                    RaiseRollbackCompleted(IsSequenceOK);
                }
            }
            else
            {
                // An unreadable file ends the busy state, as when there is no rollback file.
                VerificationContext.EndBusy();
            }
        }

        /// <summary>
        /// Builds the confirmation text from a header, one line per distinct parameter and a
        /// closing note. Each line comes from the file's stored bytes and the device variable of
        /// the same name.
        /// </summary>
        private StringBuilder DisplayRollBackParameter(List<VerificationToolRollbackParameter> rollbackFileParameters)
        {
            CultureInfo currentCI = Thread.CurrentThread.CurrentUICulture;
            // Switches to the dispatcher thread's UI culture, so resource strings come out in the
            // UI's language when this runs on another thread. The previous culture is restored at
            // the end.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(VerificationContext.Dispatcher.Thread.CurrentUICulture.Name);
            StringBuilder sb = new StringBuilder();
            // Used only to skip names already written, so only the first file entry for a name
            // appears.
            Dictionary<string, DataValue> paraMap = new Dictionary<string, DataValue>();
            sb.Append(Resources.Message_Rollback_Error_Tips + RollBackManager.GetFileLastWriteTime().ToString() + "\r\n\r\n");
            foreach (var parameter in rollbackFileParameters)
            {
                // The service-mode entry has no value to compare, so it is left out of the text.
                if (parameter.ParameterName.Equals("Enter Service Mode"))
                    continue;

                if (paraMap.ContainsKey(parameter.ParameterName))
                    continue;

                Variable deviceVariable = VerificationContext.DeviceVariables.FindVariable(parameter.ParameterName);
                // The device's current value, formatted with the variable's own type and size.
                string currentValue = ParameterConverter.ConverToValueString(deviceVariable.Value, deviceVariable.ValueType, deviceVariable.DataSize, false);
                BinaryByteArrayValue fileValue = new BinaryByteArrayValue(parameter.Value);
                // The saved bytes are decoded with the type stored in the file but the size of the
                // device variable.
                string convertValue = ConvertRollbackDataToString(parameter.Value, parameter.ValueType, deviceVariable.DataSize);
                paraMap.Add(parameter.ParameterName, fileValue);
                // The saved value comes first, then the current value. For a parameter P saved as
                // 2 and now 5, the line is "P:[2/5]".
                sb.AppendLine(string.Format("{0}:[{1}/{2}]", parameter.ParameterName, convertValue, currentValue));
            }

            sb.Append("\r\n" + Resources.Message_Rollback_Note);
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(currentCI.Name);
            return sb;
        }

        /// <summary>
        /// Wraps the raw bytes and casts the stored integer type to Datatype before formatting.
        /// </summary>
        private string ConvertRollbackDataToString(byte[] value, int valueType, int dataSize)
        {
            return ParameterConverter.ConverToValueString(new BinaryByteArrayValue(value), (Datatype)valueType, dataSize, false);
        }

        private void RaiseRollbackCompleted(SequenceResultType result)
        {
            // With no handler set, the result is dropped.
            if (RollbackCompleted != null)
            {
                RollbackCompleted(this, new SequenceCompletedEventArgs<SequenceResultType>(result));
            }
        }
       
        #region enter service mode
        /// <summary>
        /// Enters service mode and, if both the write-protection step and the service-mode write
        /// succeed, reads the parameters. Any other outcome raises Cancel or False and ends the
        /// busy state.
        /// </summary>
        private void EnterServiceModeOperation(List<string> parameters, List<VerificationToolRollbackParameter> rollBackParemeters)
        {
            ServiceModeOperationUtility.EnterServiceMode(VerificationContext, (retWP, retWriteServiceModel) =>
            {
                if (retWP.Result == SequenceResultType.Success)
                {
                    if (retWriteServiceModel)
                    {
                        // Reads happen only inside service mode. The next step leaves service mode
                        // before the text is built.
                        ReadRollBackParameter(parameters, rollBackParemeters);
                    }
                    else
                    {
                        this.RaiseRollbackCompleted(SequenceResultType.False);
                        VerificationContext.EndBusy();
                    }
                }
                else if (retWP.Result == SequenceResultType.Cancel)
                {
                    this.RaiseRollbackCompleted(SequenceResultType.Cancel);
                    VerificationContext.EndBusy();
                }
                else
                {
                    this.RaiseRollbackCompleted(SequenceResultType.False);
                    VerificationContext.EndBusy();
                }
            });
        }

        /// <summary>
        /// Reads the distinct names while in service mode. Both outcomes leave service mode
        /// afterwards.
        /// </summary>
        private void ReadRollBackParameter(List<string> parameters, List<VerificationToolRollbackParameter> rollBackParemeters)
        {
            ReadVFParameterRequestMessage message = new ReadVFParameterRequestMessage();
            message.Parameters = parameters;
            List<ReadVFParameterRequestMessage> messages = new List<ReadVFParameterRequestMessage>();
            messages.Add(message);
            ReadWriteUtility.ReadVFParameter(messages, new Action<bool, string>((retRead, errorRead) =>
            {
                if (retRead)
                {
                    // On success, the text is built only after service mode has been left.
                    LeaveServiceMode(rollBackParemeters);
                }
                else
                {
                    // A failed read in service mode leaves service mode and reports False, so no
                    // confirmation is shown.
                    ServiceModeOperationUtility.LeaveServiceMode(VerificationContext, (retWP, retWrite) =>
                    {
                        this.RaiseRollbackCompleted(SequenceResultType.False);
                        VerificationContext.EndBusy();
                    });
                }
            }), 3);
        }
        #endregion

        #region leave service mode
        /// <summary>
        /// Builds the text and raises Success only when leaving service mode succeeds and its write
        /// returns true. Cancel and failure end the busy state first and then raise the matching
        /// result.
        /// </summary>
        private void LeaveServiceMode(List<VerificationToolRollbackParameter> rollBackParemeters)
        {
            ServiceModeOperationUtility.LeaveServiceMode(VerificationContext, (retWP, retWrite) =>
            {
                if (retWP.Result == SequenceResultType.Success)
                {
                    if (retWrite)
                    {
                        StringBuilder rollbackSb = new StringBuilder();
                        rollbackSb = DisplayRollBackParameter(rollBackParemeters);
                        RollbackString = rollbackSb.ToString();
                        RaiseRollbackCompleted(SequenceResultType.Success);
                    }
                    else
                    {
                        VerificationContext.EndBusy();
                        this.RaiseRollbackCompleted(SequenceResultType.False);
                    }
                }
                else if (retWP.Result == SequenceResultType.Cancel)
                {
                    VerificationContext.EndBusy();
                    this.RaiseRollbackCompleted(SequenceResultType.Cancel);
                }
                else
                {
                    VerificationContext.EndBusy();
                    this.RaiseRollbackCompleted(SequenceResultType.False);
                }
            });
        }
        #endregion
        #endregion
    }
}
