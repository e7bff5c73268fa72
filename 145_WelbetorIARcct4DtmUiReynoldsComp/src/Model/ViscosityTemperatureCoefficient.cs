/*
 * Holds one labelled coefficient produced by the view model's Calculate and raises PropertyChanged
 * when the label or value changes, so bound views refresh.
 */
using System.ComponentModel;
using System;

namespace Welbetor.IA.Rcct4.Dtm.Ui.ReynoldsCompensation.Model
{
    public class ViscosityTemperatureCoefficient : INotifyPropertyChanged
    {
        private string label;
        public string Label
        {
            get
            {
                return label;
            }
            set
            {
                label = value;
                OnPropertyChanged("Label");
            }
        }

        /// <summary>
        /// Null until a calculation succeeds; the view model's Download stays unavailable while
        /// either coefficient is null.
        /// </summary>
        private float? _Value;
        public float? Value
        {
            get
            {
                return _Value;
            }
            set
            {
                _Value = value;
                OnPropertyChanged("Value");
            }
        }

        #region #INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(String propName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }
        #endregion
    }
}
