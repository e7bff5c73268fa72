namespace Welbetor.IA.ExpandFcw.UI.ApplyFlowConfiguration
{
    using System.Collections.Generic;
    using Welbetor.IA.Fcw.Datatypes.Actions;
    using Welbetor.IA.Fcw.Datatypes.Messages;
    using Welbetor.IA.Fcw.Interfaces;

    /// <summary>
    /// Apply Flow Configuration view model
    /// </summary>
    public class ApplyFlowConfigurationViewModel : FcwWizardContext
    {
        /// <summary>
        /// The custom actions
        /// </summary>
        private List<FcwApplicationSpecificActionItem> customActions;

        /// <summary>
        /// The stardard action
        /// </summary>
        private List<FcwStandardActionItem> standardActions;

        #region Methods

        /// <summary>
        /// Get Available Custom Actions for wizard.
        /// Override method will be called by LoadData function
        /// </summary>
        /// <returns>List of Custom actions available for the wizard</returns>
        protected override IEnumerable<FcwApplicationSpecificActionItem> GetCustomActions()
        {
            if (this.customActions == null)
            {
                this.customActions = new List<FcwApplicationSpecificActionItem>();
            }

            return this.customActions;
        }

        /// <summary>
        /// Get Available Standard Actions for wizard.
        /// Override method will be called by LoadData function
        /// </summary>
        /// <returns>List of Standard actions available for the wizard</returns>
        protected override IEnumerable<FcwStandardActionItem> GetStandardActions()
        {
            if (this.standardActions == null)
            {
                this.standardActions = new List<FcwStandardActionItem>();
            }

            return this.standardActions;
        }

        /// <summary>
        /// Processes the save data.
        /// </summary>
        protected override void ProcessData()
        {
            // This step has nothing to write; it always reports a successful save so the wizard
            // can proceed.
            this.OnSaveCompleted_Handler(new Result());
        }

        /// <summary>
        /// Initializes the ViewModel.
        /// </summary>
        protected override void InitViewModel()
        {
            // No device data is needed, so initialization completes at once with success.
            this.OnInitializeCompleted_Handler(WizardResultCode.Next);
        }

        /// <summary>
        /// Get Image Source of wizard step properties window
        /// Override method will be called by LoadData function
        /// </summary>
        /// <returns>Source URL for image to display on Dialog</returns>
        protected override string GetImageSource()
        {
            return string.Empty;
        }
        #endregion
    }
}
