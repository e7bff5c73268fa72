using System.Runtime.Serialization;

namespace Welbetor.IA.AdvanceFunction.UI.DataTypes
{
    /// <summary>
    /// This describes the application specific functionality that is available to the UI.
    /// </summary>
    [DataContract]
    public class YApplicationSpecificActionItem
    {
        /// <summary>
        /// Fields are serialized directly because the properties have no setters;
        /// DataContractSerializer skips the constructor on deserialization, so isEnabled's default
        /// does not apply there.
        /// </summary>
        [DataMember]
        private int id;

        [DataMember]
        private string label;

        [DataMember]
        private string descriptor;

        /// <summary>
        /// Identifies the method that this client will Invoke on the function provider
        /// </summary>
        public int ID
        {
            // This is the value a client passes back to IFunctionProvider.InvokeCustomAction, so
            // it must stay stable across updates.
            get { return id; }
        }

        /// <summary>
        /// This must have a user readable value set for display purposes.
        /// </summary>
        public string Label
        {
            get { return this.label; }
        }

        /// <summary>
        /// This is what will be displayed within the Custom Functionality view.
        /// </summary>
        public string Descriptor
        {
            get { return this.descriptor; }
        }

        /// <summary>
        /// Indicates whether or not this action is enabled for execution.
        /// </summary>
        [DataMember]
        public bool Enabled { get; set; }

        /// <summary>
        /// Constructor for the YApplicationSpecificActionItem.
        /// </summary>
        /// <param name="actionID">Action Id</param>
        /// <param name="label">Label</param>
        /// <param name="descriptor">Descriptor</param>
        public YApplicationSpecificActionItem(int actionID, string label, string descriptor, bool isEnabled = true)
        {
            this.id = actionID;
            this.label = label;
            this.descriptor = descriptor;
            // Enabled is a settable data member, so a provider can toggle it later and raise
            // OnFunctionChanged without rebuilding the item.
            this.Enabled = isEnabled;
        }
    }
}
