/*
 * Base for observable objects. RaisePropertyChanged raises PropertyChanged with the given name and
 * does nothing when no handler is attached.
 */
using System.ComponentModel;

namespace WPF.MVVM.Componets
{
    /// <summary>
    /// Class ObservableObject
    /// </summary>
    public class ObservableObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void RaisePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
