namespace Welbetor.IA.Dtm.Dyf.FlowNavigator.Fcw.FF
{
    using System.Windows.Input;
    using Welbetor.IA.Dyf.Fcw.Datatypes;

    /// <summary>
    /// The Action Model provides the abstraction from different vendor control mechanisms. 
    /// </summary>
    public class ActionModel : ViewModelBase
    {
        /// <summary>
        /// The label
        /// </summary>
        private string label;

        /// <summary>
        /// The is enabled
        /// </summary>
        private bool isEnabled;

        /// <summary>
        /// The command
        /// </summary>
        private ICommand command;

        /// <summary>
        /// The action id
        /// </summary>
        private int actionId;

        /// <summary>
        /// Gets the action identifier.
        /// </summary>
        public int ActionId
        {
            get { return this.actionId; }
        }

        /// <summary>
        /// Gets the command.
        /// </summary>
        public ICommand Command
        {
            get { return this.command; }
        }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is enabled.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is enabled; otherwise, <c>false</c>.
        /// </value>
        public bool IsEnabled
        {
            get
            {
                return this.isEnabled;
            }

            set
            {
                this.isEnabled = value;
                // Only IsEnabled raises change notification. Label, ActionId and Command are fixed
                // at construction, so bindings to them never update. The event fires even when the
                // value is unchanged.
                this.OnPropertyChanged("IsEnabled");
            }
        }

        /// <summary>
        /// Gets the label.
        /// </summary>
        public string Label
        {
            get { return this.label; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ActionModel" /> class.
        /// </summary>
        /// <param name="label">The label.</param>
        /// <param name="isEnable">if set to <c>true</c> [is enable].</param>
        /// <param name="actionId">The action identifier.</param>
        /// <param name="command">The command.</param>
        public ActionModel(string label, bool isEnable, int actionId, ICommand command)
        {
            // Fields are assigned directly, so no PropertyChanged is raised during construction.
            this.label = label;
            this.isEnabled = isEnable;
            this.actionId = actionId;
            this.command = command;
        }
    }
}
