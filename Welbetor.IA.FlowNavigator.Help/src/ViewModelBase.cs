using System.ComponentModel;

namespace Welbetor.IA.FlowNavigator.Help
{
    /// <summary>
    /// Base for bindable objects of the flow navigator help and license window and of the wizard
    /// pages that bind to it. OnPropertyChanged must be called with the exact property name.
    /// </summary>
    public class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
