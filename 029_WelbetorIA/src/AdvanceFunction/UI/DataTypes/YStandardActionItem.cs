using System.Runtime.Serialization;

namespace Welbetor.IA.AdvanceFunction.UI.DataTypes
{
    /// <summary>
    /// This defines the ID for known Welbetor standard action items.
    /// A Welbetor standard action will function exactly the same regardless of what application is running.
    /// </summary>
    [DataContractAttribute]
    public enum YStandardActionId
    {
        /// <summary>
        /// Indicates the Apply action
        /// </summary>
        [EnumMember]
        Apply,

        /// <summary>
        /// Indicates the Close action
        /// </summary>
        [EnumMember]
        Close,

        /// <summary>
        /// Indicates the Help action
        /// </summary>
        [EnumMember]
        Help,
    }

    /// <summary>
    /// Class to define Welbetor standard actions.
    /// </summary>
    [DataContract]
    public class YStandardActionItem
    {
        /// <summary>
        /// Enum values serialize by member name, so renaming an EnumMember in YStandardActionId
        /// breaks peers that still use the old name.
        /// </summary>
        [DataMember]
        private YStandardActionId actionID;

        [DataMember]
        private string descriptor;

        /// <summary>
        /// Indicates the <see cref="YStandardActionId">YStandardActionId</see> value for this <see cref="YStandardActionItem">YStandardActionItem</see> object.
        /// </summary>
        public YStandardActionId ActionId
        {
            // This is the value passed back to IFunctionProvider.InvokeStandardAction.
            get { return actionID; }
        }

        /// <summary>
        /// Indicates the string value for this <see cref="YStandardActionItem">YStandardActionItem</see> descriptor for display purposes.
        /// </summary>
        [DataMember]
        public string Descriptor
        {
            // A DataMember on a getter-only property needs a setter to serialize; the field above
            // already carries the value.
            get { return descriptor; }
            private set { descriptor = value; }
        }

        /// <summary>
        /// Indicates whether or not this action is enabled for execution.
        /// </summary>
        [DataMember]
        public bool Enabled { get; set; }

        /// <summary>
        /// The constructor for YStandardActionItem.
        /// </summary>
        /// <param name="actionId">The <see cref="YStandardActionId">YStandardActionId</see> value.</param>
        /// <param name="label">The label to use for this action.</param>
        /// <param name="enabled">The state of this action, enabled or disabled.</param>
        public YStandardActionItem(YStandardActionId actionId, string label, bool enabled = true)
        {
            actionID = actionId;
            // The label argument is stored as the descriptor; there is no separate Label member on
            // standard items.
            descriptor = label;
            this.Enabled = enabled;
        }
    }
}
