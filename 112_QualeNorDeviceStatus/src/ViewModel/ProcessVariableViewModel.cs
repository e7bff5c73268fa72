/*
 * Wraps a ProcessVariable for binding by copying its label, display value and unit into properties
 * that raise change notifications; Refresh recopies the parts that change.
 */
using QualeNor.DeviceStatus.Model;
using WPF.MVVM.Componets;
namespace QualeNor.DeviceStatus.ViewModel
{
    public class ProcessVariableViewModel : ObservableObject
    {
        private ProcessVariable variable = null;
        public ProcessVariable Variable
        {
            get { return variable; }
            set
            {
                // Assigning null keeps the previously copied texts, and no change is raised for
                // Variable itself.
                variable = value;
                if (variable != null)
                {
                    Label = variable.Label;
                    DisplayValue = variable.DisplayValue;
                    Unit = variable.Unit;
                }
            }
        }
        /// <summary>
        /// The bound texts change only when this runs or Variable is set; Label is not recopied,
        /// and each setter raises PropertyChanged even when the text is the same.
        /// </summary>
        public void Refresh()
        {
            if (variable != null)
            {
                DisplayValue = variable.DisplayValue;
                Unit = variable.Unit;
            }

        }


        private string label;

        public virtual string Label
        {
            get { return label; }
            set { label = value; RaisePropertyChanged("Label"); }
        }

        private string displayValue;
        public virtual string DisplayValue
        {
            get { return displayValue; }
            set { displayValue = value; RaisePropertyChanged("DisplayValue"); }
        }
        private string unit;
        public virtual string Unit
        {
            get { return unit; }
            set
            {
                unit = value; RaisePropertyChanged("Unit");
            }
        }
    }
}
