using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using Welbetor.IA.Device.AdvFunc.UI.Model;
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.SELVATRA.Verification.Datatypes;
using Welbetor.IA.SELVATRA.Verification.Resources;
using Welbetor.IA.SELVATRA.Verification.UI.Model;
using Welbetor.IA.SELVATRA.Verification.UI.Utility;

namespace Welbetor.IA.SELVATRA.Verification.UI.ViewModel.Standard
{
    /// <summary>
    /// Wizard page view model that keeps check selections in VFResult, drives the device sequences
    /// and exposes progress, status text and result collections for binding.
    /// </summary>
    public class CircuitDeviceStatusViewModel : WizardPageBase
    {
        /// <summary>
        /// Identifiers for the page's action buttons. InvokeCustomAction and EnableDisableButton
        /// compare them by plain equality, so each value works as a single ID rather than as a
        /// combined flag.
        /// </summary>
        [Flags]
        public enum CustomActionIds
        {
            None = 0,
            Start = 1,
            Stop = 2,
            Done = 3,
            Abort = 4,
        }

        /// <summary>
        /// Of these values, only None and ToAbort are assigned or read in this class.
        /// </summary>
        [Flags]
        public enum NextAction
        {
            None = 0,
            ToBack = 1,
            ToNext = 2,
            ToDone = 3,
            ToAbort = 4
        }

        /// <summary>
        /// AbortAction sets this to ToAbort when the worker is still running, and
        /// OnWorkerRunWorkerCompleted consumes it and resets it to None after issuing the abort
        /// request.
        /// </summary>
        public NextAction nextAction = NextAction.None;

        /// <summary>
        /// Nothing is set up here; the collections, actions and snapshots are created in
        /// Initialize.
        /// </summary>
        public CircuitDeviceStatusViewModel(Wizard wizard, int id)
            : base(wizard, id)
        {
        }

        /// <summary>
        /// IsSelectedSensorCircuit
        /// </summary>
        private bool isSelectedSensorCircuit;

        /// <summary>
        /// IsSelectedSensorCircuit
        /// </summary>
        public bool IsSelectedSensorCircuit
        {
            get { return isSelectedSensorCircuit; }
            // Every selection setter writes through to the matching flag on vfResult, which is
            // read from Context on each access, so the choice is kept in the shared result object
            // as well as on this page.
            set
            {
                isSelectedSensorCircuit = value;
                vfResult.IsSelectedSensorCircuit = isSelectedSensorCircuit;
                this.RaisePropertyChanged("IsSelectedSensorCircuit");
            }
        }

        /// <summary>
        /// IsSelectedSignalProcessingCircuit
        /// </summary>
        private bool isSelectedSignalProcessingCircuit;

        /// <summary>
        /// IsSelectedSignalProcessingCircuit
        /// </summary>
        public bool IsSelectedSignalProcessingCircuit
        {
            get { return isSelectedSignalProcessingCircuit; }
            set
            {
                isSelectedSignalProcessingCircuit = value;
                vfResult.IsSelectedSignalProcessingCircuit = isSelectedSignalProcessingCircuit;
                this.RaisePropertyChanged("IsSelectedSignalProcessingCircuit");
            }
        }

        /// <summary>
        /// IsSelectedCalculationCircuit
        /// </summary>
        private bool isSelectedCalculationCircuit;

        /// <summary>
        /// IsSelectedCalculationCircuit
        /// </summary>
        public bool IsSelectedCalculationCircuit
        {
            get { return isSelectedCalculationCircuit; }
            set
            {
                isSelectedCalculationCircuit = value;
                vfResult.IsSelectedCalculationCircuit = isSelectedCalculationCircuit;
                this.RaisePropertyChanged("IsSelectedCalculationCircuit");
            }
        }

        /// <summary>
        /// isSelectedAlarmCheck
        /// </summary>
        private bool isSelectedAlarmCheck;

        /// <summary>
        /// isSelectedAlarmCheck
        /// </summary>
        public bool IsSelectedAlarmCheck
        {
            get { return isSelectedAlarmCheck; }
            set
            {
                isSelectedAlarmCheck = value;
                vfResult.IsSelectedAlarmCheck = isSelectedAlarmCheck;
                this.RaisePropertyChanged("IsSelectedAlarmCheck");
            }
        }

        /// <summary>
        /// isSelectedAlarmHistoryCheck
        /// </summary>
        private bool isSelectedAlarmHistoryCheck;

        /// <summary>
        /// IsSelectedAlarmHistoryCheck
        /// </summary>
        public bool IsSelectedAlarmHistoryCheck
        {
            get { return isSelectedAlarmHistoryCheck; }
            set
            {
                isSelectedAlarmHistoryCheck = value;
                vfResult.IsSelectedAlarmHistoryCheck = isSelectedAlarmHistoryCheck;
                this.RaisePropertyChanged("IsSelectedAlarmHistoryCheck");
            }
        }

        /// <summary>
        /// Snapshot fields. GetCurrentResult replaces these Blank placeholders with copies from
        /// vfResult during Initialize, and BackUpCurrentResult writes them back on abort.
        /// </summary>
        private VerificationResult currentSensorCircuitResult = new VerificationResult()
        {
            Name = Resources.Resources.Label_Sensor_Circuit,
            Result = VerificationResults.Blank
        };

        private VerificationResult currentSigCircuitResult = new VerificationResult()
        {
            Name = Resources.Resources.Label_Signal_Processing_Circuit,
            Result = VerificationResults.Blank
        };

        private VerificationResult currentCalculationCircuitResult = new VerificationResult()
        {
            Name = Resources.Resources.Label_Calculation_Circuit,
            Result = VerificationResults.Blank
        };        

        /// <summary>
        /// stopButtonIsDisable field
        /// </summary>
        private bool isStopButtonDisabled = true;
        /// <summary>
        /// Set true only by the Stop action and false by Start, Done and Abort.
        /// CheckBuiltInVFProgress uses it to choose between the stopped message and the
        /// not-yet-started message when the device reports NotExecute.
        /// </summary>
        private bool isInStopStatus;

        /// <summary>
        /// Alarm check result field
        /// </summary>
        private VerificationResult currentCalarmCheckResult = new VerificationResult()
        {
            Name = Resources.Resources.Label_Alarm_Check,
            Result = VerificationResults.Blank
        };

