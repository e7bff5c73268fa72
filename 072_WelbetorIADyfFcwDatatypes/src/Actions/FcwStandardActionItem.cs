using System;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.Actions
{
    /// <summary>
    /// The action item class that represents standard action that contains its
    /// own action id, justification and the action delegate.
    /// </summary>
    public class FcwStandardActionItem
    {
        /// <summary>
        /// Gets or sets the action identifier.
        /// </summary>
        public FcwStandardActionId ActionId { get; set; }

        /// <summary>
        /// Gets or sets the value that determines if action is enabled.
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// Gets or sets the delegate representing the action.
        /// </summary>
        private Action Action { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="FcwStandardActionItem"/> class
        /// using the specified enabled identifier and the action.
        /// </summary>
        /// <param name="enabled">The enabled boolean value that indicates if the action is enabled or not.</param>
        /// <param name="actionId">The standard action identifier.</param>
        /// <param name="action">The delegate representing the action associated with the actionId.</param>
        public FcwStandardActionItem(bool enabled, FcwStandardActionId actionId, Action action)
        {
            // Enabled and ActionId stay publicly settable after construction, but the delegate is
            // held in a private property with no public getter, so nothing outside this class can
            // read or invoke it.
            this.Enabled = enabled;
            this.ActionId = actionId;
            // A null action is accepted without a check.
            this.Action = action;
        }
    }
}
