/*
 * A wizard step with nothing to load, process or show. Its two action lists start empty, and it
 * reports initialization complete with Next as soon as it is initialized.
 */
using System.Collections.Generic;
using Welbetor.IA.Dyf.Fcw.Datatypes.Actions;
using Welbetor.IA.Dyf.Fcw.Interfaces;
using Welbetor.IA.Dyf.Fcw.UI.Common.Utility;

namespace Welbetor.IA.Dyf.Fcw.UI.ApplyFlowConfiguration
{
    public class ApplyFlowConfigurationViewModel : FcwWizardContext
    {
        // Define custom action list
        private List<FcwApplicationSpecificActionItem> customActions;

        // Define standard action list
        private List<FcwStandardActionItem> standardActions;

		#region Base calss override methods

        /// <summary>
        /// Creates the list on the first request and returns that same instance afterwards, so
        /// anything added to it persists between calls. GetStandardActions works the same way.
        /// </summary>
        protected override IEnumerable<FcwApplicationSpecificActionItem> GetCustomActions()
        {
            if (this.customActions == null)
            {
                this.customActions = new List<FcwApplicationSpecificActionItem>();
            }

            return this.customActions;
        }

        protected override IEnumerable<FcwStandardActionItem> GetStandardActions()
        {
            if (this.standardActions == null)
            {
                this.standardActions = new List<FcwStandardActionItem>();
            }

            return this.standardActions;
        }

        protected override void ProcessData()
        {
            // No process need
        }

        /// <summary>
        /// Completion is signalled synchronously inside InitViewModel because there is no data to
        /// fetch first.
        /// </summary>
        protected override void InitViewModel()
        {
            // No initialize need
            this.OnInitializeCompleted_Handler(WizardResultCode.Next);
        }

        protected override string GetImageSource()
        {
            return string.Empty;
        }

		#endregion Base calss override methods
    }
}