        /// <summary>
        /// Alarm history result field
        /// </summary>
        private VerificationResult currentAlarmHistoryResult = new VerificationResult()
        {
            Name = Resources.Resources.Label_Alarm_History,
            Result = VerificationResults.Blank
        };
        /// <summary>
        /// Replaced by a new sequence in most device operations. The abort branch of
        /// OnWorkerRunWorkerCompleted reuses whichever instance was assigned last, normally the one
        /// created by OnWorkerDoWork.
        /// </summary>
        private CircuitDeviceStatusSequence standardVFSequence;
        /// <summary>
        /// Holds the outcome of the verification-mode stop dialog. Its value is passed on as the
        /// success flag of the ActionSequence step.
        /// </summary>
        private Nullable<bool> isDialogResultOK = true;
        /// <summary>
        /// Serializes writes of isDialogResultOK from the UI-thread callback.
        /// </summary>
        private object lockObject = new object();
        /// <summary>
        /// Set by the polling callback when a progress read fails and cleared in OnNext. While it
        /// is set, OnStopTest shows no error of its own, because the worker completion handler
        /// reports the failure.
        /// </summary>
        private bool hasCommunicationError = false;
        private BackgroundWorker worker;
        /// <summary>
        /// Set by the FunctionClosing handler installed in OnWorkerDoWork. Only
        /// OnWorkerRunWorkerCompleted reads this field; the other methods use local flags of the
        /// same name.
        /// </summary>
        private bool functionClose;

        /// <summary>
        /// IsStopButtonDisabled
        /// </summary>
        public bool IsStopButtonDisabled
        {
            get
            {
                return isStopButtonDisabled;
            }
            // Changed only through EnableDisableCheckBox when the Stop action is enabled or
            // disabled, so it always reads as the inverse of that action's Enabled state.
            set
            {
                isStopButtonDisabled = value;
                this.RaisePropertyChanged("IsStopButtonDisabled");
            }
        }

        /// <summary>
        /// Used as the ExecuteAct of the ActionSequence in StartAction. It queues the modal dialog
        /// onto the UI thread, then reports the dialog result to the sequence through onEntered.
        /// That result decides whether the sequence continues to OnSuccessCompleted or falls to
        /// ExecuteCancel.
        /// </summary>
        private void ExecuteShowVerificationModeStopView(ExecuteActionCallback onEntered)
        {
            this.Context.UIThreadBeginInvoke(() =>
            {
                lock (lockObject)
                {
                    this.isDialogResultOK = ShowVerificationModeStopView();
                }
                onEntered.Invoke(this.isDialogResultOK.Value, new ExecuteActionCallbackArgs());
            });
        }

