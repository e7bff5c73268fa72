namespace Welbetor.IA.Ofc.Datatypes.Actions
{
    /// <summary>
    /// Entry for one of the fixed OfcStandardActionId commands; unlike the application-specific
    /// item it carries no delegate, so the handler is chosen by ActionId.
    /// </summary>
    public class OfcStandardActionItem
    {
        public OfcStandardActionId ActionId { get; set; }

        public bool Enabled { get; set; }

        public string Label { get; set; }

        /// <summary>
        /// Constructor for standard action items.
        /// </summary>
        /// <param name="enabled">To enable the button or menu item or not.</param>
        /// <param name="actionId">The unique id of this action for dect.</param>
        /// <param name="label">The command's label to display in the button or menu.</param>
        public OfcStandardActionItem(bool enabled,
                                     OfcStandardActionId actionId,
                                     string label = "")
        {
            this.Enabled = enabled;
            this.ActionId = actionId;
            // Label defaults to an empty string rather than null when the caller omits it.
            this.Label = label;
        }

        /// <summary>
        /// Constructor in the OFC UI's terms: an action that supports being active is enabled,
        /// and the button label is the label.
        /// </summary>
        public OfcStandardActionItem(OfcStandardActionId actionId, bool isActiveSupported, string buttonLabel)
            : this(isActiveSupported, actionId, buttonLabel)
        {
        }
    }
}
