/*
 * Models one clickable action for a view: a label, an enabled flag, a numeric action id and the
 * command to run. Only Label can change after construction, and changing it raises a "Label"
 * property-changed notification. The id, flag and command keep the values the constructor gave
 * them.
 */
namespace Welbetor.IA.Dtm.FlowNavigator.Ofc.FF
{
    using System.Windows.Input;
    using Welbetor.IA.Ofc.Datatypes;

    public class ActionModel : ViewModelBase
    {
        string label;
        bool isEnabled;
        ICommand command;
        int actionId;

        public int ActionId
        {
            get { return this.actionId; }
        }

        public ICommand Command
        {
            get { return this.command; }
        }

        public bool IsEnabled
        {
            get { return this.isEnabled; }
        }

        public string Label
        {
            get
            {
                return this.label;
            }
            set
            {
                this.label = value;
                OnPropertyChanged("Label");
            }
        }

        public ActionModel(string label, bool isEnable, int actionId, ICommand command)
        {
            this.label = label;
            this.isEnabled = isEnable;
            this.actionId = actionId;
            this.command = command;
        }
    }
}
