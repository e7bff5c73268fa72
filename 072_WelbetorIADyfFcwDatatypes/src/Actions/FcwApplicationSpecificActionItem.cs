using System;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.Actions
{
    /// <summary>
    /// This class represents a single action item that contains its own
    /// action id, justification and the action delegate.
    /// </summary>
    public class FcwApplicationSpecificActionItem
    {
        /// <summary>
        /// Gets the action identifier.
        /// </summary>
        public int ActionId { get { return this.actionId; } }
        
        /// <summary>
        /// Gets the descriptor for the application specific action item.
        /// </summary>
        public string Descriptor { get { return this.descriptor; } }

        /// <summary>
        /// Gets or sets the value that determines if action is enabled.
        /// </summary>
        public bool Enabled { get { return this.enabled; } set { this.enabled = value; } }

        /// <summary>
        /// Gets the label for the application specific action item.
        /// </summary>
        public string Label { get { return this.label; } }

        /// <summary>
        /// Gets the delegate representing the application specific action.
        /// </summary>
        public Action Action { get { return this.action; } }

        /// <summary>
        /// Initializes a new instance of the <see cref="FcwApplicationSpecificActionItem"/> class
        /// using the specified id, label, descriptor, and action.
        /// </summary>
        /// <param name="actionId">The integer value containing the action item identifier.</param>
        /// <param name="label">The string containing the label for the action item.</param>
        /// <param name="descriptor">The string containing the descriptor for the action item.</param>
        /// <param name="action">The delegate representing the action associated with the action item.</param>
        public FcwApplicationSpecificActionItem(int actionId, string label, string descriptor, Action action) : this(true, actionId, label, descriptor, action)
        {            
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FcwApplicationSpecificActionItem"/> class
        /// using the specified enabled value, id, label, descriptor, and action.
        /// </summary>
        /// <param name="enabled">The value that indicates if item is enabled.</param>
        /// <param name="actionId">The integer value containing the action item identifier.</param>
        /// <param name="label">The string containing the label for the action item.</param>
        /// <param name="descriptor">The string containing the descriptor for the action item.</param>
        /// <param name="action">The delegate representing the action associated with the action item.</param>
        public FcwApplicationSpecificActionItem(bool enabled, int actionId, string label, string descriptor, Action action)
        {            
            // Every field is set here and nothing else in this class writes them afterwards except
            // Enabled, so id, label, descriptor and action stay fixed for the life of the item.
            // Null label, descriptor or action are stored as given without any check.
            this.enabled = enabled;
            // The id is stored unvalidated, so duplicates across items are not prevented here and
            // any uniqueness must be enforced by whoever builds the list.
            this.actionId = actionId;
            this.label = label;
            this.descriptor = descriptor;
            // The delegate is only stored, never invoked by this class, so a null action surfaces
            // only when a caller tries to run it.
            this.action = action;
        }

        /// <summary>
        /// Defines the value containing the action identifier.
        /// </summary>
        private int actionId;

        /// <summary>
        /// Defines the value containing the descriptor for the application specific action item.
        /// </summary>
        private string descriptor;

        /// <summary>
        /// Defines the value that determines if action is enabled.
        /// </summary>
        private bool enabled;

        /// <summary>
        /// Defines the value containing the label for the application specific action item.
        /// </summary>
        private string label;

        /// <summary>
        /// Defines the value representing the delegate representing the application specific action.
        /// </summary>
        private Action action;
    }
}
