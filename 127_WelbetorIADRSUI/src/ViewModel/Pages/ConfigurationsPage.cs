/*
 * Drives the wizard page where tank parameters are edited, a unit system is chosen, and the
 * parameters are either exported to a file or checked before moving to the calculation result
 * page. The parameters are the shared UIParameters singleton. Activating the page rebuilds the
 * tank and input-mode view models from it and subscribes to its PropertyChanged; deactivating
 * unsubscribes. A change of body, mode or unit system rebuilds the tank view model on the
 * dispatcher. Calculate and export both go through CheckParameter, which checks the values locally
 * and then remotely, and runs its continuation only on success.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using WPF.MVVM.Componets.Commands;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.CSVFileLib;
using Welbetor.IA.DRS.Datatypes.DataTypes;
using Welbetor.IA.DRS.Datatypes.Messages;
using Welbetor.IA.DRS.UI.Model;
using Welbetor.IA.DRS.UI.Resources;
using Welbetor.IA.DRS.UI.ViewModel;
using Welbetor.IA.DRS.UI.ViewModel.Tanks;
using Welbetor.IA.DRS.UI.ViewModel.Wizard;
using Welbetor.IA.Dtm.AdvanceFunction.UI.Interface;

namespace Welbetor.IA.DRS.UI.ViewModel.Pages
{
    /// <summary>
    /// 计算条件説明
    /// </summary>
    public class ConfigurationsPage : WizardPageBaseViewModel
    {
        #region Properties

        /// <summary>
        /// 获取参数
        /// </summary>
        public TankParameters Parameter
        {
            get
            {
                // Each read returns the singleton's parameters, so every page that uses
                // UIParameters.Instance edits the same object.
                return UIParameters.Instance.Parameters;
            }
        }

        /// <summary>
        /// 参数模式ViewModel
        /// </summary>
        public ParameterInputModeViewModel ParamInpuMode
        {
            get { return paramInpuMode; }
            set
            {
                paramInpuMode = value;
                this.RaisePropertyChanged("ParamInpuMode"); 
            }
        }

        /// <summary>
        /// 获取单位制度集合
        /// </summary>
        public List<UnitSystemOptionItem> UnitSystems
        {
            get { return UnitSystemOptions.ItemSource; }
        }

        /// <summary>
        /// 获取设置选择的单位制度
        /// </summary>
        public UnitSystemOptionItem SelectedUnitSystem
        {
            set
            {
                // Choosing a different item converts every length, density and pressure value to
                // the new system before storing the system. Picking the same item again is
                // ignored, so values are never converted twice. A null selection changes no
                // parameter but still clears ErrorMessage.
                if (selectedUnitSystem != value)
                {
                    selectedUnitSystem = value;
                    if (value != null)
                    {
                        OnUnitSyttemChanged(value.Value);
                        // The conversion has already set UnitSystem with the handler detached.
                        // This assignment runs with the handler attached, so any notification it
                        // raises can reach OnParameterPropertyChanged.
                        this.Parameter.UnitSystem = value.Value;
                    }
                        
                    this.RaisePropertyChanged("selectedUnitSystem");
                    this.ErrorMessage = null;
                }
            }
            get
            {
                return selectedUnitSystem;
            }
        }

        private void OnUnitSyttemChanged(UnitSystems toUnitSys)
        {
            // Detaching around the conversion stops each converted field from queuing its own tank
            // view model rebuild.
            Parameter.PropertyChanged -= OnParameterPropertyChanged;
            TankParameterConverter.ConvertToUnitSystem(Parameter,toUnitSys);
            Parameter.PropertyChanged += OnParameterPropertyChanged;
        }

        /// <summary>
        /// 获取Tank管理器
        /// </summary>
        public TankViewModel TankViewModel
        {
            get { return tankViewModel; }
            private set
            {
                tankViewModel = value;
                this.RaisePropertyChanged("TankViewModel");
            }
        }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorMessage
        {
            get { return errorMessage; }
            set
            {
                errorMessage = value;
                this.RaisePropertyChanged("ErrorMessage");
            }
        }

        #endregion Properties

        #region Attributes

        private ParameterInputModeViewModel paramInpuMode;
        private UnitSystemOptionItem selectedUnitSystem;
        private TankViewModel tankViewModel;
        private string errorMessage;

        #endregion Attributes

        #region Constructor

        /// <summary>
        /// 计算条件説明
        /// </summary>
        public ConfigurationsPage()
            : base()
        {
            this.IsShownStartMode = true;
            // The flags combine to 0x1 | 0x400 = 0x401; CustomActions tests each bit to decide
            // whether that button is enabled.
            this.Buttons = CustomActionsEnum.Back | CustomActionsEnum.Calculate;
            this.Step = Strings.Page_Configurations;
        }

        #endregion Constructor

        #region Parameter Event

        private void OnParameterPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only these three properties change which tank view model applies; edits to
            // dimensions or pressures keep the current instance.
            if (e.PropertyName == "Body" || e.PropertyName == "Mode" || e.PropertyName == "UnitSystem")
            {
                AsyCreateTankViewMode();
            }
        }

        private void AsyCreateTankViewMode()
        {
            if (FunctionContext != null)
            {
                // BeginInvoke queues the rebuild on the UI dispatcher and returns. When
                // FunctionContext is null, nothing is rebuilt.
                FunctionContext.Dispatcher.BeginInvoke(new Action(() =>
                {
                    CreateTankViewMode();
                }));
            }
        }

        private void CreateTankViewMode()
        {
            // Sets the dispatcher that every TankViewModel shares (a static of the class), then creates
            // the one for the parameter.
            TankViewModel.Dispatcher = FunctionContext.Dispatcher;
            // Setting the property raises TankViewModel change notification, so bound views switch
            // to the new instance.
            TankViewModel = TankViewModelFactory.Create(Parameter);
        }

        private void CreateParamInputMode()
        {
            this.ParamInpuMode = new ParameterInputModeViewModel();
        }

        #endregion Parameter Event

        #region WizardPageBase Overrides

        /// <summary>
        /// 当前页面激活时引发该事件。
        /// </summary>
        /// <param name="sender">发送项。</param>
        public override void OnActivePage(int sender)
        {
            base.OnActivePage(sender);
            InitializeParam();
        }

        private void InitializeParam()
        {
            // Detaching first keeps the handler attached once, however often the page is
            // activated, because removing a handler that is not attached does nothing.
            this.Parameter.PropertyChanged -= OnParameterPropertyChanged;
            CreateTankViewMode();
            CreateParamInputMode();

            // This writes the field and bypasses the setter, so no unit conversion runs.
            // FirstOrDefault yields null if the parameter's system has no option entry.
            this.selectedUnitSystem = UnitSystemOptions.ItemSource
                .FirstOrDefault(i => i.Value == Parameter.UnitSystem);
            RaisePropertyChanged("SelectedUnitSystem"); 
            // The handler is reattached only after the rebuild, so building the view models cannot
            // trigger a second rebuild.
            this.Parameter.PropertyChanged += OnParameterPropertyChanged;
        }

        /// <summary>
        /// 当前页面取消激活时引发该事件。
        /// </summary>
        /// <param name="sender">发送项。</param>
        public override void OnDeactivePage(int sender)
        {
            base.OnDeactivePage(sender);
            // Clearing the message stops an old error from showing when the page is entered again.
            this.ErrorMessage = string.Empty;
            Parameter.PropertyChanged -= OnParameterPropertyChanged;
        }

        /// <summary>
        /// 标准按钮被操作时执行此方法。
        /// </summary>
        /// <param name="actionId">标准按钮ID列挙型</param>
        public override void InvokeStandardAction(YStandardActionId actionId)
        {
            base.InvokeStandardAction(actionId);
        }

        /// <summary>
        /// 自定义按钮被操作时执行此方法。
        /// </summary>
        /// <param name="actionId">自定义按钮ID</param>
        public override void InvokeCustomAction(int actionId)
        {
            // Calculate is handled here and still passed to the base; every other id goes to the
            // base only.
            if (actionId == (int)CustomActionsEnum.Calculate)
            {
                OnCalculate();
            }
            base.InvokeCustomAction(actionId);
        }

        private void OnCalculate()
        {
            // On success the wizard moves to the CalculationResult page.
            Action<int> callBack = (int p) =>
            {
                Wizard.Pages.ActivePage(p);
            };

            Action calculate = () =>
            {
                CheckParameter(() =>
                {
                    callBack((int)PageTypes.CalculationResult);
                });
            };

            // The check runs on a thread-pool thread, so the button handler returns before
            // validation or the remote check finishes.
            calculate.BeginInvoke(null, null);
        }

        private void UpdateParameter(TankParameters param)
        {
            if (param != null && FunctionContext != null)
            {
                FunctionContext.Dispatcher.Invoke(() =>
                {
                    Parameter.PropertyChanged -= OnParameterPropertyChanged;
                    Parameter.CopyParameterData(param);
                    Parameter.PropertyChanged += OnParameterPropertyChanged;
                    CreateTankViewMode();

                    this.selectedUnitSystem = UnitSystemOptions.ItemSource
                                .FirstOrDefault(s => s.Value == Parameter.UnitSystem);
                    RaisePropertyChanged("SelectedUnitSystem"); 
                });
            }
        }

        /// <summary>
        /// Runs in two stages. A local check failure sets ErrorMessage and returns before any
        /// request is sent. Otherwise one TankCheckRequestMessage carrying the converted parameters
        /// and the current culture goes to the data access agent. The callback runs only when the
        /// response is a successful TankCheckResponseMessage. A failed check shows a warning box.
        /// </summary>
        private void CheckParameter(Action callBack)
        {
            string errorMsg = null; ;
            if (!TankViewModel.CheckParameters(out errorMsg))
            {
                ErrorMessage = errorMsg;
                return;
            }

            IUIDataAccessAgent agent = FunctionContext.UIDataAccessAgent;

            List<AdvanceFunctionRequestMessage> ms = new List<AdvanceFunctionRequestMessage>();
            ms.Add(new TankCheckRequestMessage()
            {
                Parameters = TankParameters.ConverToParameterInfo(Parameter),
                CultureInfo = FunctionContext.CurrentCulture
            });

            agent.ProcessMessage(ms, new Action<List<AdvanceFunctionResponseMessage>>((response) =>
            {
                if (response != null)
                {
                    // Only the first response is examined, matching the single request sent. An
                    // empty list gives null, the cast yields null, and neither the callback nor a
                    // message follows.
                    AdvanceFunctionResponseMessage msg = response.FirstOrDefault();
                    TankCheckResponseMessage res = msg as TankCheckResponseMessage;

                    if (res != null)
                    {
                        if (res.IsSucceed)
                        {
                            ErrorMessage = String.Empty;
                            callBack();
                        }
                        else
                        {
                            ErrorMessage = res.ErrorMessage;
                            FunctionContext.UIFrame.ShowMessageBox(
                                ErrorMessage,
                                Resources.Strings.Caption_TankParameterSetting,
                                MessageBoxButton.OK,
                                MessageBoxImage.Warning);
                        }
                    }

                }
            }));
        }

        #endregion WizardPageBase Overrides

        #region Command

        private RelayCommand exportParameterCommand;
        /// <summary>
        /// 获取导出到xml文件命令
        /// </summary>
        public ICommand ExportParameterCommand
        {
            get
            {
                // The command is created on first access and reused on later reads.
                if (exportParameterCommand == null)
                    this.exportParameterCommand = new RelayCommand(p => OnExportParameter(p));

                return this.exportParameterCommand;
            }
        }

        private void OnExportParameter(object p)
        {
            OnExport();
        }

        private void OnExport()
        {
            // The save dialog appears only after both the local and the remote check pass.
            CheckParameter(() =>
            {
                Export();
            });
        }

        private void Export()
        {
            // Runs the dialog and the save synchronously on the UI dispatcher, whichever thread
            // calls Export.
            FunctionContext.Dispatcher.Invoke(() =>
            {
                string filePath = string.Empty;
                // The default file name comes from the body shape and its display name. The file
                // is written only when the dialog returns true with a chosen path.
                if (UIParameterFile.SaveFileDialog(
                    Parameter.Body, 
                    UIParameterFile.GetDefaultFileName(
                        Parameter.Body, 
                        EnumHelper.GetDisplayName(Parameter.Body)), 
                    out filePath))
                {
                    UIParameters.Instance.SaveTankParametersFile(
                        filePath,
                        (result,error)=> 
                        {
                            if (!result)
                            {
                                Action showMsg = null;
                                string errMessage = Strings.ErrorMsg_FailToSaveParameterSettingToFile;
                                if (!string.IsNullOrEmpty(error))
                                {
                                    // For example, a non-empty error gives "base message:error";
                                    // an empty or null error leaves the base message alone.
                                    errMessage = string.Format("{0}:{1}", errMessage, error);
                                }
                                if (FunctionContext != null && FunctionContext.UIFrame != null)
                                {
                                    if (showMsg == null)
                                    {
                                        showMsg = new Action(() =>
                                        {
                                            FunctionContext.UIFrame.ShowMessageBox(
                                                errMessage,
                                                Header,
                                                MessageBoxButton.OK,
                                                MessageBoxImage.Warning);
                                        });
                                    }

                                    // The message box is started asynchronously, so the save
                                    // callback returns without waiting for the user to close it.
                                    showMsg.BeginInvoke(null, null);
                                }
                            }
                        });
                }
            });
        }

        #endregion Command

        #region WizardPageBaseViewModel Overrides

        /// <summary>
        /// 设置该值为真，可激活向导单一页上的向导头。
        /// </summary>
        public override bool IsActiveStep
        {
            get
            {
                // The page's wizard step is active only in UiMode; in UserDefinedMode the
                // parameters come from an external file.
                return UIParameters.Instance.SettingMode == TankSettingModes.UiMode;
            }
        }

        /// <summary>
        /// 获取特殊按钮
        /// </summary>
        public override IEnumerable<YApplicationSpecificActionItem> CustomActions
        {
            get
            {
                // A new list is built on each read. Each button is enabled only when its bit is
                // set in Buttons and ActionEnabled is true. With Buttons = 0x401, both Back (0x1)
                // and Calculate (0x400) follow ActionEnabled.
                return new List<YApplicationSpecificActionItem>()
                {
                    new YApplicationSpecificActionItem(
                        Convert.ToInt32(CustomActionsEnum.Back),
                        Strings.Button_Label_Back,
                        Strings.Button_Label_Back,
                        (Buttons & CustomActionsEnum.Back) != 0 && ActionEnabled),
                    new YApplicationSpecificActionItem(
                        Convert.ToInt32(CustomActionsEnum.Calculate),
                        Strings.Button_Label_Calculate,
                        Strings.Button_Label_Calculate,
                        (Buttons & CustomActionsEnum.Calculate) != 0 && ActionEnabled)
                };
            }
        }

        #endregion WizardPageBaseViewModel Overrides
    }
}
