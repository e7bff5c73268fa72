using System.ComponentModel;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.Ofc.Datatypes
{
    /// <summary>
    /// View Model Base Class
    /// </summary>
    public class ViewModelBase : INotifyPropertyChanged
    {
        #region Properties

        /// <summary>
        /// Notification event that data has changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion Properties

        #region Methods

        /// <summary>
        /// Fires our event with information that a property has changed.
        /// </summary>
        /// <param name="name">The name of the property that has changed.</param>
        public void OnPropertyChanged(string name)
        {
            // Checked once, then raised; a handler removed on another thread between the two steps
            // can still cause a failure.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        #endregion Methods
    }
}
