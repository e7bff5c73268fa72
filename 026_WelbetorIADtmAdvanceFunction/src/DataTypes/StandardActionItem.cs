using System;
using System.Runtime.Serialization;

namespace Welbetor.IA.Dtm.AdvanceFunction.DataTypes
{
	/// <summary>
	/// Describes a Standard Function Action which is normally executable in a
	/// DTM Function Dialog (Generic Function GUI)
	/// </summary>
	[DataContract]
	public class StandardActionItem
	{
		/// <summary>
		/// contains the standard action. Allowed:
		/// Apply,Help or Close
		/// </summary>
		[DataMember]
		private StandardActionId actionID;

		/// <summary>
		/// contains the state true if the action is enabled false if not
		/// </summary>
		[DataMember]
		private bool enabled;

		/// <summary>
		/// Nname of the action that is shown to the user. It allows to display the action in a proper language used by the GUI
		/// Example: Close Action is called Exit
		/// </summary>
		[DataMember]
		private string label;

		#region Public properties

        /// <summary>
        /// Contains the standard action. Allowed: Apply,Help or Close
        /// </summary>
        public StandardActionId ActionID
		{
            get { return this.actionID; }
		}

		/// <summary>
		/// Contains the state, true if the action is enabled false if not.
		/// </summary>
		public bool Enabled
		{
			get { return this.enabled; }
		}

		/// <summary>
		/// Nname of the action that is shown to the user. 
		/// </summary>
		public string Label
		{
			get { return this.label; }
		}

		#endregion
		#region Public constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="StandardActionItem"/> class.
		/// </summary>
		/// <param name="actionId">The action id.</param>
		/// <param name="label">The label.</param>
		/// <param name="isEnabled">if set to <c>true</c> [is enabled].</param>
		public StandardActionItem(StandardActionId actionId, string label, bool isEnabled = true)
		{
			// Every field is fixed once here; a state change means a new item, which a provider
			// reports through OnFunctionActionsChanged.
			this.enabled = isEnabled;
			this.actionID = actionId;
			// The label is display text only; callers pick the action by actionId, never by label.
			this.label = label;
		}

		#endregion //Public constructors
	}
}
