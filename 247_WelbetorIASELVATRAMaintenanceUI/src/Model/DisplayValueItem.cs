/*
 * Holds a typed value together with a label, a unit and a format string for binding, and keeps a
 * formatted text copy of the value. Setting Value raises change notification for Value and then
 * rebuilds that text with the current Format, so the text follows every value change.
 */
using Welbetor.IA.WPF.Toolkit.MVVM;

namespace Welbetor.IA.SELVATRA.Maintenance.UI.Model {
    public class DisplayValueItem<T> : ObservableObject, IDisplayValueItem {
        private string label = string.Empty;
        public string Label {
            get {
                return this.label;
            }
            set {
                this.label = value;
                RaisePropertyChanged("Label");
            }
        }

        private string dislpayValue = string.Empty;
        private T value;
        public T Value { 
            get {
                return (T)this.value;
            }
            set {
                this.value = value;
                RaisePropertyChanged("Value");
                CovertToDisplayValue();
            }
        }

        private string format;
        public string Format {
            get{
                return this.format;
            }
            set {
                this.format = value;
                RaisePropertyChanged("Format");
            }
        }

        private void CovertToDisplayValue()
        {
            // A null Format gives plain "{0}", and "F2" gives "{0:F2}", so 3.14159 becomes "3.14"
            // under the current thread's culture. Changing Format alone does not rebuild the text;
            // the new format applies at the next Value set.
            string formatString = null == this.Format ? "{0}": "{0:" + this.Format + "}";
            
            this.dislpayValue = string.Format(formatString, this.Value);

            RaisePropertyChanged("DislpayValue");
        }

        public string DislpayValue
        {
            get
            {
                return this.dislpayValue;
            }
            set
            {
                // Writing the text directly bypasses formatting, and the next Value set overwrites
                // it.
                this.dislpayValue = value;
                RaisePropertyChanged("DislpayValue");
            }
        }

        private string unit = string.Empty;
        public string Unit
        {
            get
            {
                return this.unit;
            }
            set
            {
                this.unit = value;
                RaisePropertyChanged("Unit");
            }
        }
    }
}
