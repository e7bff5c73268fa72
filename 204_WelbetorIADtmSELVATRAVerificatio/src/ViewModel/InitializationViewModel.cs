/*
 * Runs the start page of a device verification wizard, backed by the result object that
 * Context.VFResult holds. Read-only properties turn each check item's stored result into a display
 * row or a clickable item, and each click either moves the wizard on or first runs a device
 * sequence. Moving into the page (OnNext) either continues the stored verification or starts a new
 * one. A new one runs as a chain of callbacks: release user role, release write protection, read
 * device configuration, read item status, then send the interrupt action. The page also switches
 * the data lock on and off, saving the result to the dataset each time, and it opens the report
 * page.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using Welbetor.IA.SELVATRA.Verification.UI;
using Welbetor.IA.SELVATRA.Verification.Datatypes;

using Welbetor.IA.SELVATRA.Verification.UI.Utility;
using Welbetor.IA.Device.AdvFunc.UI.Model;
using Welbetor.IA.Dtm.SELVATRA.Verification.UI.HART.LoopCurrentMode;
using Welbetor.IA.SELVATRA.Verification.UI.ViewModel;
using Welbetor.IA.SELVATRA.Verification.UI.UserRole;
using Welbetor.IA.Dtm.SELVATRA.Verification.UI.HART.Model;
using Welbetor.IA.Device.AdvFunc.UI;
using System.Windows;
using Welbetor.IA.SELVATRA.Verification.UI.Model;

namespace Welbetor.IA.Dtm.SELVATRA.Verification.UI.HART.ViewModel
{
    public class InitializationViewModel : WizardPageBase
    {
        [Flags]
        public enum CustomActionIds
        {
            None = 0,
            Import = 1,
            Export = 2,
            Exit = 3,
        }

        /// <summary>
        /// The page sets itself as its Content, so the view bound to Content gets this view model
        /// as its data source.
        /// </summary>
        public InitializationViewModel(Wizard wizard, int id)
            : base(wizard, id)
        {
            Content = this;
        }

        #region "CheckItems"   
        /// <summary>
        /// Builds a new two-row list on each read: circuit total first, then device status. The
        /// list is rebuilt on every read, so a PropertyChanged for this name makes bindings read
        /// the current VFResult again.
        /// </summary>
        public List<VerificationDisplayResult> StandardResults
        {
            get
            {
                VerificationResult circuitResult = this.vfResult.GetCircuitTotalResult();
                VerificationResult deviceStatusResult = this.vfResult.GetDeviceStatusResult();
                return new List<VerificationDisplayResult>
                {
                    new VerificationDisplayResult(){Name = circuitResult.Name,Result = circuitResult.Result,
                        LastTime = GetDateTimeToString(circuitResult.Result,circuitResult.LastTime)},
                    new VerificationDisplayResult(){Name = deviceStatusResult.Name, Result = deviceStatusResult.Result,
                        LastTime = GetDateTimeToString(deviceStatusResult.Result,deviceStatusResult.LastTime)},
                };
            }
        }
        /// <summary>
        /// Clicking this item only moves the wizard with GoNext(6). IsValid is always true, so the
        /// item is enabled whatever the device configuration is.
        /// </summary>
        public VerificationResultViewModel PhysicalAppearanceVerificationResult
        {
            get
            {
                VerificationResult physicalAppearanceResult = this.vfResult.GetPhysicalAppearanceResult();
                return new VerificationResultViewModel
                {
                    Name = physicalAppearanceResult.Name,
                    Result = physicalAppearanceResult.Result,
                    LastTime = GetDateTimeToString(physicalAppearanceResult.Result, physicalAppearanceResult.LastTime),
                    CommandAction = p =>
                    {
                        (this.Wizard as Wizard).GoNext(6);
                    },
                    IsValid = true
                };
            }
        }
        /// <summary>
        /// The item is enabled only when the last configuration read reported a display as
        /// installed. Clicking it runs the display sequence before any navigation.
        /// </summary>
        public VerificationResultViewModel DisplayVerificationResult
        {
            get
            {
                VerificationResult displayResult = this.vfResult.DisplayResult;
                return new VerificationResultViewModel
                {
                    Name = displayResult.Name,
                    Result = displayResult.Result,
                    LastTime = GetDateTimeToString(displayResult.Result, displayResult.LastTime),
                    CommandAction = p =>
                    {
                        OnStartDisplayCommand();
                    },
                    IsValid = IsDisplayIntalled
                };
            }
        }

        /// <summary>
        /// Sets the busy state, then starts a display read. The completion handler is attached
        /// before ReadDisplayTest is called, so the result is not missed if the sequence finishes
        /// quickly. On failure only the exception message is shown. On success, a display test that
        /// is still running is stopped, the busy state is cleared, and the wizard moves with
        /// GoNext(7).
        /// </summary>
        private void OnStartDisplayCommand()
        {
            this.Context.StartUIBusy();
            this.Context.IsBusy = true;

            var displaySequence = new DisplaySequence(this.Context);
            displaySequence.ReadDisplayTestCompleted += (s1, e1) =>
            {
                if (e1.Result == false)
                {
                    ConnectionErrorMessageUtility.OnlyShowExceptionProcess(this.Context);
                }
                else
                {
                    if (displaySequence.IsDisplayExecutingMode)
                    {
                        displaySequence.STopTest();
                    }
                    this.Context.EndUIBusy();
                    this.Context.IsBusy = false;
                    (this.Wizard as Wizard).GoNext(7);
                }
            };
            displaySequence.ReadDisplayTest();
        }

        /// <summary>
        /// The item is enabled by the AO validity flag copied from the configuration read. Clicking
        /// it first checks the loop current mode.
        /// </summary>
        public VerificationResultViewModel AnalogOutputVerificationResult
        {
            get
            {
                VerificationResult aoResult = this.vfResult.GetAnalogOutputToatalResult();
                return new VerificationResultViewModel
                {
                    Name = aoResult.Name,
                    Result = aoResult.Result,
                    LastTime = GetDateTimeToString(aoResult.Result, aoResult.LastTime),
                    CommandAction = p =>
                    {
                        OnStartAOCommand();
                    },
                    IsValid = IsIOTypeAOValid
                };
            }
        }

        /// <summary>
        /// Reads the loop current mode from the device. If the mode is already on, the busy state
        /// is cleared and the wizard moves with GoNext(8). Otherwise it does not navigate. Instead
        /// it shows a LoopCurrentModeView dialog through the UI thread dispatcher, and clears the
        /// busy state after the ShowDialog call.
        /// </summary>
        private void OnStartAOCommand()
        {
            this.Context.StartUIBusy();
            this.Context.IsBusy = true;
            var model = new AnalogOutputSequence(this.Context);

            model.ReadLoopCurrentModeCompleted += (s1, e1) =>
            {
                if (e1.Result == false)
                {
                    ConnectionErrorMessageUtility.OnlyShowExceptionProcess(this.Context);
                }
                else
                {
                    if (model.IsLoopCurrentMode == true)
                    {
                        this.Context.EndUIBusy();
                        this.Context.IsBusy = false;
                        (this.Wizard as Wizard).GoNext(8);
                    }
                    else
                    {
                        this.Context.UIThreadBeginInvoke(new Action(() =>
                        {
                            var view = new LoopCurrentModeView();
                            var viewModel = new LoopCurrentModeViewModel(this.Context, view);
                            // The data context must be set before ShowDialog so the dialog opens
                            // already bound to its view model.
                            view.DataContext = viewModel;
                            this.Context.ShowDialog(view);
                            this.Context.EndUIBusy();
                            this.Context.IsBusy = false;
                        }));
                    }
                }
            };
            model.ReadLoopCurrentMode();
        }

        /// <summary>
        /// Enabled by the PO validity flag. Clicking it navigates straight away with GoNext(9),
        /// with no device sequence first.
        /// </summary>
        public VerificationResultViewModel PulseOutputVerificationResult
        {
            get
            {
                VerificationResult poResult = this.vfResult.GetPluseOutputToatalResult();
                return new VerificationResultViewModel
                {
                    Name = poResult.Name,
                    Result = poResult.Result,
                    LastTime = GetDateTimeToString(poResult.Result, poResult.LastTime),
                    CommandAction = p =>
                    {
                        (this.Wizard as Wizard).GoNext(9);
                    },
                    IsValid = IsIOTypePOValid
                };
            }

        }
        /// <summary>
        /// Enabled by the SO validity flag. Clicking it navigates straight away with GoNext(10).
        /// </summary>
        public VerificationResultViewModel StatusOutputVerificationResult
        {
            get
            {
                VerificationResult soResult = this.vfResult.GetSOTotalResult();
                return new VerificationResultViewModel
                {
                    Name = soResult.Name,
                    Result = soResult.Result,
                    LastTime = GetDateTimeToString(soResult.Result, soResult.LastTime),
                    CommandAction = p =>
                    {
                        (this.Wizard as Wizard).GoNext(10);
                    },
                    IsValid = IsIOTypeSOValid
                };
            }
        }
        /// <summary>
        /// Enabled by the AI validity flag. Clicking it navigates with GoNext(11).
        /// </summary>
        public VerificationResultViewModel AnalogInputVerificationResult
        {
            get
            {
                VerificationResult aiResult = this.vfResult.GetAITotalResult();
                return new VerificationResultViewModel
                {
                    Name = aiResult.Name,
                    Result = aiResult.Result,
                    LastTime = GetDateTimeToString(aiResult.Result, aiResult.LastTime),
                    CommandAction = p =>
                    {
                        (this.Wizard as Wizard).GoNext(11);
                    },
                    IsValid = IsIOTypeAIValid
                };
            }
        }

        /// <summary>
        /// Gives an empty string for a Blank result, whatever the timestamp, so an item that never
        /// ran shows no time. For any other result the DateTime is formatted with DateTime.ToString
        /// under the current culture.
        /// </summary>
        private string GetDateTimeToString(VerificationResults result, DateTime datetime)
        {
            string lastTimeString = string.Empty;

            if (result == VerificationResults.Blank)
            {
                lastTimeString = string.Empty;
            }
            else
            {
                lastTimeString = datetime.ToString();
            }

            return lastTimeString;
        }
        #endregion

        #region "Command"
        private RelayCommand startStandardCommand;
        /// <summary>
        /// Created on first read and then cached, so the view keeps the same command instance
        /// across reads.
        /// </summary>
        public ICommand StartStandardCommand
        {
            get
            {
                if (startStandardCommand == null)
                {
                    startStandardCommand = new RelayCommand(
                        p =>
                        {
                            OnStartStandardCommand(p);
                        },
                        p =>
                        {
                            return OnCanStartStandardCommand(p);
                        }
                    );
                }

                return startStandardCommand;
            }
        }
        /// <summary>
        /// Always returns true, so the standard check command is never disabled.
        /// </summary>
        private bool OnCanStartStandardCommand(object p)
        {
            return true;
        }
        private void OnStartStandardCommand(object p)
        {
            (this.Wizard as Wizard).GoNext(5);
        }

        private ICommand generateTestReportCommand;
        public ICommand GenerateTestReportCommand
        {
            get
            {
                if (this.generateTestReportCommand == null)
                {
                    this.generateTestReportCommand = new RelayCommand(this.OnGenerateTestReport);
                }
                return this.generateTestReportCommand;
            }
        }
        /// <summary>
        /// When online, device information is read again first, then saved through
        /// GenerateReportMode. The report page (GoNext(12)) opens only if the save reports true.
        /// When offline, nothing is read. The report page opens only when a DeviceInfoModel already
        /// exists on the result; if it is null the command does nothing.
        /// </summary>
        private void OnGenerateTestReport(object p)
        {
            if (this.Context.IsOnlineState)
            {
                // The boolean passed to this callback is ignored. ReadDeviceInformationFromDevice
                // only calls it after a successful read, so reaching this point already means
                // success.
                ReadDeviceInformationFromDevice((rr) =>
                {
                    GenerateReportMode((r) =>
                    {
                        if (r)
                        {
                            (this.Wizard as Wizard).GoNext(12);
                        }
                    });
                });
            }
            else
            {
                if (vfResult.DeviceInfoModel != null)
                {
                    (this.Wizard as Wizard).GoNext(12);
                }
            }
        }

        /// <summary>
        /// If MakeDeviceBasicInfoModel returns false, nothing is saved and onGenerated is never
        /// called, so the caller neither navigates nor gets any feedback.
        /// </summary>
        private void GenerateReportMode(Action<bool> onGenerated)
        {
            if (this.vfResult.MakeDeviceBasicInfoModel(this.Context.Variables))
            {
                VerificationResultsAccessUtility.SaveResultToDataset(this.Context, (result, message) =>
                {
                    if (onGenerated != null)
                    {
                        onGenerated(result);
                    }
                });
            }
        }
        /// <summary>
        /// Replaces Context.FunctionClosing with a handler that sets a local flag. The error branch
        /// uses that flag to tell a failure caused by closing the function apart from other
        /// failures. The completion handler is assigned, not added, so only this handler runs.
        /// onReaded is only called on success. On both paths the UI busy state is ended first and
        /// IsBusy is cleared last.
        /// </summary>
        private void ReadDeviceInformationFromDevice(Action<bool> onReaded)
        {
            bool functionClose = false;
            this.Context.IsBusy = true;
            this.Context.FunctionClosing = (sc, ec) =>
            {
                functionClose = true;
            };
            var model = new ReadDeviceInfoSequence(this.Context);

            this.Context.StartUIBusy();
            model.ReadWriteSequenceCompleted = (s1, e1) =>
            {
                this.Context.EndUIBusy();

                if (e1.Result == SequenceResultType.True)
                {
                    if (onReaded != null)
                    {
                        onReaded(true);
                    }
                }
                else
                {
                    if (functionClose == true)
                    {
                        // The read failed while the function was closing, so the close-app error
                        // path is used instead of the one that can return to the wizard.
                        ConnectionErrorMessageUtility.ShowExceptionProcessCloseApp(this.Context);
                    }
                    else
                    {
                        ConnectionErrorMessageUtility.ShowExceptionProcess(this.Context, this.Wizard);
                    }
                }
                this.Context.IsBusy = false;
            };
            model.ReadDeviceInfo();
        }

        /// <summary>
        /// A new command object is returned on every read, and running it returns at once.
        /// </summary>
        public ICommand ImportCommand
        {
            get
            {
                return new RelayCommand((p) =>
                {

                    return;
                });
            }
        }

        public ICommand ExportCommand
        {
            get
            {
                return new RelayCommand((p) =>
                {
                    return;
                });
            }
        }

        /// <summary>
        /// Builds a new command on each read. Running it hands control to
        /// Context.ExitOperation.DoExit.
        /// </summary>
        public ICommand FinishCommand
        {
            get
            {
                return new RelayCommand((p) =>
                {
                    this.Context.ExitOperation.DoExit();
                    return;
                });
            }
        }

        #endregion

        #region "Properties"
        private object content;
        public object Content
        {
            get { return content; }
            set
            {
                this.content = value;
                this.RaisePropertyChanged("Content");
            }
        }

        public override string Name
        {
            get { return string.Empty; }
        }

        public override string Header
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Reads Context.VFResult on every access and never caches it. Once StartNewVerification
        /// swaps in a new VFResult, every property on this page reads the new object.
        /// </summary>
        private VFResult vfResult
        {
            get
            {
                return this.Context.VFResult;
            }
        }

        /// <summary>
        /// Starts as NAN, so no option is selected until OnNext sets ON or OFF.
        /// </summary>
        private DataLocker selectedDataLocker = DataLocker.NAN;
        public DataLocker SelectedDataLocker
        {
            get
            {
                return this.selectedDataLocker;
            }
            // Raises PropertyChanged immediately when the value changes. It then raises the same
            // notification a second time through an asynchronous delegate BeginInvoke, even when
            // the value did not change.
            set
            {
                if (selectedDataLocker != value)
                {
                    this.selectedDataLocker = value;
                    this.RaisePropertyChanged("SelectedDataLocker");
                }

                new Action(() =>
                {
                    this.RaisePropertyChanged("SelectedDataLocker");
                }).BeginInvoke(null, null);
            }
        }
        private RelayCommand onSelectOnCommand;
        public ICommand OnSelectOnCommand
        {
            get
            {
                if (this.onSelectOnCommand == null)
                {
                    this.onSelectOnCommand = new RelayCommand((p) => { this.OnSelectOn(p); });
                }

                return this.onSelectOnCommand;
            }
        }

        /// <summary>
        /// All of this runs through delegate BeginInvoke, off the calling thread, and the command
        /// returns before the user answers the message box. If the user confirms, the lock is set,
        /// IsNoDataLocker is refreshed, and the result is saved with the busy state shown until the
        /// save callback runs. If the user cancels, the lock is cleared and the selector goes back
        /// to OFF.
        /// </summary>
        private void OnSelectOn(object p)
        {
            new Action(() =>
            {
                var result = this.Context.UIFrame.ShowMessageBox(
                                Welbetor.IA.SELVATRA.Verification.Resources.Resources.Message_Set_Data_Locker,
                                Welbetor.IA.SELVATRA.Verification.Resources.Resources.Label_Data_Lock,
                                MessageBoxButton.OKCancel,
                                MessageBoxImage.Information);

                if (result == MessageBoxResult.OK)
                {
                    vfResult.IsDataLock = true;
                    this.RaisePropertyChanged("IsNoDataLocker");

                    this.Context.StartUIBusy();
                    VerificationResultsAccessUtility.SaveResultToDataset(this.Context, (result1, message) =>
                    {
                        this.Context.EndUIBusy();
                    });
                }
                else
                {
                    vfResult.IsDataLock = false;
                    this.SelectedDataLocker = DataLocker.OFF;
                    this.RaisePropertyChanged("IsNoDataLocker");
                }
            }).BeginInvoke(null, null);
        }

        private RelayCommand onSelectOffCommand;
        public ICommand OnSelectOffCommand
        {
            get
            {
                if (this.onSelectOffCommand == null)
                {
                    this.onSelectOffCommand = new RelayCommand((p) => { this.OnSelectOff(p); });
                }

                return this.onSelectOffCommand;
            }
        }

        /// <summary>
        /// Clears the lock and starts the save, with the busy state shown until the save callback
        /// runs. IsNoDataLocker is raised right after the save starts, without waiting for its
        /// callback.
        /// </summary>
        private void OnSelectOff(object p)
        {
            vfResult.IsDataLock = false;
            this.Context.StartUIBusy();
            VerificationResultsAccessUtility.SaveResultToDataset(this.Context, (result, message) =>
            {
                this.Context.EndUIBusy();
            });
            this.RaisePropertyChanged("IsNoDataLocker");
        }
        /// <summary>
        /// The inverse of the stored lock flag, computed on each read. Code that changes IsDataLock
        /// must raise this name itself, as OnSelectOn and OnSelectOff do.
        /// </summary>
        public bool IsNoDataLocker
        {
            get
            {
                return !vfResult.IsDataLock;
            }
        }

        private bool isLastDataLocker = false;
        /// <summary>
        /// Set only when a stored verification is continued, where it copies IsDataLock.
        /// </summary>
        public bool IsLastDataLocker
        {
            get
            {
                return this.isLastDataLocker;
            }
            set
            {
                this.isLastDataLocker = value;
                this.RaisePropertyChanged("IsLastDataLocker");
            }
        }
        #endregion

        #region Wizard Actions
        /// <summary>
        /// Runs the base page logic first, then picks a path: the Default load option starts a new
        /// verification, and any other value continues the stored one.
        /// </summary>
        public override void OnNext(IWizardPage from)
        {
            base.OnNext(from);
            if (vfResult.DataLoadOption == EnumDataLoadOptionType.Default)
            {
                StartNewVerification();
            }
            else
            {
                ContinueLastVerfication();
            }
        }

        private DeviceConfigInfoModel readDeviceConfigInfoModel;
        private bool functionClose = false;
        /// <summary>
        /// Sets the lock selector and IsLastDataLocker from the stored result, then releases write
        /// protection. A failed release exits through ExitOperation.DoExit. A successful one only
        /// clears the busy state, with no configuration read.
        /// </summary>
        private void ContinueLastVerfication()
        {
            if (vfResult.IsDataLock == true)
            {
                this.SelectedDataLocker = DataLocker.ON;
            }
            else
            {
                this.SelectedDataLocker = DataLocker.OFF;
            }
            this.IsLastDataLocker = vfResult.IsDataLock;
            this.RaisePropertyChanged("IsNoDataLocker");
            InitReleaseWriteProtect((rleaseResult, args) =>
            {
                if (!rleaseResult)
                {
                    this.Context.ExitOperation.DoExit();
                }
                else
                {
                    this.Context.EndUIBusy();
                    this.Context.IsBusy = false;
                }
            });
        }
        /// <summary>
        /// The two values are read before the result object is replaced. After the swap the
        /// vfResult property returns the new, empty VFResult, and the values could no longer be
        /// read. Example: a sensor type chosen on this page goes into the new result, but every
        /// check result and lock flag starts out empty.
        /// </summary>
        private void StartNewVerification()
        {
            //记录初始化界面check的的信息
            var flowSensorType = vfResult.FlowSensorType;
            var dataLoadOption = vfResult.DataLoadOption;
            //记录完成后再创建新对象以在别的界面对象中使用
            this.Context.VFResult = new VFResult();
            vfResult.FlowSensorType = flowSensorType;
            vfResult.DataLoadOption = dataLoadOption;
            this.SelectedDataLocker = DataLocker.OFF;
            this.RaisePropertyChanged("IsNoDataLocker");
            // Each step starts only after the previous one succeeds. IsInVerification is set only
            // after the user role is released. The configuration read starts only after write
            // protection is released. A cancelled user-role release closes just the function. A
            // cancelled write-protect release exits. Any other failure goes to the close-app error
            // path.
            InitReleaseUserRole((rUSerRoleResult, args) =>
            {
                if (rUSerRoleResult == true)
                {
                    this.Context.IsInVerification = true;
                    InitReleaseWriteProtect((releaseResult, writeProtectedArgs) =>
                    {
                        if (releaseResult == true)
                        {
                            ReadDeviceConfigInfo();
                        }
                        else
                        {
                            // args can be null here, because the offline path passes null and the
                            // cast inside InitReleaseWriteProtect gives null for other argument
                            // types. It is therefore null-checked before IsCanceled is read.
                            if (writeProtectedArgs != null && writeProtectedArgs.IsCanceled == true)
                            {
                                this.Context.ExitOperation.DoExit();
                            }
                            else
                            {
                                ConnectionErrorMessageUtility.ShowExceptionProcessCloseApp(this.Context);
                            }
                        }
                    });
                }
                else
                {
                    if (args != null && args.IsCanceled == true)
                    {
                        this.Context.CloseFunction();
                    }
                    else
                    {
                        ConnectionErrorMessageUtility.ShowExceptionProcessCloseApp(this.Context);
                    }
                }
            });
        }

        /// <summary>
        /// When online, the busy state is set and the release is delegated to
        /// Context.WriteProtectOperator. The callback's args are cast with as, so an args object of
        /// another type arrives as null. If the call throws, the busy state is ended and
        /// onCompleted is never called. When offline, it reports success with null args
        /// synchronously, without calling the operator.
        /// </summary>
        private void InitReleaseWriteProtect(Action<bool, ReleaseWriteProtectResultArgs> onCompleted)
        {
            if (this.Context.IsOnlineState == true)
            {
                this.Context.StartUIBusy();
                try
                {
                    this.Context.WriteProtectOperator.ReleaseWriteProtect(
                        new ExecuteActionCallback((executeResult, args) =>
                        {
                            ReleaseWriteProtectResultArgs releaseArgs = args as ReleaseWriteProtectResultArgs;
                            onCompleted(executeResult, releaseArgs);
                        }));
                }
                catch (Exception)
                {
                    this.Context.EndUIBusy();
                }
            }
            else
            {
                onCompleted(true, null);
            }
        }

        /// <summary>
        /// Same pattern as InitReleaseWriteProtect, here for Context.UserRoleOperations. Online,
        /// the release is asynchronous and its args are cast with as. An exception only ends the
        /// busy state and skips onCompleted. Offline, it reports success with null args at once.
        /// </summary>
        private void InitReleaseUserRole(Action<bool, ReleaseUserRoleResultArgs> onCompleted)
        {
            if (this.Context.IsOnlineState == true)
            {
                this.Context.StartUIBusy();
                try
                {
                    this.Context.UserRoleOperations.ReleaseUserRole(
                        new ExecuteActionCallback((executeResult, args) =>
                        {
                            ReleaseUserRoleResultArgs releaseArgs = args as ReleaseUserRoleResultArgs;
                            onCompleted(executeResult, releaseArgs);
                        }));
                }
                catch (Exception)
                {
                    this.Context.EndUIBusy();
                }
            }
            else
            {
                onCompleted(true, null);
            }
        }
        /// <summary>
        /// Creates a new configuration model and keeps it in a field, because
        /// GetDeviceConfigInfoFromReadParemeter reads from it afterwards. On success the busy state
        /// is not cleared. It stays on through the status read and the interrupt action, and
        /// RInterruptAction clears it. On failure the busy state is cleared and the close-app error
        /// path runs.
        /// </summary>
        private void ReadDeviceConfigInfo()
        {
            this.Context.StartUIBusy();
            this.Context.IsBusy = true;
            // Sets the functionClose field shared by this read, the status read and
            // RInterruptAction. This is a different flag from the local one used in
            // ReadDeviceInformationFromDevice.
            this.Context.FunctionClosing = (sc, ec) =>
            {
                functionClose = true;
            };
            readDeviceConfigInfoModel = new Model.DeviceConfigInfoModel(this.Context);
            readDeviceConfigInfoModel.SequenceCompleted = (s, e) =>
            {
                if (e.Result == true)
                {
                    // Copies the configuration flags into VFResult before the item notifications
                    // below. The item getters compute IsValid from those flags, so they must
                    // already hold the new values.
                    GetDeviceConfigInfoFromReadParemeter();
                    this.RaisePropertyChanged("StandardResults");
                    this.RaisePropertyChanged("PhysicalAppearanceVerificationResult");
                    this.RaisePropertyChanged("DisplayVerificationResult");
                    this.RaisePropertyChanged("AnalogOutputVerificationResult");
                    this.RaisePropertyChanged("PulseOutputVerificationResult");
                    this.RaisePropertyChanged("StatusOutputVerificationResult");
                    this.RaisePropertyChanged("AnalogInputVerificationResult");
                    ReadVerificationItemsVerificationgStatus();
                }
                else
                {
                    this.Context.EndUIBusy();
                    this.Context.IsBusy = false;
                    if (functionClose == true)
                    {
                        ConnectionErrorMessageUtility.ShowExceptionProcessCloseApp(this.Context);
                        return;
                    }

                    ConnectionErrorMessageUtility.ShowExceptionProcessCloseApp(this.Context);
                }
            };
            readDeviceConfigInfoModel.ReadDeviceConfigInfo();
        }
        /// <summary>
        /// Writes the sensor type, the display flag and four IO validity flags from the completed
        /// read into the current VFResult. It then raises the IsX wrapper properties, which read
        /// those flags back from VFResult.
        /// </summary>
        private void GetDeviceConfigInfoFromReadParemeter()
        {
            vfResult.FlowSensorType = readDeviceConfigInfoModel.GetFlowSensorType();
            vfResult.IsDisplayIntalled = readDeviceConfigInfoModel.GetIsDisplayIntalled();
            vfResult.IsIOTypeAOValid = readDeviceConfigInfoModel.GetIsIOTypeAOValid();
            vfResult.IsIOTypePOValid = readDeviceConfigInfoModel.GetIsIOTypePOValid();
            vfResult.IsIOTypeSOValid = readDeviceConfigInfoModel.GetIsIOTypeSOValid();
            vfResult.IsIOTypeAIValid = readDeviceConfigInfoModel.GetIsIOTypeAIValid();
            this.RaisePropertyChanged("IsDisplayIntalled");
            this.RaisePropertyChanged("IsIOTypeAOValid");
            this.RaisePropertyChanged("IsIOTypePOValid");
            this.RaisePropertyChanged("IsIOTypeSOValid");
            this.RaisePropertyChanged("IsIOTypeAIValid");
        }
        public bool IsDisplayIntalled
        {
            get
            {
                return vfResult.IsDisplayIntalled;
            }
        }
        public bool IsIOTypeAOValid
        {
            get
            {
                return vfResult.IsIOTypeAOValid;
            }
        }
        public bool IsIOTypePOValid
        {
            get
            {
                return vfResult.IsIOTypePOValid;
            }
        }
        public bool IsIOTypeSOValid
        {
            get
            {
                return vfResult.IsIOTypeSOValid;
            }
        }
        public bool IsIOTypeAIValid
        {
            get
            {
                return vfResult.IsIOTypeAIValid;
            }
        }
        /// <summary>
        /// The getter ignores the stored field and recomputes it each time. It is false when both
        /// the circuit and device-status results are Blank. It is also false when offline with no
        /// DeviceInfoModel. Otherwise it is true. Example: online, circuit Blank, device status not
        /// Blank gives true.
        /// </summary>
        private bool isReportEnable = false;
        public bool IsReportEnable
        {
            get
            {
                if (vfResult.GetCircuitTotalResult().Result == VerificationResults.Blank &&
                    vfResult.GetDeviceStatusResult().Result == VerificationResults.Blank)
                {
                    this.isReportEnable = false;
                }
                else if (this.Context.IsOnlineState == false && vfResult.DeviceInfoModel == null)
                {
                    this.isReportEnable = false;
                }
                else
                {
                    this.isReportEnable = true;
                }
                return this.isReportEnable;
            }
            set
            {
                this.isReportEnable = value;
                this.RaisePropertyChanged("IsReportEnable");
            }
        }
        /// <summary>
        /// Written by the status read through out arguments, then passed to RInterruptAction.
        /// Together they carry one read's results to the next request.
        /// </summary>
        private bool isInterruptedCircuitDeviceStatus = false;
        private bool isInterruptedDisplay = false;
        private bool isInterruptedAO = false;
        private bool isInterruptedPO = false;
        private bool isInterruptedSO = false;
        /// <summary>
        /// Replaces the field with a new DeviceConfigInfoModel and requests the items' verification
        /// status. On success it fills the interrupt flags and chains straight into
        /// RInterruptAction, keeping the busy state on.
        /// </summary>
        private void ReadVerificationItemsVerificationgStatus()
        {
            this.Context.StartUIBusy();
            this.Context.IsBusy = true;
            this.Context.FunctionClosing = (sc, ec) =>
            {
                functionClose = true;
            };
            readDeviceConfigInfoModel = new Model.DeviceConfigInfoModel(this.Context);
            readDeviceConfigInfoModel.SequenceCompleted = (s, e) =>
            {
                if (e.Result == true)
                {
                    GetVerificationItemsVerificatingStatus(
                        out isInterruptedCircuitDeviceStatus,
                        out isInterruptedDisplay,
                        out isInterruptedAO,
                        out isInterruptedPO,
                        out isInterruptedSO);
                    RInterruptAction();
                }
                else
                {
                    this.Context.EndUIBusy();
                    this.Context.IsBusy = false;

                    if (functionClose == true)
                    {
                        ConnectionErrorMessageUtility.ShowExceptionProcessCloseApp(this.Context);
                        return;
                    }

                    ConnectionErrorMessageUtility.ShowExceptionProcessCloseApp(this.Context);
                }
            };
            readDeviceConfigInfoModel.ReadVerificationItemsStatus();
        }

        /// <summary>
        /// The display, AO, PO and SO flags are each combined with the matching installed or valid
        /// flag. Because &amp;&amp; short-circuits, an absent item is never queried and always
        /// reports false. Example: if IsIOTypeAOValid is false, isInterruptedAO is false whatever
        /// the device reports. The circuit flag is taken as read, with no such condition.
        /// </summary>
        private void GetVerificationItemsVerificatingStatus(
            out bool isInterruptedCircuitDeviceStatus,
            out bool isInterruptedDisplay,
            out bool isInterruptedAO,
            out bool isInterruptedPO,
            out bool isInterruptedSO)
        {
            isInterruptedCircuitDeviceStatus = readDeviceConfigInfoModel.GetCircuitVerificatingStatus();
            isInterruptedDisplay = vfResult.IsDisplayIntalled && readDeviceConfigInfoModel.GetDisplayVerificatingStatus();
            isInterruptedAO = vfResult.IsIOTypeAOValid && readDeviceConfigInfoModel.GetAOVerificatingStatus();
            isInterruptedPO = vfResult.IsIOTypePOValid && readDeviceConfigInfoModel.GetPOVerificatingStatus();
            isInterruptedSO = vfResult.IsIOTypeSOValid && readDeviceConfigInfoModel.GetSOVerificatingStatus();
        }

        /// <summary>
        /// The last step in the new-verification chain. It sends the five interrupt flags through a
        /// new model. On success it only clears the busy state that the earlier steps left on. On
        /// failure it clears the busy state and runs the close-app error path.
        /// </summary>
        private void RInterruptAction()
        {
            this.Context.StartUIBusy();
            this.Context.IsBusy = true;
            this.Context.FunctionClosing = (sc, ec) =>
            {
                functionClose = true;
            };
            readDeviceConfigInfoModel = new Model.DeviceConfigInfoModel(this.Context);
            readDeviceConfigInfoModel.SequenceCompleted = (s, e) =>
            {
                if (e.Result == true)
                {
                    this.Context.EndUIBusy();
                    this.Context.IsBusy = false;
                }
                else
                {
                    this.Context.EndUIBusy();
                    this.Context.IsBusy = false;

                    if (functionClose == true)
                    {
                        ConnectionErrorMessageUtility.ShowExceptionProcessCloseApp(this.Context);
                        return;
                    }

                    ConnectionErrorMessageUtility.ShowExceptionProcessCloseApp(this.Context);
                }
            };
            readDeviceConfigInfoModel.InterruptAction(isInterruptedCircuitDeviceStatus, isInterruptedDisplay, isInterruptedAO, isInterruptedPO, isInterruptedSO);
        }
        #endregion
    }
}
