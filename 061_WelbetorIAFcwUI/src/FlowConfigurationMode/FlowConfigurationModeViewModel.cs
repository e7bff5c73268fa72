/*
 * Loads the transmitter's flow calculation mode, lets the user switch between Basic and Auto, and
 * saves the choice back. InitViewModel sends a get request through the context's proxy agent, and
 * OnInitViewModelCompleted stores the returned settings, picks the mode and reports Next or
 * Failed. SetMode keeps the two mode flags mutually exclusive, records the selection and raises
 * OnSequenceChanged. ProcessData writes the selected mode into the kept settings object and sends
 * it in a set request, reporting success only when the first reply is the set response.
 */
namespace Welbetor.IA.Fcw.UI.FlowConfigurationMode
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Threading;
    using Welbetor.IA.Fcw.Calculations.Datatypes;
    using Welbetor.IA.Fcw.Datatypes;
    using Welbetor.IA.Fcw.Datatypes.Actions;
    using Welbetor.IA.Fcw.Datatypes.Messages;
    using Welbetor.IA.Fcw.Interfaces;

    /// <summary>
    /// Class Flow Configuration Mode Window.
    /// </summary>
    public class FlowConfigurationModeViewModel : FcwWizardContext, ISequence
    {
        /// <summary>
        /// Created on the first read of Mode and reused afterwards.
        /// </summary>
        private System.Windows.Input.ICommand mode;
        private bool isBasicMode;
        private bool isAutoMode;
        private FlowConfigModeType selectedMode;
        private List<FcwApplicationSpecificActionItem> customActions;
        private List<FcwStandardActionItem> standardActions;
        /// <summary>
        /// Settings from the last load, which ProcessData resends whole, so values other than the
        /// mode go back as they were read.
        /// </summary>
        private ModeSelectionInformation modeSelectionInfo;

        public event SequenceChanged OnSequenceChanged;

        /// <summary>
        /// Property for Is Basic Mode property
        /// </summary>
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
        /// Property for Is Auto Mode property
        /// </summary>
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
        /// Gets Mode.
        /// </summary>
        /// <returns>Set/Clear Modes</returns>
        public System.Windows.Input.ICommand Mode
        {
            get
            {
                // The command parameter is cast to FlowConfigModeType, so it must be a value of
                // that enum; a parameter of another type fails the cast.
                this.mode = this.mode ?? new RelayCommand(obj => this.SetMode((FlowConfigModeType)obj));
                return this.mode;
            }
        }

        protected override string GetImageSource()
        {
            return string.Empty; // NOSONAR
        }

        protected override IEnumerable<FcwApplicationSpecificActionItem> GetCustomActions()
        {
            // Returns an empty list, created on the first call and reused after that.
            this.customActions = this.customActions ?? new List<FcwApplicationSpecificActionItem>();
            return this.customActions;
        }

        protected override IEnumerable<FcwStandardActionItem> GetStandardActions()
        {
            // Returns an empty list, created on the first call and reused after that.
            this.standardActions = this.standardActions ?? new List<FcwStandardActionItem>();
            return this.standardActions;
        }

        protected override void InitViewModel()
        {
            List<FcwRequestMessage> requests = new List<FcwRequestMessage>();
            // The request carries the bus ID and the LCID of the current thread's culture.
            requests.Add(new GetModeSelectionInfoRequestMessage(this.Context.UiDataAccessProxyAgent.BusID, Thread.CurrentThread.CurrentCulture.LCID));

            // OnInitViewModelCompleted receives the replies and reports the outcome of
            // initialization.
            this.Context.UiDataAccessProxyAgent.ProcessMessage(requests, this.OnInitViewModelCompleted);
        }

        protected override void ProcessData()
        {
            // Stores the enum's underlying integer, the form the settings object uses for the
            // mode.
            int mode = Convert.ToInt32(this.selectedMode, CultureInfo.CurrentCulture);

            // Only the flow calculation mode is changed; the other loaded settings are kept.
            this.modeSelectionInfo = this.modeSelectionInfo ?? new ModeSelectionInformation();
            this.modeSelectionInfo.Xmtr_SimpleFlowCalcMode = mode;

            List<FcwRequestMessage> requests = new List<FcwRequestMessage>();
            requests.Add(new SetModeSelectionInfoRequestMessage(this.modeSelectionInfo));

            this.Context.UiDataAccessProxyAgent.ProcessMessage(requests, responses =>
            {
                // Only the save's own reply counts as a successful save; an error reply or an
                // empty slot (the request failed in the DTM) reports an error.
                if (responses != null && responses.Count > 0 && responses[0] is SetModeSelectionInfoResponseMessage)
                {
                    this.OnSaveCompleted_Handler(new Result());
                }
                else
                {
                    // Both failure cases report the same fixed message.
                    this.OnSaveCompleted_Handler(new Result()
                    {
                        HasError = true,
                        Message = "Unexpected error.",
                    });
                }
            });
        }

        private void OnInitViewModelCompleted(List<FcwResponseMessage> responses)
        {
            // A null or empty reply list fails initialization in the else branch.
            if (responses != null && responses.Count > 0)
            {
                // Only the first reply is examined; a reply of another type, or one without
                // settings, fails the step.
                GetModeSelectionInfoResponseMessage response = responses.FirstOrDefault() as GetModeSelectionInfoResponseMessage;
                if (response == null || response.ModeSelectionInfo == null)
                {
                    this.OnInitializeCompleted_Handler(WizardResultCode.Failed);
                    return;
                }

                this.modeSelectionInfo = response.ModeSelectionInfo;

                // Only an exact match with Basic's number gives Basic; any other stored value,
                // including an unknown one, is shown as Auto.
                this.selectedMode = response.ModeSelectionInfo.Xmtr_SimpleFlowCalcMode == (int)FlowConfigModeType.Basic ?
                        FlowConfigModeType.Basic :
                        FlowConfigModeType.Auto;
                // SetMode also raises OnSequenceChanged, so listeners learn the loaded mode before
                // initialization reports Next.
                this.SetMode(this.selectedMode);

                this.OnInitializeCompleted_Handler(WizardResultCode.Next);
            }
            else
            {
                this.OnInitializeCompleted_Handler(WizardResultCode.Failed);
            }
        }

        /// <summary>
        /// Set/Clear Modes.
        /// </summary>
        /// <param name="modeType">Value of Modes.</param>
        public void SetMode(FlowConfigModeType modeType)
        {
            // Any value other than Auto is treated as Basic.
            if (modeType == FlowConfigModeType.Auto)
            {
                this.IsAutoMode = true;
                this.IsBasicMode = false;
            }
            else
            {
                this.IsBasicMode = true;
                this.IsAutoMode = false;
            }

            this.selectedMode = modeType;

            // The event is raised on every call, even when the mode has not changed; the null
            // check skips it when there are no subscribers.
            if (this.OnSequenceChanged != null)
            {
                this.OnSequenceChanged.Invoke(this, new SequenceChangedEventArgs(modeType));
            }
        }
    }
}
