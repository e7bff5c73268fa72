/*
 * Base page for connection steps that sets up a fixed list of five action buttons and lets
 * subclasses toggle them by ID. Next and Abort start with both flags true, while Back, Skip and
 * Done start with both false. EnableDisableButton changes one entry and then raises the
 * function-changed notification so the buttons can be refreshed.
 */
using System.Collections.Generic;
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.SELVATRA.Verification.Resources;


namespace Welbetor.IA.SELVATRA.Verification.UI.ViewModel
{
    public class BaseConnectionViewModel : WizardPageBase
    {
        public BaseConnectionViewModel(Wizard wizard, int id)
            : base(wizard, id)
        {
            specificActions = new List<YApplicationSpecificActionItemCustom>()
            {
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Back, Resources.Resources.Label_Back, Resources.Resources.Label_Back, false, false),
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Next, Resources.Resources.Label_Next, Resources.Resources.Label_Next, true, true),
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Skip, Resources.Resources.Label_Skip, Resources.Resources.Label_Skip, false, false),
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Done, Resources.Resources.Label_Done, Resources.Resources.Label_Done, false, false),
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Abort, Resources.Resources.Label_Abort, Resources.Resources.Label_Abort, true, true),
            };
        }

        /// <summary>
        /// The values 1 to 5 of these members are the IDs stored in the action list and looked up
        /// by EnableDisableButton, so reordering the members changes which button gets matched.
        /// </summary>
        [System.Flags]
        public enum CustomActionIds
        {
            None,
            Back,
            Next,
            Skip,
            Done,
            Abort
        }

        public override string Name
        {
            get { return string.Empty; }
        }

        public override string Header
        {
            get { return string.Empty; }
        }

        public void EnableDisableButton(CustomActionIds actionId, bool enabled)
        {
            // An ID that is not in the list is ignored, but the change notification below is still
            // raised.
            var action = specificActions.Find(item => item.ID == (int)actionId);

            if (action != null)
            {
                action.Enabled = enabled;
            }

            RaiseFunctionChanged();
        }

        /// <summary>
        /// Localized connecting label, exposed for binding.
        /// </summary>
        public string Connecting { get { return Resources.Resources.Label_Connecting; } }

    }
}
