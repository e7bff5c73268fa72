using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Welbetor.IA.AdvanceFunction.UI.DataTypes
{
    /// <summary>
    /// Event arguments for the FunctionChanged event.
    /// </summary>
    [DataContractAttribute]
    public class FunctionChangedEventArgs : System.EventArgs
    {
        /// <summary>
        /// Private fields carry the contract, so the getter-only properties still round-trip;
        /// renaming a field changes the serialized member name.
        /// </summary>
        [DataMember]
        private IEnumerable<YStandardActionItem> standardActionItems;
        /// <summary>
        /// The field name customActions, not the property name, is the serialized member name, so
        /// both sides must agree on it.
        /// </summary>
        [DataMember]
        private IEnumerable<YApplicationSpecificActionItem> customActions;

        /// <summary>
        /// Gets the list of standard functionality to display on the UI
        /// </summary>
        public IEnumerable<YStandardActionItem> YStandardActionItems
        {
            get { return standardActionItems; }
        }

        /// <summary>
        /// Gets the list of application specific functionality to display on the UI.
        /// </summary>
        public IEnumerable<YApplicationSpecificActionItem> YApplicationSpecificActionItems
        {
            get { return customActions; }
        }

        /// <summary>
        /// Constructor for the FunctionChangedEventArgs
        /// </summary>
        /// <param name="yStandardActionItems">The list of standard functionality to be displayed on the UI.</param>
        /// <param name="yApplicationSpecificActionItems">The list of application specific functionality to be displayed on the UI.</param>
        public FunctionChangedEventArgs(IEnumerable<YStandardActionItem> yStandardActionItems, IEnumerable<YApplicationSpecificActionItem> yApplicationSpecificActionItems)
        {
            // The sequences are stored as given, not copied; null is accepted and both properties
            // then return null.
            this.standardActionItems = yStandardActionItems;
            this.customActions = yApplicationSpecificActionItems;
        }
    }
}
