/*
 * Base for bindable classes: OnPropertyChanged raises PropertyChanged with the given name and does
 * nothing when no handler is attached.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.Datatypes
{
    [System.Serializable]
    [DataContract]
    public class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// A null or empty name tells WPF bindings that every property of the object changed.
        /// </summary>
        public void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
