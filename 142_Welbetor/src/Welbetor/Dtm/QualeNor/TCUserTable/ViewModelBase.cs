using System.ComponentModel;

namespace Welbetor.Dtm.QualeNor.TCUserTable
{
    /// <summary>
    /// Base of the TC user table view models; setters call OnPropertyChanged so WPF bindings
    /// refresh.
    /// </summary>
    public class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The name must match the property exactly; nothing is raised without a subscriber.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
