using System.ComponentModel;

namespace Welbetor.Dtm.EddlViewControl.Common
{
    /// <summary>
    /// Common Observable Object. this class implement the Interface INotifyPropertyChanged.
    /// </summary>
    public class ObservableObject : INotifyPropertyChanged
    {
        #region INotifyPropertyChanged Members

        /// <summary>
        /// PropertyChanged event
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Function for raise property changed.
        /// </summary>
        /// <param name="propertyName"></param>
        public void RaisePropertyChanged(string propertyName)
        {
            // Nothing is raised without subscribers. The name is passed as given, and WPF treats a
            // null or empty name as all properties changed.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
