using System;

namespace Welbetor.IA.Ofc.Datatypes.Actions
{
    /// <summary>
    /// Plain holder for a vendor-specific menu or toolbar entry; nothing here checks that ActionId
    /// is unique or that Action is non-null, so callers must guard the invoke.
    /// </summary>
    public class OfcApplicationSpecificActionItem
    {
        public int ActionId { get; set; }

        public string Descriptor { get; set; }

        public bool Enabled { get; set; }

        public string Label { get; set; }

        /// <summary>
        /// The custom action to execute when the action is invoked.
        /// </summary>
        public Action Action { get; set; }


        /// <summary>
        /// Constructor for application specifc action items.
        /// </summary>
        /// <param name="enabled">To enable the menu item or not.</param>
        /// <param name="actionId">The unique id of this action for dect.</param>
        /// <param name="label">The command's label to display in the button or menu.</param>
        /// <param name="descriptor">The command's descriptor. This is vender specific.</param>
        /// <param name="action">The action to perform when invoked.</param>
        public OfcApplicationSpecificActionItem(bool enabled,
                                                int actionId,
                                                string label,
                                                string descriptor,
                                                Action action)
        {
            this.Enabled = enabled;
            this.ActionId = actionId;
            this.Label = label;
            this.Descriptor = descriptor;
            // Action is stored as given; a null delegate is accepted here and only fails when
            // something invokes it.
            this.Action = action;
        }

        /// <summary>
        /// Constructor in the OFC UI's terms: an action that supports being active is enabled, the
        /// tool tip is the descriptor and onInvoke the action.
        /// </summary>
        public OfcApplicationSpecificActionItem(int actionId, bool isActiveSupported, string buttonLabel, string toolTip, Action onInvoke)
            : this(isActiveSupported, actionId, buttonLabel, toolTip, onInvoke)
        {
        }
    }
}
