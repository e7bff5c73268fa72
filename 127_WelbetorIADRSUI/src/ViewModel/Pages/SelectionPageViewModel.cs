/*
 * View model for the wizard's selection page, where the user picks online or offline start mode,
 * tank setting mode, tank body shape and a data source. Most choices are read from and written to
 * the shared UIParameters.Instance rather than kept here, so other code using that object sees the
 * same values. Changing start mode, setting mode or body shape replaces DataLoadOption with a new
 * instance. Page activation and initialization ask for the device's online state and force offline
 * mode when the device is not online. Configure or Calculate loads data from the chosen source
 * under a progress indicator, then opens the next page that fits the setting mode.
 */
namespace Welbetor.IA.DRS.UI.ViewModel.Pages
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using Welbetor.IA.AdvanceFunction.UI.DataTypes;
    using Welbetor.IA.DRS.UI.Model;
    using Welbetor.IA.DRS.UI.Resources;
    using Welbetor.IA.DRS.UI.ViewModel.Wizard;

    /// <summary>
    /// SelectionPageViewmodel class
    /// </summary>
    public class SelectionPageViewModel : WizardPageBaseViewModel
    {
        /// <summary>
        /// The data load option
        /// </summary>
        private DataLoadOptionViewModel dataLoadOption = new DataLoadOptionViewModel();

        /// <summary>
        /// The body shapes
        /// </summary>
        private List<TankShapeBase> bodyShapes;

        /// <summary>
        /// The selected body shape
        /// </summary>
        private TankShapeBase selectedBodyShape;

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectionPageViewModel" /> class.
        /// </summary>
        public SelectionPageViewModel()
        {
            // Buttons starts as Configure, but reading CustomActions sets it again from the
            // current setting mode.
            this.Step = Strings.Page_Selection;
            this.Buttons = CustomActionsEnum.Configure;
        }

        /// <summary>
        /// Has no backing field: it maps to UIParameters.Instance.StartMode, where true is
        /// OnlineMode and any other stored mode reads as false.
        /// </summary>
        public bool OnlineMode
        {
            get { return UIParameters.Instance.StartMode == StartModes.OnlineMode; }
            set
            {
                // The setter has no equality check, so assigning the current value still raises
                // both notifications and resets the data load option.
                UIParameters.Instance.StartMode = value ? StartModes.OnlineMode : StartModes.OfflineMode;
                this.RaisePropertyChanged("OnlineMode");
                // The description is derived from OnlineMode, so it must be refreshed whenever the
                // mode is written.
                this.RaisePropertyChanged("CommunicationStatusDescription");
                this.UpdateDataLoadOption();
            }
        }

        /// <summary>
        /// Read-only text: the online description when OnlineMode is true, otherwise the offline
        /// one.
        /// </summary>
        public string CommunicationStatusDescription
        {
            get
            {
                var description = string.Empty;
                if (this.OnlineMode)
                {
                    description = Strings.Description_StartMode_OnlineMode;
                }
                else
                {
                    description = Strings.Description_StartMode_OfflineMode;
                }

                return description;
            }
        }

        /// <summary>
        /// Not stored here, so bindings only see a new value when UpdateDtmOnlineState raises the
        /// notification.
        /// </summary>
        public bool IsDeviceOnline
        {
            get { return UIParameters.Instance.IsDeviceOnline; }
        }

        private void UpdateDtmOnlineState()
        {
            // The result and error arguments are ignored; after the refresh, the state is read
            // back through IsDeviceOnline inside a delegate queued with the context's dispatcher
            // BeginInvoke.
            UIParameters.Instance.UpdateDtmOnlineState(this.FunctionContext.UIDataAccessAgent, (result, error) =>
            {
                this.FunctionContext.Dispatcher.BeginInvoke(new System.Action(() =>
                {
                    // Only downgrades: a device that is not online while online mode is selected
                    // sets OnlineMode to false, which also resets the data load option. An online
                    // device leaves the user's choice alone.
                    if (!this.IsDeviceOnline && this.OnlineMode)
                    {
                        this.OnlineMode = false;
                    }

                    // Raised whether or not the mode changed, so bound controls always reflect the
                    // refreshed device state.
                    this.RaisePropertyChanged("IsDeviceOnline");
                    this.RaisePropertyChanged("OnlineMode");
                }));
            });
        }

        /// <summary>
        /// called when [active page].
        /// </summary>
        /// <param name="sender">The sender.</param>
        public override void OnActivePage(int sender)
        {
            base.OnActivePage(sender);
            // Runs on every page activation, after the base handling, so returning to this page
            // rechecks the device.
            this.UpdateDtmOnlineState();
        }

        public override void Initialize(FunctionContext functionContext)
        {
            base.Initialize(functionContext);

            // Runs after base.Initialize because it uses the function context's data access agent
            // and dispatcher.
            this.UpdateDtmOnlineState();
        }
        /// <summary>
        /// Gets or sets the selected setting mode.
        /// </summary>
        public TankSettingModes SelectedSettingMode
        {
            get
            {
                return UIParameters.Instance.SettingMode;
            }

            set
            {
                // The guard means that assigning the current mode skips the progress update and
                // the function-changed events.
                if (UIParameters.Instance.SettingMode != value)
                {
                    UIParameters.Instance.SettingMode = value;
                    // Side effects run before the notifications, so handlers of
                    // SelectedSettingMode see the reset data load option and the updated wizard
                    // progress.
                    this.OnSettingModeChanged();
                    this.RaisePropertyChanged("SelectedSettingMode");
                    this.RaisePropertyChanged("TankSettingModeDescription");
                }
            }
        }

        /// <summary>
        /// Called when [setting mode changed].
        /// </summary>
        public void OnSettingModeChanged()
        {
            // Resets the data source choice, makes the wizard's pages recompute progress, then
            // raises function-changed events through FunctionProviderManager.
            this.UpdateDataLoadOption();
            this.Wizard.Pages.UpdateProgress();
            FunctionProviderManager.Instance.RaiseOnFunctionChangedEvents();
        }

        /// <summary>
        /// Gets the tank setting mode description.
        /// </summary>
        /// <value>
        /// The tank setting mode description.
        /// </value>
        public string TankSettingModeDescription
        {
            get
            {
                var description = string.Empty;
                // Any mode other than UiMode gets the user-defined description.
                if (this.SelectedSettingMode == TankSettingModes.UiMode)
                {
                    description = Strings.Description_TankSettingMode_UIMode; 
                }
                else
                {
                    description = Strings.Description_TankSettingMode_UserDefinedMode; 
                }

                return description;
            }
        }

        /// <summary>
        /// Gets the body shapes.
        /// </summary>
        public IList<TankShapeBase> BodyShapes
        {
            get
            {
                // Built once, with four shapes; the same instances are returned each time, which
                // the reference comparison in SelectedBodyShape relies on.
                if (this.bodyShapes == null)
                {
                    this.bodyShapes = new List<TankShapeBase>()
                    {
                        new SphereTankShape(),
                        new VerticalCapsuleTankShape(),
                        new HorizontalCylinderTankShape(),
                        new HorizontalCapsuleTankShape()
                    };
                }

                return this.bodyShapes;
            }
        }

        /// <summary>
        /// Gets or sets the selected body shape.
        /// </summary>
        public TankShapeBase SelectedBodyShape
        {
            get
            {
                if (this.selectedBodyShape == null)
                {
                    // Picks the shape whose Shape equals the stored Body. When none matches, null
                    // is returned and the field stays null, so the lookup is repeated on the next
                    // read.
                    this.selectedBodyShape = this.BodyShapes.FirstOrDefault(item => item.Shape == UIParameters.Instance.Parameters.Body);
                }

                return this.selectedBodyShape;
            }

            set
            {
                // Reference comparison against the instances from BodyShapes.
                if (this.selectedBodyShape != value)
                {
                    this.selectedBodyShape = value;
                    // Null clears only the local field: Parameters.Body and the data load option
                    // are kept, so the next read resolves the previous shape from Body again.
                    if (value != null)
                    {
                        UIParameters.Instance.Parameters.Body = value.Shape;
                        this.OnSelectedBodyShapeChanged();
                    }

                    this.RaisePropertyChanged("SelectedBodyShape");
                }
            }
        }

        /// <summary>
        /// Called when [selected body shape changed].
        /// </summary>
        private void OnSelectedBodyShapeChanged()
        {
            this.UpdateDataLoadOption();
        }

        #region Data load options

        /// <summary>
        /// Gets the type of the data source.
        /// </summary>
        /// <value>
        /// The type of the data source.
        /// </value>
        public DataSources SelectedDataSource
        {
            // Forwards to the current DataLoadOption, so after a reset it gives whatever the new
            // instance starts with.
            get { return this.DataLoadOption.SelectedDataSource; }
        }

        /// <summary>
        /// Gets the tank file path.
        /// </summary>
        /// <value>
        /// The tank file path.
        /// </value>
        public string TankFilePath
        {
            get { return this.DataLoadOption.TankFilePath; }
        }

        /// <summary>
        /// Update data load options.
        /// </summary>
        public void UpdateDataLoadOption()
        {
            // A new instance drops any data source or file path the user picked before.
            this.DataLoadOption = new DataLoadOptionViewModel();
        }

        /// <summary>
        /// Gets or sets the data load option.
        /// </summary>
        /// <value>
        /// The data load option.
        /// </value>
        public DataLoadOptionViewModel DataLoadOption
        {
            get
            {
                return this.dataLoadOption;
            }

            set
            {
                // Always notifies, even when the same instance is assigned again.
                this.dataLoadOption = value;
                this.RaisePropertyChanged("DataLoadOption");
            }
        }

        #endregion

        /// <summary>
        /// Gets the custom actions.
        /// </summary>
        public override IEnumerable<YApplicationSpecificActionItem> CustomActions
        {
            get
            {
                // UiMode gives Back plus Configure, and every other mode gives Back plus
                // Calculate. Each button is enabled only when its flag is set in Buttons and
                // ActionEnabled is true.
                if (this.SelectedSettingMode == TankSettingModes.UiMode)
                {
                    this.Buttons = CustomActionsEnum.Configure;
                    return new List<YApplicationSpecificActionItem>()
                    {
                        new YApplicationSpecificActionItem((int)CustomActionsEnum.Back, Strings.Button_Label_Back, Strings.Button_Label_Back, (this.Buttons & CustomActionsEnum.Back) != 0 && this.ActionEnabled),
                        new YApplicationSpecificActionItem((int)CustomActionsEnum.Configure, Strings.Button_Label_Configure, Strings.Button_Label_Configure, (this.Buttons & CustomActionsEnum.Configure) != 0 && this.ActionEnabled),                        
                    };
                }
                else
                {
                    this.Buttons = CustomActionsEnum.Calculate;
                    return new List<YApplicationSpecificActionItem>()
                    {
                        new YApplicationSpecificActionItem((int)CustomActionsEnum.Back, Strings.Button_Label_Back, Strings.Button_Label_Back, (this.Buttons & CustomActionsEnum.Back) != 0 && this.ActionEnabled),
                        new YApplicationSpecificActionItem((int)CustomActionsEnum.Calculate, Strings.Button_Label_Calculate, Strings.Button_Label_Calculate, (this.Buttons & CustomActionsEnum.Calculate) != 0 && this.ActionEnabled),                        
                    };
                }
            }
        }

        /// <summary>
        /// Invokes the custom action.
        /// </summary>
        /// <param name="actionId">The action identifier.</param>
        public override void InvokeCustomAction(int actionId)
        {
            // Configure and Calculate share one handler; the base class is still called for every
            // action id, these two included.
            if (actionId == (int)CustomActionsEnum.Configure || actionId == (int)CustomActionsEnum.Calculate)
            {
                this.OnConfigureAndCalculte();
            }

            base.InvokeCustomAction(actionId);
        }

        /// <summary>
        /// Called when [configure and calculte].
        /// </summary>
        private void OnConfigureAndCalculte()
        {
            // A File source with a null or empty path only shows a warning; nothing is loaded and
            // no progress is started.
            if (this.SelectedDataSource == DataSources.File && string.IsNullOrEmpty(this.TankFilePath))
            {
                this.FunctionContext.UIFrame.ShowMessageBox(Strings.Message_SelectTankSettingFile, this.Header, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            else
            {
                // Changes the wizard's active page by the integer value of a PageTypes member.
                System.Action<int> callBack = item => this.Wizard.Pages.ActivePage(item);
                var progressUi = this.FunctionContext.BeginProgress(
                       Strings.Message_DataLoadProgress, () => true);
                System.Action<bool, string> onDataLoadCompleted = (result, error) =>
                {
                    // Progress is ended first, whether the load succeeded or failed.
                    this.FunctionContext.EndProgress(progressUi);
                    if (result)
                    {
                        // The setting mode is read when loading completes, not when it starts.
                        if (this.SelectedSettingMode == TankSettingModes.UiMode)
                        {
                            callBack.Invoke((int)PageTypes.Configurations);
                        }
                        else
                        {
                            callBack.Invoke((int)PageTypes.CalculationResult);
                        }
                    }
                    else
                    {
                        var errorMessage = Strings.ErrorMsg_FailedToLoadData;
                        if (!string.IsNullOrEmpty(error))
                        {
                            // For example, an error of "timeout" gives the failed-to-load message
                            // followed by ":timeout"; a null or empty error leaves the message
                            // alone.
                            errorMessage = string.Format("{0}:{1}", errorMessage, error);
                        }

                        this.FunctionContext.UIFrame.ShowMessageBox(errorMessage, this.Header, MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                };

                // Each source hands the same completion delegate to its loader, so page navigation
                // and error reporting are shared across all of them.
                if (this.SelectedDataSource == DataSources.Default)
                {
                    UIParameters.Instance.LoadDefault(onDataLoadCompleted);
                }
                else if (this.SelectedDataSource == DataSources.Dataset)
                {
                    // Dataset and Device loading go through the context's data access agent;
                    // Default uses neither the agent nor a path.
                    UIParameters.Instance.LoadDataSet(this.FunctionContext.UIDataAccessAgent, onDataLoadCompleted);
                }
                else if (this.SelectedDataSource == DataSources.File)
                {
                    // The path was checked above to be non-empty for this source.
                    UIParameters.Instance.LoadTankParametersFile(this.TankFilePath, onDataLoadCompleted);
                }
                else if (this.SelectedDataSource == DataSources.Device)
                {
                    UIParameters.Instance.LoadTankResultsFromDevice(this.FunctionContext.UIDataAccessAgent, onDataLoadCompleted);
                }
            }
        }
    }
}
