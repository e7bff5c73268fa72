/*
 * Reads the saved rollback parameters and reads their current device values. It then shows the
 * user a recovery-versus-current comparison and leads through the rollback dialogs.
 * RollbackMessageDisplay.ShowRollbackParemeterView attaches a RollbackCompleted handler first,
 * then GetRollbackParemeter loads the list. When a listed service parameter is present, that path
 * releases write protection, enters service mode, reads the parameter names and leaves service
 * mode again. Each outcome reaches the handler through RaiseRollbackCompleted, and on Success the
 * text held in RollbackString goes to a RollbackParameterViewModel, whose Ok command closes its
 * dialog with a true result. A confirmed comparison dialog opens the in-process dialog and then
 * the completed dialog, while the other paths end the busy state.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Input;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.VerificationTool.Datatypes.Messages;
using Welbetor.IA.VerificationTool.Datatypes.Parameters;
using Welbetor.IA.VerificationTool.Resources;
using Welbetor.IA.VerificationTool.UI;
using Welbetor.IA.VerificationTool.UI.Model;
using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;

namespace Welbetor.IA.Dtm.VerificationTool.UI.AXG.HART.Rollback
{
    /// <summary>
    /// Rollback view model class.
    /// </summary>
    public class RollbackParameterViewModel : ObservableObject
    {
        /// <summary>
        /// View to display.
        /// </summary>
        private Window view;
        /// <summary>
        /// Ok command.
        /// </summary>
        private RelayCommand okCommand;
        /// <summary>
        /// Rollback content.
        /// </summary>
        private string rollbackString = string.Empty;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="view">View object.</param>
        /// <param name="rollbackString">Rollback content.</param>
        public RollbackParameterViewModel(Window view, string rollbackString)
        {
            // The view is kept so OnOK can set its DialogResult later; a null view throws on the
            // next line when the Loaded handler is attached.
            this.view = view;

            this.view.Loaded += new RoutedEventHandler(view_Loaded);
            // Assigning through the property instead of the field raises the change notification,
            // so a binding made before or after construction shows the same text.
            this.RollbackString = rollbackString;
        }

        /// <summary>
        /// Handles the Loaded event of the view.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void view_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Gets the Ok command.
        /// </summary>
        /// <value>Ok command.</value>
        public ICommand OkCommand
        {
            get
            {
                if (this.okCommand == null)
                {
                    // The command is built on first access and cached, so every binding to
                    // OkCommand receives the same instance.
                    this.okCommand = new RelayCommand((p) => this.OnOK(p));
                }
                return this.okCommand;
            }
        }

        /// <summary>
        /// Handle Ok Command.
        /// </summary>
        /// <param name="parameter">Command Parameter.</param>
        private void OnOK(object parameter)
        {
            // Setting DialogResult on a window opened with ShowDialog closes it and makes
            // ShowDialog return true, which is the only way RollbackMessageDisplay continues to
            // the in-process dialog.
            this.view.DialogResult = true;
        }

        /// <summary>
        /// Gets or sets the Rollback content.
        /// </summary>
        /// <value>
        /// The rollback content.
        /// </value>
        public string RollbackString
        {
            get
            {
                return this.rollbackString;
            }

            set
            {
                this.rollbackString = value;
                // The name string must match the property name exactly, or bound controls on the
                // comparison dialog will not refresh.
                this.RaisePropertyChanged("RollbackString");
            }
        }
    }

    /// <summary>
    /// Rollback Message Display.
    /// </summary>
    public class RollbackMessageDisplay : ObservableObject
    {
        /// <summary>
        /// Sequence is completed.
        /// </summary>
        public EventHandler<SequenceCompletedEventArgs<SequenceResultType>> RollbackCompleted;

        /// <summary>
        /// The output result information.
        /// </summary>
        private string rollbackString = string.Empty;

        /// <summary>
        /// Result reported when no rollback parameter has to be read.
        /// </summary>
        private SequenceResultType IsSequenceOK = SequenceResultType.Success;

        /// <summary>
        /// Show Rollback ParemeterView.
        /// </summary>
        public void ShowRollbackParemeterView()
        {
            // The read may finish on a callback thread, so the handler below is assigned before
            // the read starts and is in place when RaiseRollbackCompleted fires.
            // Success opens the comparison dialog; Warning and Error both end the busy state and
            // close the tool, so nothing is restored after a failed read.
            this.RollbackCompleted = delegate(object s, SequenceCompletedEventArgs<SequenceResultType> e)
            {
                // success
                if (e.Result == SequenceResultType.Success)
                {
                    // BeginInvoke queues the dialog on the UI dispatcher, because window creation
                    // must happen there; the handler itself returns before the dialog opens.
                    FunctionContext.Instance.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        RollbackParameterView view = new RollbackParameterView();
                        // The text passed in was stored in RollbackString by
                        // DisplayRollBackParameter before Success was raised.
                        RollbackParameterViewModel viewModel = new RollbackParameterViewModel(view, this.RollbackString);
                        view.DataContext = viewModel;
                        // ShowDialog blocks this dispatcher callback until the window closes. It
                        // returns true only when OnOK set DialogResult, and false when the window
                        // is closed in any other way.
                        bool? showDialog = view.ShowDialog();
                        if (showDialog == true)
                        {
                            this.ShowRollbackInProcessView();
                        }
                        else
                        {
                            // Cancelling the comparison dialog ends the busy state without
                            // starting the rollback dialogs.
                            FunctionContext.Instance.EndBusy();
                        }
                    }));
                }
                else
                {
                    // warning
                    if (e.Result == SequenceResultType.Warning)
                    {
                        // Every path that raises Warning has already called EndBusy itself, some
                        // before and some after raising, so EndBusy runs twice for this result
                        // before the tool is closed.
                        FunctionContext.Instance.EndBusy();
                        ConnectionErrorMessageUtility.CloseVerificationTool();
                    }
                    // error 
                    else
                    {
                        FunctionContext.Instance.EndBusy();
                        ConnectionErrorMessageUtility.CloseVerificationTool();
                    }
                }
            };
            // When ReadBinaryFile returns null, GetRollbackParemeter raises no event, so this
            // handler never runs and no dialog opens.
            this.GetRollbackParemeter();
        }

        /// <summary>
        /// Show Rollback In Process View.
        /// </summary>
        private void ShowRollbackInProcessView()
        {
            // This is reached from inside the comparison dialog's dispatcher callback, so
            // BeginInvoke queues the in-process dialog to open after that callback returns instead
            // of nesting inside it.
            FunctionContext.Instance.Dispatcher.BeginInvoke(new Action(() =>
            {
                RollbackInProcessView view = new RollbackInProcessView();
                RollbackInProcessViewModel viewModel = new RollbackInProcessViewModel(view);
                view.DataContext = viewModel;
                // A true result continues to the completed dialog; any other result, including
                // closing the window, ends the busy state and asks the frame to close.
                bool? showDialog = view.ShowDialog();
                if (showDialog == true)
                {
                    this.ShowRollbackCompletedView();
                }
                else
                {
                    FunctionContext.Instance.EndBusy();
                    Action action = delegate()
                    {
                        FunctionContext.Instance.UIFrame.SendCloseRequest();
                    };
                    // The close request runs asynchronously through the delegate's BeginInvoke, so
                    // this dispatcher callback returns without waiting for the frame to handle it.
                    action.BeginInvoke(null, null);
                }
            }));
        }

        /// <summary>
        /// Show Rollback Completed View.
        /// </summary>
        private void ShowRollbackCompletedView()
        {
            // Invoke runs the action directly when the caller is already on the dispatcher thread,
            // as it is when called from ShowRollbackInProcessView's queued callback.
            FunctionContext.Instance.Dispatcher.Invoke(new Action(() =>
            {
                RollbackCompletedView rollbackCompletedView = new RollbackCompletedView();
                RollbackCompletedViewModel rollbackCompletedViewModel = new RollbackCompletedViewModel(rollbackCompletedView);
                rollbackCompletedView.DataContext = rollbackCompletedViewModel;
                // The dialog result is not checked, so the busy state ends however the completed
                // dialog is closed.
                rollbackCompletedView.ShowDialog();
                FunctionContext.Instance.EndBusy();
            }));
        }

        /// <summary>
        /// Gets or sets the Rollback content.
        /// </summary>
        /// <value>
        /// The rollback content.
        /// </value>
        public string RollbackString
        {
            get
            {
                return this.rollbackString;
            }

            set
            {
                this.rollbackString = value;
                this.RaisePropertyChanged("RollbackString");
            }
        }

        /// <summary>
        /// Gets the Rollback Parameter.
        /// </summary>
        private void GetRollbackParemeter()
        {
            // The empty list is replaced at once by the file read result, which can be null.
            var rollbackParameters = new List<VerificationToolRollbackParameter>();
            rollbackParameters = ParameterRollBackManager.Instance.ReadBinaryFile();
            // Once set, this flag stays true. It decides whether the read goes through
            // write-protect release and service mode or is sent directly.
            bool isServiceParameter = false;
            // Holds the distinct names in first-seen order and becomes the read request; for
            // example, entries A, B, A give [A, B].
            List<string> parameters = new List<string>();
            // When ReadBinaryFile returns null, the busy state is ended, as when there is no
            // rollback file.
            if (rollbackParameters != null)
            {
                foreach (var rollbackParameter in rollbackParameters)
                {
                    // Check if there is Service Parameter to release write protect then read and leave service
                    if (!isServiceParameter && VerificationToolServiceParameter.ServiceParameters.Contains(rollbackParameter.ParameterName))
                    {
                        isServiceParameter = true;
                    }

                    if (!parameters.Contains(rollbackParameter.ParameterName))
                    {
                        parameters.Add(rollbackParameter.ParameterName);
                    }
                }

                if (parameters.Count > 0)
                {
                    if (isServiceParameter)
                    {
                        // The release is asynchronous: on Success the callback continues into
                        // service mode, otherwise it ends the busy state and forwards Warning or
                        // Error.
                        FunctionContext.Instance.WriteProtect.ReleaseWriteProtect(isReleased =>
                        {
                            if (isReleased.Result == SequenceResultType.Success)
                            {
                                // Enter Service Mode
                                this.EnterServiceModeOperation(parameters, rollbackParameters);
                            }
                            else
                            {
                                // Warning
                                if (isReleased.Result == SequenceResultType.Warning)
                                {
                                    FunctionContext.Instance.EndBusy();
                                    this.RaiseRollbackCompleted(SequenceResultType.Warning);
                                }
                                // Error
                                else
                                {
                                    FunctionContext.Instance.EndBusy();
                                    this.RaiseRollbackCompleted(SequenceResultType.Error);
                                }
                            }
                        });
                    }
                    else
                    {
                        StringBuilder strBuilder = new StringBuilder();

                        var messages = new List<AdvanceFunctionRequestMessage>
                        {
                            new ReadParameterRequestMessage
                            {
                                Parameters = parameters
                            }
                        };

                        // Without a service parameter, the names are read without entering service
                        // mode. Success is raised only after RollbackString holds the new text, so
                        // the handler hands the current text to the dialog.
                        ReadWriteUtility.ReadParameter(messages, (retRead, errorRead) =>
                        {
                            if (retRead)
                            {
                                strBuilder = this.DisplayRollBackParameter(rollbackParameters);
                                this.RollbackString = strBuilder.ToString();
                                this.RaiseRollbackCompleted(SequenceResultType.Success);
                            }
                            else
                            {
                                FunctionContext.Instance.EndBusy();
                                this.RaiseRollbackCompleted(SequenceResultType.Error);
                            }
                        }, 3);
                    }

                    // The method returns at once; the outcome arrives later through the callbacks
                    // above.
                    return;
                }
                else
                {
                    // With a file that has no entries, the busy state ends and the Success held in
                    // IsSequenceOK is raised. RollbackString is not rebuilt on this path.
                    FunctionContext.Instance.EndBusy();
                    this.RaiseRollbackCompleted(this.IsSequenceOK);
                }
            }
            else
            {
                FunctionContext.Instance.EndBusy();
            }
        }

        /// <summary>
        /// Display RollBack Parameter.
        /// </summary>
        /// <param name="rollbackParameters">Rollback Parameters.</param>
        /// <returns>Rollback Parameters.</returns>
        private StringBuilder DisplayRollBackParameter(List<VerificationToolRollbackParameter> rollbackParameters)
        {
            StringBuilder strResult = new StringBuilder();
            // Records the names already written, so a name repeated in the file appears once,
            // using the first entry's stored value; entries X=1 then X=2 show only the value 1.
            Dictionary<string, DataValue> rollbackParamsCollection = new Dictionary<string, DataValue>();

            // Add last verification error date
            strResult.Append("Last verification error date:" + ParameterRollBackManager.Instance.GetFileLastWriteTime() + "\r\n\r\n");
            foreach (var rollback in rollbackParameters)
            {
                // ignore Enter/Leave Service Mode ==> Value is the same between error occur and rollback action
                // ignore duplicate parameter
                if (!rollback.ParameterName.Equals("Enter Service Mode") && !rollbackParamsCollection.ContainsKey(rollback.ParameterName))
                {
                    // Current Value
                    DataValue cValue = FunctionContext.Instance.Variables.GetVariablesValue(rollback.ParameterName);
                    // The current value is converted using the rollback entry's stored type, so
                    // both sides of a line are formatted with the same Datatype.
                    string cString = ParameterConverter.ConverToValueString(cValue, (Datatype)rollback.ValueType);

                    // Add parameter to collection in order to ignores duplicate
                    rollbackParamsCollection.Add(rollback.ParameterName, new BinaryByteArrayValue(rollback.Value));
                    // Each line reads Name:[recovery / current]; for example, converted values 5
                    // and 7 give "Name:[5 / 7]".
                    strResult.Append(rollback.ParameterName);
                    strResult.Append(":[");
                    strResult.Append(this.ConvertRollbackDataToString(rollback.Value, rollback.ValueType));
                    strResult.Append(" / " + cString + "]");
                    strResult.Append("\r\n");
                }
            }

            // The closing note tells the user which side of the slash is the recovery value.
            strResult.Append("\r\n(Note:ParamName:[Recovery Value / Current Value])");
            return strResult;
        }

        private string ConvertRollbackDataToString(byte[] value, int valueType)
        {
            // The stored bytes are wrapped as a BinaryByteArrayValue and converted with the stored
            // integer cast to Datatype, the same converter used for current values.
            return ParameterConverter.ConverToValueString(new BinaryByteArrayValue(value), (Datatype)valueType);
        }

        private void RaiseRollbackCompleted(SequenceResultType result)
        {
            // With no subscriber, the result is dropped; ShowRollbackParemeterView assigns the
            // handler before any read starts.
            if (this.RollbackCompleted != null)
            {
                this.RollbackCompleted(this, new SequenceCompletedEventArgs<SequenceResultType>(result));
            }
        }

        /// <summary>
        /// Enter Service Mode Operation.
        /// </summary>
        /// <param name="parameters">Parameter name.</param>
        /// <param name="rollBackParemeters">Rollback parameter.</param>
        private void EnterServiceModeOperation(List<string> parameters, List<VerificationToolRollbackParameter> rollBackParemeters)
        {
            // Entering service mode reports a sequence result and whether the service-mode write
            // succeeded; both must succeed before the parameters are read.
            ServiceModeOperationUtility.EnterServiceMode((retWP, retWriteServiceModel) =>
            {
                if (retWP.Result == SequenceResultType.Success)
                {
                    if (retWriteServiceModel)
                    {
                        this.ReadRollBackParameter(parameters, rollBackParemeters);
                    }
                    else
                    {
                        // Here the event is raised before EndBusy, and the handler also calls
                        // EndBusy for Error.
                        this.RaiseRollbackCompleted(SequenceResultType.Error);
                        FunctionContext.Instance.EndBusy();
                    }
                }
                else
                {
                    // Warning
                    if (retWP.Result == SequenceResultType.Warning)
                    {
                        this.RaiseRollbackCompleted(SequenceResultType.Warning);
                        FunctionContext.Instance.EndBusy();
                    }
                    // Error
                    else
                    {
                        this.RaiseRollbackCompleted(SequenceResultType.Error);
                        FunctionContext.Instance.EndBusy();
                    }
                }
            });
        }

        /// <summary>
        /// Read RollBack Parameter.
        /// </summary>
        /// <param name="parameters">Parameter.</param>
        /// <param name="rollBackParemeters">Rollback Paremeters.</param>
        private void ReadRollBackParameter(List<string> parameters, List<VerificationToolRollbackParameter> rollBackParemeters)
        {
            var messages = new List<AdvanceFunctionRequestMessage>
            {
                new ReadParameterRequestMessage
                {
                    Parameters = parameters
                }
            };

            // Reads the same distinct names while the device is in service mode.
            ReadWriteUtility.ReadParameter(messages, (retRead, errorRead) =>
            {
                if (retRead)
                {
                    // Service mode is left before the comparison text is built, so the text is
                    // produced only after the leave sequence reports back.
                    this.LeaveServiceMode(rollBackParemeters);
                }
                else
                {
                    // A failed read leaves service mode and raises Error, so no comparison
                    // dialog is opened.
                    ServiceModeOperationUtility.LeaveServiceMode((retWP, retWrite) =>
                    {
                        // Error is raised whatever the leave callback reports.
                        this.RaiseRollbackCompleted(SequenceResultType.Error);
                        FunctionContext.Instance.EndBusy();
                    });
                }
            }, 3);
        }

        /// <summary>
        /// Leave Service Mode.
        /// </summary>
        /// <param name="rollBackParemeters">Rollback Parameters.</param>
        private void LeaveServiceMode(List<VerificationToolRollbackParameter> rollBackParemeters)
        {
            // Success needs both a successful leave sequence and a true write result; a failed
            // leave raises Warning or Error even though the read succeeded, so no comparison
            // dialog opens.
            ServiceModeOperationUtility.LeaveServiceMode((retWP, retWrite) =>
            {
                if (retWP.Result == SequenceResultType.Success)
                {
                    if (retWrite)
                    {
                        StringBuilder strBuilder = new StringBuilder();
                        strBuilder = this.DisplayRollBackParameter(rollBackParemeters);
                        // The property is set before Success is raised, so the handler passes the
                        // new comparison text to the dialog's view model.
                        this.RollbackString = strBuilder.ToString();
                        this.RaiseRollbackCompleted(SequenceResultType.Success);
                    }
                    else
                    {
                        FunctionContext.Instance.EndBusy();
                        this.RaiseRollbackCompleted(SequenceResultType.Error);
                    }
                }
                else
                {
                    // Warning
                    if (retWP.Result == SequenceResultType.Warning)
                    {
                        FunctionContext.Instance.EndBusy();
                        this.RaiseRollbackCompleted(SequenceResultType.Warning);
                    }
                    // Error
                    else
                    {
                        FunctionContext.Instance.EndBusy();
                        this.RaiseRollbackCompleted(SequenceResultType.Error);
                    }
                }
            });
        }
    }
}
