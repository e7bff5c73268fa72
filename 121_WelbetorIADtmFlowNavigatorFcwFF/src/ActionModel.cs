namespace Welbetor.IA.Dtm.FlowNavigator.Fcw.FF
{
    using System;
    using System.Windows.Input;
    using Welbetor.IA.Fcw.Datatypes;

    /// <summary>
    /// Action models
    /// </summary>
    public class ActionModel : ViewModelBase
    {
        /// <summary>
        /// The button name or text.
        /// </summary>
        private string label;

        /// <summary>
        /// Indicates button enabled state.
        /// </summary>
        private bool isEnabled;

        /// <summary>
        /// The command object that invoked when executing.
        /// </summary>
        private ICommand command;

        /// <summary>
        /// The action ID.
        /// </summary>
        private int actionId;

        /// <summary>
        /// Initializes a new instance of the <see cref="ActionModel" /> class.
        /// </summary>
        /// <param name="label">The button display.</param>
        /// <param name="isEnable">If set to <c>true</c> [is enable].</param>
        /// <param name="actionId">The action ID.</param>
        /// <param name="command">The command use when click.</param>
        public ActionModel(string label, bool isEnable, int actionId, ICommand command)
        {
            // Label, id and command are fixed for the model's lifetime. Only IsEnabled can change
            // later, and it raises a change notice so bound buttons refresh.
            this.label = label;
            this.isEnabled = isEnable;
            this.actionId = actionId;
            this.command = command;
        }

        /// <summary>
        /// Gets the action ID.
        /// </summary>
        /// <value>The action ID.</value>
        public int ActionId
        {
            // Standard actions store the numeric value of their FcwStandardActionId, and the close
            // action uses 999. Lookups by id rely on these never colliding.
            get { return this.actionId; }
        }

        /// <summary>
        /// Gets the command.
        /// </summary>
        /// <value>The command.</value>
        public ICommand Command
        {
            get { return this.command; }
        }

        /// <summary>
        /// Gets or sets  value whether is button is enabled state.
        /// </summary>
        /// <value>The enabled state.</value>
        public bool IsEnabled
        {
            get
            {
                return this.isEnabled;
            }

            set
            {
                this.isEnabled = value;
                // The string must match the property name exactly, or WPF bindings will not see
                // the new enabled state.
                this.OnPropertyChanged("IsEnabled");
            }
        }

        /// <summary>
        /// Gets the button label.
        /// </summary>
        /// <value>The button label.</value>
        public string Label
        {
            get
            {
                return this.label;
            }
        }
    }
}