        /// <summary>
        /// Order matters: the selection flags are loaded first, and each collection subscribes to
        /// CollectionChanged before its items are added, so every added item is hooked to
        /// UpdateStartButtonStatus. The result snapshot is taken last.
        /// </summary>
        public override void Initialize(VerificationFunctionContext context)
        {
            base.Initialize(context);
            // The numeric IDs are the CustomActionIds values, which lets InvokeCustomAction
            // dispatch on them and lets EnableDisableButton find an item by ID. Stop is the only
            // item created with false as its fourth argument.
            this.specificActions = new List<YApplicationSpecificActionItemCustom>(new[] 
            {
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Start, 
                                                                  Resources.Resources.Label_Start,
                                                                  Resources.Resources.Label_Start, true, true),
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Stop, 
                                                                  Resources.Resources.Label_Stop,
                                                                  Resources.Resources.Label_Stop, false, true),
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Done, 
                                                                  Resources.Resources.Label_Done, 
                                                                  Resources.Resources.Label_Done, true, true),
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Abort, 
                                                                  Resources.Resources.Label_Abort, 
                                                                  Resources.Resources.Label_Abort, true, true),
            });
            // Calling the property setters writes the same values back into vfResult and raises
            // change notifications for the bindings.
            this.GetCurrentSelectedBuiltinVerificationOption();
            this.CircuitResults = new ObservableCollection<StandardVerificationDisplayResult>();
            CircuitResults.CollectionChanged += new NotifyCollectionChangedEventHandler(this.CircuitResults_CollectionChanged);

            // Each display item takes its selection from the separate IsSelected flag and its
            // name, result and time from the stored result. Later lookups match items by Name, not
            // by position.
            this.CircuitResults.Add(CopyVerificationResult(vfResult.IsSelectedSensorCircuit, vfResult.SensorCircuitResult));
            this.CircuitResults.Add(CopyVerificationResult(vfResult.IsSelectedSignalProcessingCircuit, vfResult.SigCircuitResult));
            this.CircuitResults.Add(CopyVerificationResult(vfResult.IsSelectedCalculationCircuit, vfResult.CalculationCircuitResult));

            // CircuitResults has a private auto setter that raises no notification, so the change
            // is announced here by name.
            RaisePropertyChanged("CircuitResults");

            this.DeviceStatusResults = new ObservableCollection<StandardVerificationDisplayResult>();
            this.DeviceStatusResults.CollectionChanged += new NotifyCollectionChangedEventHandler(this.DeviceStatusResults_CollectionChanged);

            this.DeviceStatusResults.Add(this.CopyVerificationResult(this.vfResult.IsSelectedAlarmCheck, this.vfResult.AlarmCheckResult));
            this.DeviceStatusResults.Add(this.CopyVerificationResult(this.vfResult.IsSelectedAlarmHistoryCheck, this.vfResult.AlarmHistoryResult));

            RaisePropertyChanged("DeviceStatusResults");

            // Snapshots the results before any run changes vfResult, so that an abort can restore
            // them.
            GetCurrentResult();
        }

        /// <summary>
        /// Hooks the added item's PropertyChanged to UpdateStartButtonStatus. Only NewItems[0] is
        /// considered, which matches the single-item Add calls used here. Removing the handler
        /// before adding it keeps an item from being subscribed twice if it is added again.
        /// </summary>
        private void DeviceStatusResults_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            var newItem = e.NewItems[0] as StandardVerificationDisplayResult;
            if(newItem != null)
            {
                 newItem.PropertyChanged -= new PropertyChangedEventHandler(this.UpdateStartButtonStatus);
            }      
            newItem.PropertyChanged += new PropertyChangedEventHandler(this.UpdateStartButtonStatus);           
        }

        /// <summary>
        /// Same subscription logic as the device-status handler, applied to the circuit collection.
        /// </summary>
        private void CircuitResults_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            var newItem = e.NewItems[0] as StandardVerificationDisplayResult;

            if(newItem != null)
            {
                newItem.PropertyChanged -= new PropertyChangedEventHandler(this.UpdateStartButtonStatus); 
            }          
            newItem.PropertyChanged += new PropertyChangedEventHandler(this.UpdateStartButtonStatus);           
        }

        /// <summary>
        /// Detaches the Start-button handler from every item and from both collections. Done, Abort
        /// and the rebuild after a completed run call it so that discarded items no longer toggle
        /// the Start button.
        /// </summary>
        private void DeleteDelegate()
        {
            if (this.CircuitResults != null)
            {
                foreach (var item in this.CircuitResults)
                {
                    item.PropertyChanged -= new PropertyChangedEventHandler(this.UpdateStartButtonStatus);
                }
                this.CircuitResults.CollectionChanged -= new NotifyCollectionChangedEventHandler(this.CircuitResults_CollectionChanged);
               
            }

            if (this.DeviceStatusResults != null)
            {
                foreach (var item in this.DeviceStatusResults)
                {
                    item.PropertyChanged -= new PropertyChangedEventHandler(this.UpdateStartButtonStatus);
                }
                this.DeviceStatusResults.CollectionChanged -= new NotifyCollectionChangedEventHandler(this.DeviceStatusResults_CollectionChanged);
            }
            this.DeviceStatusResults.CollectionChanged -= new NotifyCollectionChangedEventHandler(this.DeviceStatusResults_CollectionChanged);
        }

        /// <summary>
        /// Enables Start when at least one of the five items is selected, by ORing IsSelected over
        /// both collections. For example, if all five are cleared, Start is disabled; ticking any
        /// one of them enables it again. Any property change on any item triggers the recheck.
        /// </summary>
        private void UpdateStartButtonStatus(object sender, PropertyChangedEventArgs e)
        {
            bool isValid = false;

            foreach (StandardVerificationDisplayResult item in this.CircuitResults)
            {
                isValid = isValid || item.IsSelected;
            }

            foreach (StandardVerificationDisplayResult item in this.DeviceStatusResults)
            {
                isValid = isValid || item.IsSelected;
            }
            this.EnableDisableButton(CustomActionIds.Start, isValid);
        }

        /// <summary>
        /// Builds a display item for the grid. The selection comes from a separate flag because
        /// VerificationResult does not carry it.
        /// </summary>
        private StandardVerificationDisplayResult CopyVerificationResult(bool isSel, VerificationResult currentResult)
        {
            StandardVerificationDisplayResult displayResult = new StandardVerificationDisplayResult()
            {
                IsSelected = isSel,
                Name = currentResult.Name,
                Result = currentResult.Result,
                LastTime = currentResult.LastTime
            };
            return displayResult;
        }

        /// <summary>
        /// Copies each of the five results from vfResult into the current* snapshots by
        /// round-tripping through SericalizedHelper. The snapshot is then a separate object, so
        /// later changes to vfResult, such as CheckIsSelectedChangeResult marking results Unknown,
        /// do not alter it.
        /// </summary>
        private void GetCurrentResult()
        {
            VerificationResult sensorCircuitResult = new VerificationResult();
            sensorCircuitResult = (VerificationResult)SericalizedHelper.Desericalized(SericalizedHelper.Sericalized(vfResult.SensorCircuitResult));
            currentSensorCircuitResult = sensorCircuitResult;

            VerificationResult sigCircuitResult = new VerificationResult();
            sigCircuitResult = (VerificationResult)SericalizedHelper.Desericalized(SericalizedHelper.Sericalized(vfResult.SigCircuitResult));
            currentSigCircuitResult = sigCircuitResult;

            VerificationResult calcCircuritResult = new VerificationResult();
            calcCircuritResult = (VerificationResult)SericalizedHelper.Desericalized(SericalizedHelper.Sericalized(vfResult.CalculationCircuitResult));
            currentCalculationCircuitResult = calcCircuritResult;

            VerificationResult alarmCheck = new VerificationResult();
            alarmCheck = (VerificationResult)SericalizedHelper.Desericalized(SericalizedHelper.Sericalized(this.vfResult.AlarmCheckResult));
            this.currentCalarmCheckResult = alarmCheck;

            VerificationResult alarmHistoryCheck = new VerificationResult();
            alarmHistoryCheck = (VerificationResult)SericalizedHelper.Desericalized(SericalizedHelper.Sericalized(this.vfResult.AlarmHistoryResult));
            this.currentAlarmHistoryResult = alarmHistoryCheck;
        }

        /// <summary>
        /// Reverse of GetCurrentResult: writes serialized copies of the snapshots back into
        /// vfResult. It is called only after the user confirms an abort, which undoes result
        /// changes made during the page visit.
        /// </summary>
        private void BackUpCurrentResult()
        {
            VerificationResult sensorCircuitResult = new VerificationResult();
            sensorCircuitResult = (VerificationResult)SericalizedHelper.Desericalized(SericalizedHelper.Sericalized(currentSensorCircuitResult));
            vfResult.SensorCircuitResult = sensorCircuitResult;

            VerificationResult sigCircuitResult = new VerificationResult();
            sigCircuitResult = (VerificationResult)SericalizedHelper.Desericalized(SericalizedHelper.Sericalized(currentSigCircuitResult));
            vfResult.SigCircuitResult = sigCircuitResult;

            VerificationResult calcCircuritResult = new VerificationResult();
            calcCircuritResult = (VerificationResult)SericalizedHelper.Desericalized(SericalizedHelper.Sericalized(currentCalculationCircuitResult));
            vfResult.CalculationCircuitResult = calcCircuritResult;

            VerificationResult alarmCheck = new VerificationResult();
            alarmCheck = (VerificationResult)SericalizedHelper.Desericalized(SericalizedHelper.Sericalized(currentCalarmCheckResult));
            this.vfResult.AlarmCheckResult = alarmCheck;

            VerificationResult alarmHistoryCheck = new VerificationResult();
            alarmHistoryCheck = (VerificationResult)SericalizedHelper.Desericalized(SericalizedHelper.Sericalized(currentAlarmHistoryResult));
            this.vfResult.AlarmHistoryResult = alarmHistoryCheck;
        }

        /// <summary>
        /// Loads the five selection flags from vfResult into this page's properties. Because the
        /// setters write back to vfResult, the stored values stay unchanged while the bindings are
        /// notified.
        /// </summary>
        private void GetCurrentSelectedBuiltinVerificationOption()
        {
            IsSelectedSensorCircuit = vfResult.IsSelectedSensorCircuit;
            IsSelectedSignalProcessingCircuit = vfResult.IsSelectedSignalProcessingCircuit;
            IsSelectedCalculationCircuit = vfResult.IsSelectedCalculationCircuit;
            IsSelectedAlarmCheck = vfResult.IsSelectedAlarmCheck;
            IsSelectedAlarmHistoryCheck = vfResult.IsSelectedAlarmHistoryCheck;

            if (this.vfResult.SensorCircuitResult.Result == VerificationResults.Unknown)
            {
                IsSelectedSensorCircuit = vfResult.IsSelectedSensorCircuit;
            }

            if (this.vfResult.SigCircuitResult.Result == VerificationResults.Unknown)
            {
                IsSelectedSignalProcessingCircuit = this.vfResult.IsSelectedSignalProcessingCircuit;
            }

            if (vfResult.CalculationCircuitResult.Result == VerificationResults.Unknown)
            {
                IsSelectedCalculationCircuit = vfResult.IsSelectedCalculationCircuit;
            }

            if (vfResult.AlarmCheckResult.Result == VerificationResults.Unknown)
            {
                IsSelectedAlarmCheck = vfResult.IsSelectedAlarmCheck;
            }

            if (vfResult.AlarmHistoryResult.Result == VerificationResults.Unknown)
            {
                IsSelectedAlarmHistoryCheck = vfResult.IsSelectedAlarmHistoryCheck;
            }
        }

        /// <summary>
        /// Reads the check-box states the user set on the display items back into the selection
        /// properties, and through them into vfResult, just before a run starts. Each lookup relies
        /// on an item whose Name equals the resource label; First throws InvalidOperationException
        /// if none matches.
        /// </summary>
        private void GetCustomerSelectedBuiltinVerificationOption()
        {

            IsSelectedSensorCircuit = CircuitResults.Where(t => t.Name == Resources.Resources.Label_Sensor_Circuit)
                                                    .ToList().First().IsSelected;

            IsSelectedSignalProcessingCircuit = CircuitResults.Where(t => t.Name == Resources.Resources.Label_Signal_Processing_Circuit)
                                                              .ToList().First().IsSelected;

            IsSelectedCalculationCircuit = CircuitResults.Where(t => t.Name == Resources.Resources.Label_Calculation_Circuit)
                                                         .ToList().First().IsSelected;


            IsSelectedAlarmCheck =
                this.DeviceStatusResults.Where(t => t.Name == Resources.Resources.Label_Alarm_Check)
                .ToList()
                .First()
                .IsSelected;

            IsSelectedAlarmHistoryCheck =
                this.DeviceStatusResults.Where(t => t.Name == Resources.Resources.Label_Alarm_History)
                .ToList()
                .First()
                .IsSelected;
        }

        /// <summary>
        /// specific event handler.
        /// </summary>
        /// <param name="actionId"></param>
        public override void InvokeCustomAction(int actionId)
        {
            // Start, Done and Abort clear isInStopStatus and Stop sets it. Any other ID is passed
            // to the base page.
            switch (actionId)
            {
                case (int)CustomActionIds.Start:
                    this.isInStopStatus = false;
                    this.StartAction();
                    break;
                case (int)CustomActionIds.Stop:
                    this.isInStopStatus = true;
                    this.OnStopTest();
                    break;
                case (int)CustomActionIds.Done:
                    this.isInStopStatus = false;
                    // Done first interrupts the device's built-in verification and only calls
                    // DoneAction once that request succeeds.
                    this.OnDoneAboutStopTest(false);
                    break;
                case (int)CustomActionIds.Abort:
                    this.isInStopStatus = false;
                    this.AbortAction();
                    break;
                default:
                    base.InvokeCustomAction(actionId);
                    break;
            }
        }

        #region Start Button

        /// <summary>
        /// Start flow: cancel any polling worker, disable Done, reset progress and mark Context
        /// busy, then ask the device whether its built-in verification is already executing. The
        /// answer arrives in ReadBuiltInVFModeSequenceCompleted, which either goes straight to
        /// OnStartTest or first asks the user, through the stop dialog, to stop the running mode.
        /// </summary>
        private void StartAction()
        {
            this.CancelWorker();

            // Done stays disabled until a new run completes successfully in
            // OnWorkerRunWorkerCompleted.
            this.OnRefreshDoneButton(false);
            this.IsInterrupting = false;
            this.ProgressPercentage = 0;
            this.Context.StartUIBusy();
            this.Context.IsBusy = true;
            // A local sequence, separate from the standardVFSequence field; the nested callbacks
            // below capture it.
            var standardVFSequence = new CircuitDeviceStatusSequence(this.Context);
            standardVFSequence.ReadBuiltInVFModeSequenceCompleted = (s, r) =>
            {
                if (r.Result == SequenceResultType.True)
                {
                    // The device is already running its built-in verification, so the user must
                    // confirm, through the dialog, that it should be stopped before a new run
                    // starts.
                    if (standardVFSequence.BuiltInVFModeValue == EnumBuiltInVFExeType.BuiltInVFExe_Execute)
                    {
                        // One-step ActionSequence: the step shows the dialog, FailedAct clears the
                        // busy state, and OnSuccessCompleted stops the running mode and then
                        // starts the test.
                        var sequence = new ActionSequence { ActItems = { new ActionSequenceItem{ExecuteAct=this.ExecuteShowVerificationModeStopView,FailedAct=this.ExecuteCancel}}, OnSuccessCompleted=()=>
                        {
                            // The completion callback is assigned before
                            // VerifyingStopBuiltInVFMode is called, so the reply to that request
                            // is caught here.
                            standardVFSequence.ReadWriteSequenceCompleted = (s1, r1) =>
                            {
                                if (r1.Result == SequenceResultType.True)
                                {
                                    this.GetCustomerSelectedBuiltinVerificationOption();
                                    this.OnStartTest();
                                }
                                else
                                {
                                    ConnectionErrorMessageUtility.ShowExceptionProcess(this.Context, Wizard);
                                    this.Context.EndUIBusy();
                                    this.Context.IsBusy = false;
                                }
                            };
                            standardVFSequence.VerifyingStopBuiltInVFMode();
                        }};
                        sequence.Execute();
                    }
                    else
                    {
                        // Nothing is running on the device, so the user's selections are captured
                        // and the run starts at once.
                        this.GetCustomerSelectedBuiltinVerificationOption();
                        this.OnStartTest();
                    }
                }
                else
                {
                    // A failed mode read clears the busy state before the connection error is
                    // shown.
                    this.ReleaseContextBusy();
                    ConnectionErrorMessageUtility.ShowExceptionProcess(this.Context, Wizard);
                }
            };
            // Issues the mode read; everything after this point happens in the callback assigned
            // above.
            standardVFSequence.CheckBuiltInVFMode();                                  
        }      

        private void ReleaseContextBusy()
        {
            this.Context.EndUIBusy();
            this.Context.IsBusy = false;            
        }

        /// <summary>
        /// FailedAct of the stop-dialog step: it only releases the busy state, and the arguments
        /// are not used.
        /// </summary>
        private void ExecuteCancel(ExecuteActionCallbackArgs args)
        {
            this.Context.EndUIBusy();
            this.Context.IsBusy = false;            
        }

        /// <summary>
        /// Shows the stop confirmation modally through Context and returns its nullable result.
        /// </summary>
        private bool? ShowVerificationModeStopView()
        {
            var view = new VerificationModeStopView();
            var viewModel = new VerificationModeStopViewModel(view);
            view.DataContext = viewModel;
            return this.Context.ShowDialog(view);
        }

        #endregion

        #region Abort Button

        /// <summary>
        /// Abort flow: detach item handlers, then ask for confirmation through an asynchronously
        /// invoked delegate, so this method returns at once. On OK the result snapshot is restored.
        /// If the worker is still polling, the abort is handed to OnWorkerRunWorkerCompleted
        /// through nextAction; otherwise the wizard finishes immediately.
        /// </summary>
        private void AbortAction()
        {
            this.DeleteDelegate();
            new Action(() =>
                {
                    if (Context.UIFrame.ShowMessageBox(Resources.Resources.Message_Abort, Resources.Resources.Caption_Abort, MessageBoxButton.OKCancel, MessageBoxImage.Exclamation) == MessageBoxResult.OK)
                    {
                        this.BackUpCurrentResult();
                        if (this.worker != null && this.worker.IsBusy)
                        {
                            this.nextAction = NextAction.ToAbort;
                            this.InterruputVerificationTest();
                        }
                        else
                        {
                            this.Wizard.Finish();
                        }
                    }
                }).BeginInvoke(null, null);
        }

        /// <summary>
        /// Requests cancellation of the polling worker and keeps Context busy. The worker's
        /// completion handler then sees nextAction ToAbort, sends AbortBuiltInVF and finishes the
        /// wizard on success.
        /// </summary>
        private void InterruputVerificationTest()
        {
            this.Context.StartUIBusy();
            this.CancelWorker();
            this.Context.IsBusy = true;
            bool functionClose = false;
            this.Context.FunctionClosing = new EventHandler((sc, ec) =>
            {
                functionClose = true;
            });
        }
        #endregion

        #region Done Button

        /// <summary>
        /// Final step of Done after the interrupt succeeded: detach item handlers and hand over to
        /// OnDataSaveAction.
        /// </summary>
        private void DoneAction()
        {
            this.DeleteDelegate();
            this.OnDataSaveAction();
        }
        #endregion

        #region Start Test        

        /// <summary>
        /// Issues ExcuteBuiltInVF with the five selections. On True the polling worker starts; on
        /// Cancel the Start and Stop buttons return to their idle state; on any other result an
        /// error is shown. The close-application variant of the error is used if the function began
        /// closing while the request was pending.
        /// </summary>
        private void OnStartTest()
        {
            this.Context.StartUIBusy();
            this.Context.IsBusy = true;
            // Captured by the FunctionClosing handler below. Replacing the handler means only this
            // request's flag is set when the function closes.
            bool startFunctionClose = false;
            this.Context.FunctionClosing = new EventHandler((sc, ec) =>
            {
                startFunctionClose = true;
            });
            // Stop becomes available only once a run is being issued, and Start is blocked until
            // the run ends or is refused.
            this.EnableDisableButton(CustomActionIds.Start, false);
            this.EnableDisableButton(CustomActionIds.Stop, true);

            standardVFSequence = new CircuitDeviceStatusSequence(this.Context);
            standardVFSequence.ReadWriteSequenceCompleted = (s, e) =>
            {
                this.Context.EndUIBusy();
                if (e.Result == SequenceResultType.True)
                {
                    this.StartWorker();                   
                }
                else if(e.Result == SequenceResultType.Cancel)
                {
                    this.EnableDisableButton(CustomActionIds.Start, true);
                    this.EnableDisableButton(CustomActionIds.Stop, false);
                }
                else
                {
                    if(startFunctionClose)
                    {
                       ConnectionErrorMessageUtility.ShowExceptionProcessCloseApp(this.Context);
                    }
                    else
                    {
                       ConnectionErrorMessageUtility.ShowExceptionProcess(this.Context, Wizard);
                    }
                }
                this.Context.IsBusy = false;
            };
            standardVFSequence.ExcuteBuiltInVF(IsSelectedSensorCircuit, IsSelectedSignalProcessingCircuit, IsSelectedCalculationCircuit, IsSelectedAlarmCheck, IsSelectedAlarmHistoryCheck);

        }
        #endregion

        #region Stop Test

        /// <summary>
        /// Stop flow: cancel the polling worker, then send InterruptBuiltInVF. On success the page
        /// shows the stopped message and sets IsInterrupting, and the Start and Stop buttons swap
        /// back.
        /// </summary>
        private void OnStopTest()
        {
            this.Context.StartUIBusy();
            this.CancelWorker();
            this.Context.IsBusy = true;
            bool functionClose = false;
            this.Context.FunctionClosing = new EventHandler((sc, ec) =>
            {
                functionClose = true;
            });

            standardVFSequence = new CircuitDeviceStatusSequence(this.Context);
            standardVFSequence.ReadWriteSequenceCompleted = (s, e) =>
            {
                this.Context.EndUIBusy();
                if (e.Result == SequenceResultType.True)
                {
                    this.IsInterrupting = true;
                    this.VerificationStatusMessage = Resources.Resources.Message_Standard_Verification_Stop;
                    this.EnableDisableButton(CustomActionIds.Start, true);
                    this.EnableDisableButton(CustomActionIds.Stop, false);
                    this.Context.EndUIBusy();
                }
                else
                {
                    // When the polling loop has already flagged a communication error, the worker
                    // completion handler shows that error instead, so no second message appears.
                    if (!hasCommunicationError)
                    {
                        if (functionClose)
                        {
                            ConnectionErrorMessageUtility.ShowExceptionProcessCloseApp(this.Context);
                        }
                        else
                        {
                            ConnectionErrorMessageUtility.ShowExceptionProcess(this.Context, Wizard);
                        }
                    }              
                }
                this.Context.IsBusy = false;
            };
            standardVFSequence.InterruptBuiltInVF();
        }

        /// <summary>
        /// Shared by Done (isAbort false) and abort: interrupts the built-in verification,
        /// re-enables Start and disables Stop, then continues with AbortAction or DoneAction only
        /// if the interrupt succeeds. InvokeCustomAction passes false.
        /// </summary>
        private void OnDoneAboutStopTest(bool isAbort)
        {
            this.Context.StartUIBusy();
            this.CancelWorker();
            this.Context.IsBusy = true;
            bool functionClose = false;
            this.Context.FunctionClosing = new EventHandler((sc, ec) =>
            {
                functionClose = true;
            });

            standardVFSequence = new CircuitDeviceStatusSequence(this.Context);
            standardVFSequence.ReadWriteSequenceCompleted = (s, e) =>
            {
                this.Context.EndUIBusy();
                if (e.Result == SequenceResultType.True)
                {
                    this.EnableDisableButton(CustomActionIds.Start, true);
                    this.EnableDisableButton(CustomActionIds.Stop, false);
                    if (isAbort)
                    {
                        AbortAction();
                    }
                    else
                    {
                        DoneAction();
                    }
                   
                }
                else
                {
                    if (functionClose)
                    {
                        ConnectionErrorMessageUtility.ShowExceptionProcessCloseApp(this.Context);
                    }
                    else
                    {
                        ConnectionErrorMessageUtility.ShowExceptionProcess(this.Context, Wizard);
                    }
                }
                this.Context.IsBusy = false;
            };
            standardVFSequence.InterruptBuiltInVF();
        }
        #endregion

        /// <summary>
        /// Empty page name.
        /// </summary>
        public override string Name
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Each arrival at this page resets progress, disables Done, clears the communication-error
        /// flag and reloads the check boxes from the device's current target setting.
        /// </summary>
        public override void OnNext(IWizardPage from)
        {
            base.OnNext(from);
            this.ProgressPercentage = 0;
            this.OnRefreshDoneButton(false);
            this.hasCommunicationError = false;
            this.ReadBuiltinVerificationTarget();
        }

        private void OnRefreshDoneButton(bool isEnable)
        {
            this.EnableDisableButton(CustomActionIds.Done, isEnable);
        }

        /// <summary>
        /// Read through Context on every access, so it always reflects Context.VFResult at that
        /// moment rather than a stored copy.
        /// </summary>
        private VFResult vfResult
        {
            get { return Context.VFResult; }
        }

        /// <summary>
        /// Updates the Stop-specific bound flag, sets Enabled on the matching action item if one
        /// exists, then raises the function-changed notification so the host refreshes its buttons.
        /// </summary>
        public void EnableDisableButton(CustomActionIds actionId, bool enabled)
        {
            EnableDisableCheckBox(actionId, enabled);

            var actions = this.specificActions.Find(item => item.ID == (int)actionId);
            if (actions != null)
            {
                actions.Enabled = enabled;
            }

            this.RaiseFunctionChanged();
        }

        /// <summary>
        /// Only Stop has a separate bound flag, IsStopButtonDisabled; the other IDs change nothing
        /// here.
        /// </summary>
        private void EnableDisableCheckBox(CustomActionIds actionId, bool enabled)
        {
            switch (actionId)
            {
                case CustomActionIds.Stop:
                    this.IsStopButtonDisabled = !enabled;
                    break;
            }
        }

        /// <summary>
        /// Both collections are replaced as a whole after a completed run, so the setters are
        /// private and callers raise PropertyChanged by name.
        /// </summary>
        public ObservableCollection<StandardVerificationDisplayResult> CircuitResults { get; private set; }
        public ObservableCollection<StandardVerificationDisplayResult> DeviceStatusResults { get; private set; }


        /// <summary>
        /// Any existing worker is only asked to cancel, because CancelAsync just sets
        /// CancellationPending; a new worker is created for each run and its handlers are attached
        /// before RunWorkerAsync.
        /// </summary>
        private void StartWorker()
        {
            this.CancelWorker();
            this.worker = new BackgroundWorker
            {
                WorkerReportsProgress = true,
                WorkerSupportsCancellation = true
            };
            this.worker.DoWork += this.OnWorkerDoWork;
            this.worker.RunWorkerCompleted += this.OnWorkerRunWorkerCompleted;
            this.worker.ProgressChanged += this.OnWorkerProgressChanged;
            this.worker.RunWorkerAsync();
        }

        /// <summary>
        /// Polling loop on the worker thread. It reads BuiltInVFProgressValue and maps it to
        /// percentage and message. At most one progress request is outstanding: isReading is false
        /// from the moment a request is sent until its callback runs. The loop ends when progress
        /// reaches Succeeded, when the callback reports failure through e.Cancel, or when
        /// cancellation is requested.
        /// </summary>
        private void OnWorkerDoWork(object sender, DoWorkEventArgs e)
        {               
            this.IsInterrupting = false;
            this.ProgressPercentage = 0;
            this.standardVFSequence = new CircuitDeviceStatusSequence(this.Context);
            this.VerificationStatusMessage = Resources.Resources.Message_Standard_Verificating;
            var currentTime = DateTime.Now;
            DateTime lastTime = currentTime;
            var isReading = true;
            this.Context.IsBusy = true;
            // Closing the function during the run records the fact in the functionClose field and
            // stops the loop, so the completion handler can choose the close-application error
            // message.
            this.Context.FunctionClosing = new EventHandler((sc, ec) =>
            {
                this.functionClose = true;
                this.CancelWorker();           
            });
            // Reply to a progress request. Setting isReading lets the loop read the new value.
            // Moving lastTime to the latest loop time schedules the next request about five
            // seconds after this reply. A failed read sets e.Cancel, which ends the loop, and the
            // flag makes RunWorkerCompleted report the run as cancelled.
            this.standardVFSequence.ReadBuintInVFProgressSequenceCompleted = (s, e1) =>
            {
                this.Context.EndUIBusy();
                isReading = true;
                if (e1.Result == SequenceResultType.True)
                {
                    lastTime = currentTime; //update the lastTime point
                }
                else if (e1.Result == SequenceResultType.Cancel)
                {
                    lastTime = currentTime; //update the lastTime point
                }
                else
                {
                    this.hasCommunicationError = true;
                    e.Cancel = true;
                }
            };

            // The first value read is passed with isFirstReadResult true, which sets the bar to 5
            // percent before mapping.
            var firstTimeRead = true;
            var progress = this.standardVFSequence.BuiltInVFProgressValue;
            while (!e.Cancel && progress != EnumBuiltInVFProgressType.BuiltInVFProgress_Succeeded)
            {
                // At the last in-progress step the busy indicator is shown, covering the gap until
                // Succeeded is read.
                if (progress == EnumBuiltInVFProgressType.BuiltInVFProgress_In_Progress_10_in_10)
                {
                    this.Context.StartUIBusy();
                    this.Context.IsBusy = true;
                }

                if (isReading)
                {
                    progress = this.standardVFSequence.BuiltInVFProgressValue;                  
                    if (firstTimeRead)
                    {
                        this.CheckBuiltInVFProgress(progress, true);
                        firstTimeRead = false;
                    }
                    else
                    {
                        this.CheckBuiltInVFProgress(progress, false);
                    }
                }

                // Cancellation is honoured only when no request is outstanding, so the loop never
                // exits while a progress reply could still arrive.
                if (isReading && (this.worker.CancellationPending))
                {
                    e.Cancel = true;
                    return;
                }

                currentTime = DateTime.Now;
                // Throttles device traffic. Once more than five seconds have passed since lastTime
                // and no request is pending, one CheckBuiltInVFProgress request is sent; for
                // example, a reply at 12.0 s leads to the next request at just over 17.0 s.
                if (currentTime - lastTime > new TimeSpan(0, 0, 0, 5))
                {
                    if (isReading)
                    {
                        isReading = false;
                        this.standardVFSequence.CheckBuiltInVFProgress();
                    }
                }

                // Discard time slice to save CPU and etc when the invoking is finished
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Never raised, because the worker does not call ReportProgress; progress reaches the view
        /// through ProgressPercentage, which the loop sets directly.
        /// </summary>
        private void OnWorkerProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }

        /// <summary>
        /// A cancelled run is either an abort, which sends AbortBuiltInVF on the current sequence
        /// and finishes the wizard on success, or a stop or failure, where a message appears only
        /// if polling recorded a communication error. A run that completed normally reached
        /// Succeeded: Start, Stop and Done are updated, and CompleteBuiltInVF is sent to conclude
        /// the run.
        /// </summary>
        private void OnWorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Cancelled)
            {
                if (nextAction == NextAction.ToAbort)
                {
                    this.Context.StartUIBusy();
                    this.standardVFSequence.ReadWriteSequenceCompleted = (s1, e1) =>
                    {
                        this.Context.EndUIBusy();
                        if (e1.Result == SELVATRA.Verification.UI.Model.SequenceResultType.True)
                        {
                            Wizard.Finish();
                        }
                        else
                        {
                            ConnectionErrorMessageUtility.ShowExceptionProcess(this.Context, Wizard);
                        }
                    };
                    this.standardVFSequence.AbortBuiltInVF();
                    // nextAction is reset right after the abort request is issued, before its
                    // reply arrives.
                    nextAction = NextAction.None;                    
                }
                else
                {
                    if (hasCommunicationError == true)
                    {
                        if (this.functionClose)
                        {
                            ConnectionErrorMessageUtility.ShowExceptionProcessCloseApp(this.Context);
                        }
                        else
                        {
                            ConnectionErrorMessageUtility.ShowExceptionProcess(this.Context, Wizard);
                        }
                    }
                }
                this.Context.IsBusy = false;
            }
            else
            {              
                this.EnableDisableButton(CustomActionIds.Start, true);
                this.EnableDisableButton(CustomActionIds.Stop, false);
                this.OnRefreshDoneButton(true);

                this.Context.StartUIBusy();
                this.Context.IsBusy = true;
                bool completedFunctionClose = false;
                this.Context.FunctionClosing = new EventHandler((sc, ec) =>
                {
                    completedFunctionClose = true;
                });

                // A fresh sequence carries the completion request; its callback rebuilds the
                // display collections on success.
                this.standardVFSequence = new CircuitDeviceStatusSequence(this.Context);
                this.standardVFSequence.ReadWriteSequenceCompleted = (s1, e1) =>
                {
                    this.Context.EndUIBusy();
                    if (e1.Result == SequenceResultType.True)
                    {
                        // Checks that were not selected for this run are marked Unknown in
                        // vfResult before the new display items are built.
                        this.CheckIsSelectedChangeResult();
                        // Old items are detached before the collections are replaced, so they stop
                        // driving the Start button.
                        this.DeleteDelegate();
                        CircuitResults = new ObservableCollection<StandardVerificationDisplayResult>();
                        CircuitResults.CollectionChanged += new NotifyCollectionChangedEventHandler(this.CircuitResults_CollectionChanged);

                        // The new items reflect vfResult as it stands once the completion request
                        // has succeeded.
                        this.CircuitResults.Add(CopyVerificationResult(vfResult.IsSelectedSensorCircuit, vfResult.SensorCircuitResult));
                        this.CircuitResults.Add(CopyVerificationResult(vfResult.IsSelectedSignalProcessingCircuit, vfResult.SigCircuitResult));
                        this.CircuitResults.Add(CopyVerificationResult(vfResult.IsSelectedCalculationCircuit, vfResult.CalculationCircuitResult));

                        RaisePropertyChanged("CircuitResults");

                        this.DeviceStatusResults = new ObservableCollection<StandardVerificationDisplayResult>();
                        this.DeviceStatusResults.CollectionChanged += new NotifyCollectionChangedEventHandler(this.DeviceStatusResults_CollectionChanged);

                        this.DeviceStatusResults.Add(this.CopyVerificationResult(this.vfResult.IsSelectedAlarmCheck, this.vfResult.AlarmCheckResult));
                        this.DeviceStatusResults.Add(this.CopyVerificationResult(this.vfResult.IsSelectedAlarmHistoryCheck, this.vfResult.AlarmHistoryResult));

                        RaisePropertyChanged("DeviceStatusResults");                                          
                    }
                    else
                    {
                        if (completedFunctionClose)
                        {
                            ConnectionErrorMessageUtility.ShowExceptionProcessCloseApp(this.Context);
                        }
                        else
                        {
                            ConnectionErrorMessageUtility.ShowExceptionProcess(this.Context, Wizard);
                        }
                    }
                    this.Context.IsBusy = false;
                };
                this.standardVFSequence.CompleteBuiltInVF();
            }            
        }

        /// <summary>
        /// Marks the result of every unselected check as Unknown. For example, if only the sensor
        /// circuit was selected, the other four results become Unknown and the display does not
        /// present older outcomes as part of this run.
        /// </summary>
        private void CheckIsSelectedChangeResult()
        {
            if (!this.IsSelectedSensorCircuit)
            {
                this.vfResult.SensorCircuitResult.Result = VerificationResults.Unknown;
            }

            if (!this.IsSelectedSignalProcessingCircuit)
            {
                this.vfResult.SigCircuitResult.Result = VerificationResults.Unknown;
            }

            if (!this.IsSelectedCalculationCircuit)
            {
                this.vfResult.CalculationCircuitResult.Result = VerificationResults.Unknown;
            }

            if (!this.IsSelectedAlarmCheck)
            {
                this.vfResult.AlarmCheckResult.Result = VerificationResults.Unknown;
            }

            if (!this.IsSelectedAlarmHistoryCheck)
            {
                this.vfResult.AlarmHistoryResult.Result = VerificationResults.Unknown;
            }
        }

        /// <summary>
        /// Does nothing when no worker exists or the worker has finished. Otherwise it only
        /// requests cancellation, which the polling loop observes at its CancellationPending check.
        /// </summary>
        private void CancelWorker()
        {
            if(this.worker != null && this.worker.IsBusy)
            {
                this.worker.CancelAsync();
            }
        }

        /// <summary>
        /// check BuiltInVF progress.
        /// </summary>
        /// <param name="builtInVFProgressValue">builtInVFProgressValue.</param>
        private void CheckBuiltInVFProgress(EnumBuiltInVFProgressType builtInVFProgressValue, bool isFirstReadResult)
        {
            // The first read always starts the bar at 5 percent. NotExecute and Canceled keep the
            // verifying message while the bar is still at exactly 5, because the device may not
            // have started the run yet.
            if (isFirstReadResult)
            {
                this.ProgressPercentage = 5;
            }

            switch (builtInVFProgressValue)
            {
                case EnumBuiltInVFProgressType.BuiltInVFProgress_NotExecute:
                    if (this.ProgressPercentage == 5)
                    {
                        this.VerificationStatusMessage = Resources.Resources.Message_Standard_Verificating;
                        this.ProgressPercentage = 5;
                    }
                    else
                    {
                        // Once progress has moved off 5, NotExecute means the run is not active:
                        // the stopped message is shown if the user pressed Stop, otherwise the
                        // before-verification message.
                        if (this.isInStopStatus)
                        {
                            this.VerificationStatusMessage = Resources.Resources.Message_Standard_Verification_Stop;
                            this.IsInterrupting = true;
                        }
                        else
                        {
                            this.VerificationStatusMessage = Resources.Resources.Message_Standard_Verification_Before;
                            this.IsInterrupting = false;
                        }
                    }
                    break;
                // Success fills the bar and clears the interrupting state. The polling loop also
                // ends on this value.
                case EnumBuiltInVFProgressType.BuiltInVFProgress_Succeeded:
                    this.VerificationStatusMessage = Resources.Resources.Message_Standard_Verification_After;
                    this.ProgressPercentage = 100;                    
                    this.IsInterrupting = false;
                    break;
                // Canceled with the bar still at 5 is treated as not yet started; otherwise it is
                // shown as stopped with IsInterrupting set.
                case EnumBuiltInVFProgressType.BuiltInVFProgress_Canceled:
                    if (this.ProgressPercentage == 5)
                    {
                        this.VerificationStatusMessage = Resources.Resources.Message_Standard_Verificating;
                        this.ProgressPercentage = 5;
                    }
                    else
                    {
                        this.VerificationStatusMessage = Resources.Resources.Message_Standard_Verification_Stop;
                        this.IsInterrupting = true;
                    }                   
                    break;
                case EnumBuiltInVFProgressType.BuiltInVFProgress_In_Progress_1_in_10:
                case EnumBuiltInVFProgressType.BuiltInVFProgress_In_Progress_2_in_10:
                case EnumBuiltInVFProgressType.BuiltInVFProgress_In_Progress_3_in_10:
                case EnumBuiltInVFProgressType.BuiltInVFProgress_In_Progress_4_in_10:
                case EnumBuiltInVFProgressType.BuiltInVFProgress_In_Progress_5_in_10:
                case EnumBuiltInVFProgressType.BuiltInVFProgress_In_Progress_6_in_10:
                case EnumBuiltInVFProgressType.BuiltInVFProgress_In_Progress_7_in_10:
                case EnumBuiltInVFProgressType.BuiltInVFProgress_In_Progress_8_in_10:
                case EnumBuiltInVFProgressType.BuiltInVFProgress_In_Progress_9_in_10:
                case EnumBuiltInVFProgressType.BuiltInVFProgress_In_Progress_10_in_10:
                    this.VerificationStatusMessage = Resources.Resources.Message_Standard_Verificating;
                    // The percentage is derived from the enum's numeric value n as 10 + 10 × (n −
                    // 1). For example, n = 3 gives 10 + 20 = 30 percent, and the step whose value
                    // is 10 gives 100.
                    int currentProgressValue = (int)builtInVFProgressValue - 1;
                    this.ProgressPercentage = ( 10 + (10 * currentProgressValue)) ;
                    this.IsInterrupting = false;
                    break;
            }
        }

        /// <summary>
        /// Reads the device's built-in verification target byte and applies it to the check boxes.
        /// Busy is released on both outcomes, and a failure also shows the connection error.
        /// </summary>
        private void ReadBuiltinVerificationTarget()
        {
            this.Context.StartUIBusy();
            this.Context.IsBusy = true;
            var targetSequence = new CircuitDeviceStatusSequence(this.Context);
            targetSequence.ReadBuiltinVerificationTargetSequenceCompleted = (s, r) =>
            {
                if (r.Result == SequenceResultType.True)
                {
                    this.GetCurrentBuiltinVerificationTargetSettingValue(targetSequence.builtinVerificationTarget);
                    this.ReleaseContextBusy();
                }
                else
                {
                    this.ReleaseContextBusy();
                    ConnectionErrorMessageUtility.ShowExceptionProcess(this.Context, Wizard);
                }
            };
            targetSequence.ReadBuiltinVerificationTarget();
        }

        /// <summary>
        /// Each bit selects one display item: 1 sensor circuit, 2 signal processing, 4 calculation,
        /// 8 alarm check, 16 alarm history. For example, a value of 5 (1 + 4) selects the sensor
        /// and calculation circuits and clears the other three. Only the display items change;
        /// vfResult picks up the selection when Start runs
        /// GetCustomerSelectedBuiltinVerificationOption.
        /// </summary>
        private void GetCurrentBuiltinVerificationTargetSettingValue(byte currentSettingValue)
        {
            CircuitResults.Where(t => t.Name == Resources.Resources.Label_Sensor_Circuit)
                          .ToList().First().IsSelected = (currentSettingValue & 1) == 1;

            CircuitResults.Where(t => t.Name == Resources.Resources.Label_Signal_Processing_Circuit)
                          .ToList().First().IsSelected = (currentSettingValue & 2) == 2;

            CircuitResults.Where(t => t.Name == Resources.Resources.Label_Calculation_Circuit)
                          .ToList().First().IsSelected = (currentSettingValue & 4) == 4;

            this.DeviceStatusResults.Where(t => t.Name == Resources.Resources.Label_Alarm_Check)
                .ToList()
                .First()
                .IsSelected = (currentSettingValue & 8) == 8;

            this.DeviceStatusResults.Where(t => t.Name == Resources.Resources.Label_Alarm_History)
                .ToList()
                .First()
                .IsSelected = (currentSettingValue & 16) == 16;
        }

        /// <summary>
        /// progressPercentage
        /// </summary>
        private double progressPercentage = 0;

        /// <summary>
        /// ProgressPercentage
        /// </summary>
        public double ProgressPercentage
        {
            get
            {
                return progressPercentage;
            }
            set
            {
                // Keeps the stored field behind ProgressPercentageStr in step and notifies its
                // listeners as well.
                progressPercentage = value;
                // The text form is rebuilt from the number on every set; for example, 30 becomes
                // "30%". This setter is the only place that changes the text.
                progressPercentageStr = progressPercentage + "%";
                this.RaisePropertyChanged("ProgressPercentage");
                this.RaisePropertyChanged("ProgressPercentageStr");
            }
        }

        /// <summary>
        /// ProgressPercentageStr
        /// </summary>
        private string progressPercentageStr = "0%";

        /// <summary>
        /// ProgressPercentageStr
        /// </summary>
        public string ProgressPercentageStr
        {
            // Read-only for bindings; its value changes only through the ProgressPercentage
            // setter.
            get
            {
                return progressPercentageStr;
            }
        }

        /// <summary>
        /// verificationStatusMessage
        /// </summary>
        private string verificationStatusMessage = Resources.Resources.Message_Standard_Verification_Before;

        /// <summary>
        /// VerificationStatusMessage
        /// </summary>
        public string VerificationStatusMessage
        {
            get
            {
                return verificationStatusMessage;
            }
            // Set both from UI-thread callbacks and from the polling loop on the worker thread.
            set
            {
                verificationStatusMessage = value;
                this.RaisePropertyChanged("VerificationStatusMessage");
            }
        }

        /// <summary>
        /// isInterrupting field.
        /// </summary>
        private bool isInterrupting = false;

        /// <summary>
        /// IsInterrupting Property.
        /// </summary>
        public bool IsInterrupting
        {
            get { return isInterrupting; }
            // True while the page shows the run as stopped or cancelled; start and progress
            // updates clear it.
            set
            {
                isInterrupting = value;
                this.RaisePropertyChanged("IsInterrupting");
            }
        }

        /// <summary>
        /// isBuintInVFExecuting field.
        /// </summary>
        private bool isBuintInVFExecuting = true;

        /// <summary>
        /// IsBuintInVFExecuting Property.
        /// </summary>
        public bool IsBuintInVFExecuting
        {
            get { return isBuintInVFExecuting; }
            set
            {
                isBuintInVFExecuting = value;
                this.RaisePropertyChanged("IsBuintInVFExecuting");
            }
        }

        /// <summary>
        /// Header of the page
        /// </summary>
        public override string Header
        {
            // Empty header for this wizard page.
            get { return string.Empty; }
        }
    }
}
