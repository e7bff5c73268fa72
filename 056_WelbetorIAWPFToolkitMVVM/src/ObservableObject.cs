/*
 * Base class for change notification. RaisePropertyChanged raises PropertyChanged with the given
 * name and does nothing when no handler is attached.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Welbetor.IA.WPF.Toolkit.MVVM
{
    public class ObservableObject : INotifyPropertyChanged
    {
        //
        // 摘要:
        //     Occurs when a property value changes.
        public event PropertyChangedEventHandler PropertyChanged;

        public void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
