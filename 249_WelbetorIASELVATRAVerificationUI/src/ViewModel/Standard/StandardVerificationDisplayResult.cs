using System;
using System.ComponentModel;
using Welbetor.IA.SELVATRA.Verification.Datatypes;

namespace Welbetor.IA.SELVATRA.Verification.UI.ViewModel.Standard
{
    /// <summary>
    /// The VerificationResults will be used to display.
    /// </summary>
    public class StandardVerificationDisplayResult : INotifyPropertyChanged
    {
        private bool isSelected;

        /// <summary>
        /// Selecte or not.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return this.isSelected;
            }
            set
            {
                // The event is raised on every assignment, even when the value is unchanged.
                this.isSelected = value;
                this.RaisePropertyChangedEvent("IsSelected");
            }
        }

        /// <summary>
        /// Standard verification name.
        /// </summary>
        public string Name
        {
            // Name, Result and LastTime raise no change notification, so a bound view keeps
            // showing old values if they are set after binding.
            get;
            set;
        }

        /// <summary>
        /// Result.
        /// </summary>
        public VerificationResults Result
        {
            get;
            set;
        }

        /// <summary>
        /// Verification last time.
        /// </summary>
        public DateTime LastTime
        {
            get;
            set;
        }

        /// <summary>
        /// Events of property change.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raise change event when changing.
        /// </summary>
        /// <param name="name">Name of property.</param>
        private void RaisePropertyChangedEvent(string name)
        {
            // The handler is checked for null because invoking an event with no subscribers would
            // throw.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(name));
            }
        }
    }
}
