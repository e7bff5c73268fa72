using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel
{
    /// <summary>
    /// This page is the executing page for verification.
    /// </summary>
    public class BaseExecutingPage : WizardPageBase
    {
        /// <summary>
        /// Constructor of the class.
        /// </summary>
        /// <param name="wizard">The Wizard object.</param>
        /// <param name="id">Identifier.</param>
        public BaseExecutingPage(Wizard wizard, int id)
            : base(wizard, id)
        {
            // All five buttons start disabled and hidden; pages switch them on through
            // EnableDisableButton.
            wizardActions = new List<WizardActionItem>()
            {
                new WizardActionItem((int)WizardActionId.Back, Resources.Label_Back, Resources.Label_Back,false, false, ActionItemPostion.Left),
                new WizardActionItem((int)WizardActionId.Next, Resources.Label_Next, Resources.Label_Next, false, false, ActionItemPostion.Right),
                new WizardActionItem((int)WizardActionId.Skip, Resources.Label_Skip, Resources.Label_Skip, false, false, ActionItemPostion.Right),
                new WizardActionItem((int)WizardActionId.Done, Resources.Label_Done, Resources.Label_Done, false, false, ActionItemPostion.Right),
                new WizardActionItem((int)WizardActionId.Abort, Resources.Label_Abort, Resources.Label_Abort, false, false, ActionItemPostion.Right),
            };
        }

        /// <summary>
        /// Name of current page, which can be used as identifier.
        /// </summary>
        public override string Name
        {
            get
            {
                // An empty name means this base page cannot be told apart from others by name.
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the Header of the Page.
        /// </summary>
        public override string Header
        {
            get
            {
                return string.Empty;
            }
        }
        /// <summary>
        /// Enable or disable button by button type.
        /// </summary>
        /// <param name="actionId">The specified <see cref="WizardActionId"/>.</param>
        /// <param name="enabled"><c>True</c> to enable the button, otherwise <c>False</c>.</param>
        public void EnableDisableButton(WizardActionId actionId, bool enabled)
        {
            // The search matches by numeric ID, so it relies on IDs being unique in the list; only
            // the first match changes.
            WizardActionItem item = wizardActions.Find(item1 => item1.ID == (int)actionId);

            if (item != null)
            {
                item.Enabled = enabled;
            }
            // Raised even when no button matches, so listeners always refresh.
            this.RaiseFunctionChanged();
        }
    }
}
