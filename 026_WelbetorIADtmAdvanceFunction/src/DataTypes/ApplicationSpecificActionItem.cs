using System;
using System.Runtime.Serialization;

namespace Welbetor.IA.Dtm.AdvanceFunction.DataTypes
{
	/// <summary>
	/// Represents an Application-Specific action that can be executed by the
	/// Client Depending on a certain state of the UserControl Action can be 
	/// Executed or not
	/// </summary>
	[DataContract]
	public class ApplicationSpecificActionItem
	{
		/// <summary>
		/// Unique Action Identifier used by Client to call Action in Method 
		/// InvokeCustomAction.
		/// </summary>
		[DataMember]
		private int actionID;

		/// <summary>
		/// A Description of the Action. Used for Tooltip in GUI for Client
		/// </summary>
		[DataMember]
		private string descriptor;

		/// <summary>
		/// Contains the information if the action is enabled or not
		/// </summary>
		[DataMember]
		private bool enabled;

		/// <summary>
		/// Identifies the name of the command that is shown to the user. It allows to display the command in a proper language used by the GUI
		/// </summary>
		[DataMember]
		private string label;

		/// <summary>
		/// Contains the method which should be called from client
		/// </summary>
		[DataMember]
		private Action action;

		/// <summary>
		/// Gets the action id.
		/// </summary>
		public int ActionId
		{
			get
			{
				return this.actionID;
			}
		}

		/// <summary>
		/// Gets the descriptor.
		/// </summary>
		public string Descriptor
		{
			get
			{
				return this.descriptor;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this <see cref="ApplicationSpecificActionItem"/> is enabled.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if enabled; otherwise, <c>false</c>.
		/// </value>
		public bool Enabled
		{
			get
			{
				return this.enabled;
			}
		}

		/// <summary>
		/// Gets the label.
		/// </summary>
		public string Label
		{
			get
			{
				return this.label;
			}
		}

		/// <summary>
		/// Gets the action to be invoked.
		/// </summary>
		[DataMember]
		public Action Action
		{
			get
			{
				return this.action;
			}

			private set
			{
				this.action = value;
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ApplicationSpecificActionItem"/> class.
		/// </summary>
		/// <param name="id">The id.</param>
		/// <param name="label">The label.</param>
		/// <param name="description">The description.</param>
		/// <param name="customAction">The custom action.</param>
		/// <param name="isEnabled">if set to <c>true</c> [is enabled].</param>
		public ApplicationSpecificActionItem(int id, string label, string description, Action customAction, bool isEnabled = true)
		{
			// None of the arguments is checked, so label, description and customAction may each be
			// null.
			this.actionID = id;
			this.label = label;
			this.descriptor = description;
			// The delegate is stored as a data member, but a delegate only has meaning inside the
			// process that created it, so a serialized copy cannot be invoked on the other side.
			this.action = customAction;
			// Enabled defaults to true and has no setter, so changing it means building a new
			// item.
			this.enabled = isEnabled;
		}
	}
}
