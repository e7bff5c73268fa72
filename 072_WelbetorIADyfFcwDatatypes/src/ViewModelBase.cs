using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Welbetor.IA.Dyf.Fcw.Datatypes
{
    [DataContract]
    [Serializable]
    public class ViewModelBase : INotifyPropertyChanged
    {
        #region INotifyPropertyChanged Members
        /// <summary>
        /// The occured event when the property is changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region Method
        /// <summary>
        /// Call the event of PropertyChanged.
        /// </summary>
        /// <param name="name">Call the  name of the property.</param>
        public void OnPropertyChanged(String name)
        {
            // PropertyChanged is null when nothing has subscribed.
            if (PropertyChanged != null)
            {
                // The name should match the property name exactly, or bindings will not refresh.
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
        #endregion
    }
}
