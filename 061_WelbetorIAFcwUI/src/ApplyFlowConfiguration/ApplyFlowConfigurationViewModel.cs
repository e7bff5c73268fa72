using System.Collections.Generic;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.UI.Common;
using Welbetor.IA.Fcw.Datatypes.Actions;

namespace Welbetor.IA.Fcw.UI.ApplyFlowConfiguration
{
    /// <summary>
    /// The ViewModel of ApplyFlowConfiguration
    /// </summary>
    public class ApplyFlowConfigurationViewModel : FcwWizardContext
    {
        /// <summary>
        /// A list of custom action items
        /// </summary>
        List<FcwApplicationSpecificActionItem> customActions;

        /// <summary>
        /// A list of standard action items
        /// </summary>
        List<FcwStandardActionItem> standardActions;

        /// <summary>
        /// Return all custom actions
        /// </summary>
        /// <returns>a list of custom actions</returns>
        protected override System.Collections.Generic.IEnumerable<Datatypes.Actions.FcwApplicationSpecificActionItem> GetCustomActions()
        {
            // The list is created on first request and the same instance is returned afterwards;
            // it stays empty because nothing in this class adds to it.
            if (this.customActions == null)
            {
                this.customActions = new List<FcwApplicationSpecificActionItem>();
            }

            return this.customActions;
        }

        /// <summary>
        /// Return standard actions
        /// </summary>
        /// <returns>a list of standard actions</returns>
        protected override System.Collections.Generic.IEnumerable<Datatypes.Actions.FcwStandardActionItem> GetStandardActions()
        {
            // Created lazily like the custom actions, so the base wizard always gets a non-null,
            // empty sequence.
            if (this.standardActions == null)
            {
                this.standardActions = new List<FcwStandardActionItem>();
            }

            return this.standardActions;
        }

        /// <summary>
        /// Reads data from UI model and send to UIDataAccess process
        /// </summary>
        protected override void ProcessData()
        {
            // This step saves nothing: it reports a successful save with a default result straight
            // away, so the wizard can move on.
            this.OnSaveCompleted_Handler(new Result());
        }

        /// <summary>
        /// Performs initialize view model
        /// </summary>
        protected override void InitViewModel()
        {
            // No data is loaded for this page, so initialization is reported as successful at
            // once.
            this.OnInitializeCompleted_Handler(WizardResultCode.Next);
        }

        /// <summary>
        /// Gets the image source of the wizard
        /// </summary>
        /// <returns>Image source string</returns>
        protected override string GetImageSource()
        {
            // This page shows no image.
            return string.Empty;
        }
    }
}
