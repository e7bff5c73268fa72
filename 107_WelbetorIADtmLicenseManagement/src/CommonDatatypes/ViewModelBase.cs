/*
 * Base class that gives view models change notification; setters in subclasses call
 * OnPropertyChanged so bound WPF views refresh.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Welbetor.IA.Dtm.LicenseManagement.CommonDatatypes
{
    [Serializable]
    [DataContract]
    public class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string name)
        {
            // Nothing is raised when no handler is subscribed.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
