namespace Welbetor.IA.ExpandFcw.UI.FlowConfigurationMode
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Windows.Input;
    using Welbetor.IA.ExpandFcw.Datatypes.Messages;
    using GetModeSelectionInfoRequestMessage = Welbetor.IA.ExpandFcw.Datatypes.Messages.GetModeSelectionInfoRequestMessage;
    using GetModeSelectionInfoResponseMessage = Welbetor.IA.ExpandFcw.Datatypes.Messages.GetModeSelectionInfoResponseMessage;
    using SetModeSelectionInfoRequestMessage = Welbetor.IA.ExpandFcw.Datatypes.Messages.SetModeSelectionInfoRequestMessage;
    using Welbetor.IA.Fcw.Datatypes;
    using Welbetor.IA.Fcw.Datatypes.Actions;
    using Welbetor.IA.Fcw.Datatypes.Messages;
    using Welbetor.IA.Fcw.Interfaces;
    using Welbetor.IA.Fcw.Resource.Properties;

    /// <summary>
    /// Class for FlowConfigurationMode View Model
    /// </summary>
    public class FlowConfigurationModeViewModel : FcwWizardContext, ISequence
    {
        #region Fields

        /// <summary>
        /// The Mode command
        /// </summary>
        private ICommand mode;

        /// <summary>
        /// The selected mode
        /// </summary>
        private FlowConfigModeType selectedMode;

        /// <summary>
        /// Indicate the mode is Basic Mode or not
        /// </summary>
        private bool isBasicMode;

        /// <summary>
        /// Indicate the mode is Auto Mode or not
        /// </summary>
        private bool isAutoMode;

        /// <summary>
        /// The custom actions
        /// </summary>
        private List<FcwApplicationSpecificActionItem> customActions;

        /// <summary>
        /// The standard actions
        /// </summary>
        private List<FcwStandardActionItem> standardActions;

        /// <summary>
        /// The flow configuration mode info
        /// </summary>
        private Fcw.Calculations.Datatypes.Expand.ModeSelectionInformation modeSelectionInfo;

        /// <summary>
        /// The fluid type mode command
        /// </summary>
        private ICommand fluidTypeMode;

        /// <summary>
        /// The selected fluid type.
        /// </summary>
        private BasicFluidType selectedFluidType;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the selected fluid type.
        /// </summary>
        /// <value>
        /// The selected fluid type.
        /// </value>
        public BasicFluidType SelectedFluidType
        {
            get { return this.selectedFluidType; }

            set
            {
                this.selectedFluidType = value;
                this.OnPropertyChanged("SelectedFluidType");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is basic mode.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is basic mode; otherwise, <c>false</c>.
        /// </value>
        public bool IsBasicMode
        {
            get
            {
                return this.isBasicMode;
            }

            set
            {
                this.isBasicMode = value;
                this.OnPropertyChanged("IsBasicMode");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is auto mode.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is auto mode; otherwise, <c>false</c>.
        /// </value>
        public bool IsAutoMode
        {
            get
            {
                return this.isAutoMode;
            }

            set
            {
                this.isAutoMode = value;
                this.OnPropertyChanged("IsAutoMode");
            }
        }

        /// <summary>
        /// Gets the mode command.
        /// </summary>
        /// <value>
        /// The mode command.
        /// </value>
        public ICommand Mode
        {
            get
            {
                if (this.mode == null)
                {
                    // The command parameter must be a FlowConfigModeType; any other type throws on
                    // the cast.
                    this.mode = new RelayCommand((param) =>
                    {
                        this.SetSelectedMode((FlowConfigModeType)param);
                    });
                }

                return this.mode;
            }
        }

        /// <summary>
        /// Gets the fluid type mode command.
        /// </summary>
        /// <value>
        /// The fluid type mode command.
        /// </value>
        public ICommand FluidTypeMode
        {
            get
            {
                if (this.fluidTypeMode == null)
                {
                    // The parameter must be a BasicFluidType, or the cast throws.
                    this.fluidTypeMode = new RelayCommand((param) =>
                    {
                        this.SelectedFluidType = (BasicFluidType)param;
                    });
                }

                return this.fluidTypeMode;
            }
        }
        #endregion

        /// <summary>
        /// Initializes the view model completed.
        /// </summary>
        /// <param name="responses">The responses.</param>
        private void OnInitViewModelCompleted(List<FcwResponseMessage> responses)
        {
            // Only the first response is read. A missing or empty reply, or a wrong message type,
            // fails initialization.
            if (responses != null && responses.Count > 0)
            {
                GetModeSelectionInfoResponseMessage message = responses.FirstOrDefault() as GetModeSelectionInfoResponseMessage;
                if (message != null && message.ModeSelectionInfo != null)
                {
                    this.modeSelectionInfo = message.ModeSelectionInfo;

                    // Code 1 means Gas; any other value, including zero, is taken as Liquid.
                    this.SelectedFluidType = message.ModeSelectionInfo.Xmtr_SimpleFluidTypeCode == 1 ? BasicFluidType.Gas : BasicFluidType.Liquid;
 
                    // Code 1 means Basic; any other value means Auto. Setting the mode also raises
                    // OnSequenceChanged during initialization.
                    FlowConfigModeType flowModeType = message.ModeSelectionInfo.Xmtr_SimpleFlowCalcMode == (int)FlowConfigModeType.Basic ?
                        FlowConfigModeType.Basic : FlowConfigModeType.Auto;
                    this.SetSelectedMode(flowModeType);
                    this.OnInitializeCompleted_Handler(WizardResultCode.Next);
                    return;
                }
            }

            this.OnInitializeCompleted_Handler(WizardResultCode.Failed);
        }

        /// <summary>
        /// Sets selected mode.
        /// </summary>
        /// <param name="modeType">Type of the mode.</param>
        private void SetSelectedMode(FlowConfigModeType modeType)
        {
            this.selectedMode = modeType;
            // The two flags are always set as a mutually exclusive pair. Every mode other than
            // Auto counts as Basic.
            if (this.selectedMode == FlowConfigModeType.Auto)
            {
                this.IsAutoMode = true;
                this.IsBasicMode = false;
            }
            else
            {
                this.IsBasicMode = true;
                this.IsAutoMode = false;
            }

            // Listeners are told of every selection, even when the same mode is chosen again.
            this.OnSequenceChanged?.Invoke(this, new SequenceChangedEventArgs(this.selectedMode));
        }

        #region Protected Methods

        /// <summary>
        /// Gets the image source.
        /// </summary>
        /// <returns>
        /// Returns image source property path
        /// </returns>
        protected override string GetImageSource()
        {
            return string.Empty;
        }

        /// <summary>
        /// Gets the custom actions.
        /// </summary>
        /// <returns>
        /// Gets custom actions
        /// </returns>
        protected override IEnumerable<FcwApplicationSpecificActionItem> GetCustomActions()
        {
            return this.customActions ?? (this.customActions = new List<FcwApplicationSpecificActionItem>());
        }

        /// <summary>
        /// Gets the standard actions.
        /// </summary>
        /// <returns>
        /// Gets standard actions
        /// </returns>
        protected override IEnumerable<FcwStandardActionItem> GetStandardActions()
        {
            return this.standardActions ?? (this.standardActions = new List<FcwStandardActionItem>());
        }

        /// <summary>
        /// Override this method to Initialize ViewModel.
        /// </summary>
        protected override void InitViewModel()
        {
            List<FcwRequestMessage> messageList = new List<FcwRequestMessage>()
                {
                    //// Send request to DataAccess to get the mode selection info
                     new GetModeSelectionInfoRequestMessage(this.Context.UiDataAccessProxyAgent.BusID, Thread.CurrentThread.CurrentUICulture.LCID)
                };

            this.Context.UiDataAccessProxyAgent.ProcessMessage(messageList, this.OnInitViewModelCompleted);
        }

        /// <summary>
        /// Override this method to Process Data.
        /// </summary>
        protected override void ProcessData()
        {
            // Enum values are sent as their underlying integers. Only the mode and the fluid type
            // are changed; the other loaded settings are kept.
            int modeType = Convert.ToInt32(this.selectedMode, System.Globalization.CultureInfo.CurrentCulture);

            int fluidTypeSelect = Convert.ToInt32(this.selectedFluidType, System.Globalization.CultureInfo.CurrentCulture);

            this.modeSelectionInfo = this.modeSelectionInfo ?? new Fcw.Calculations.Datatypes.Expand.ModeSelectionInformation();
            this.modeSelectionInfo.Xmtr_SimpleFlowCalcMode = modeType;
            this.modeSelectionInfo.Xmtr_SimpleFluidTypeCode = fluidTypeSelect;

            //// Send request to DataAccess to save flow config mode
            List<FcwRequestMessage> messageList = new List<FcwRequestMessage>()
            {
                new SetModeSelectionInfoRequestMessage(this.modeSelectionInfo)
            };

            this.Context.UiDataAccessProxyAgent.ProcessMessage(messageList, (List<FcwResponseMessage> responses) =>
            {
                // Only the save's own reply counts as success; an error reply or an empty slot
                // (the request failed in the DTM) reports the save as failed.
                if (responses != null && responses.Count > 0 && responses[0] is Welbetor.IA.ExpandFcw.Datatypes.Messages.SetModeSelectionInfoResponseMessage)
                {
                    this.OnSaveCompleted_Handler(new Result());
                }
                else
                {
                    this.OnSaveCompleted_Handler(new Result { HasError = true, Message = Fcw.Resource.Properties.Resources.UnexceptedError });
                }
            });
        }
        #endregion

        #region ISequence Members

        /// <summary>
        /// Occurs when [on sequence changed].
        /// </summary>
        public event SequenceChanged OnSequenceChanged;

        /// <summary>
        /// Sets the mode.
        /// </summary>
        /// <param name="modeType">The mode into.</param>
        public void SetMode(FlowConfigModeType modeType)
        {
            // The modeType argument is ignored; the call only reloads the stored selection from
            // the data access agent.
            this.InitViewModel();
        }

        #endregion
    }
}
