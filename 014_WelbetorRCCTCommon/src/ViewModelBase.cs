/*
 * Base for view models that raise PropertyChanged with a caller-supplied property name.
 */
using System.ComponentModel;


namespace Welbetor.RCCT.Common
{
    public class ViewModelBase : INotifyPropertyChanged
    { 
        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string name)
        {
            // No subscribers means nothing is raised.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
