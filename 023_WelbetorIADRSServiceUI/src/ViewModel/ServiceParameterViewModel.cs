/*
 * Describes a service parameter for display (label, format, mask, variable name and current value)
 * and wraps it in a bindable display item. ServiceDiaplyVariable turns the parameter's value into
 * text through ServiceParameterConverter. It falls back to "----" whenever the parameter, its
 * value or the inner Value is missing, and ResetDisplayValue restores that placeholder.
 */
using WPF.MVVM.Componets;
using Welbetor.IA.DRS.Service.Datatypes.Parameter;

namespace Welbetor.IA.DRS.Service.UI.ViewModel
{
    public class ServiceParameterViewModel : ObservableObject
    {
        public ServiceParameterViewModel(string label, string name, DisplayFormats displayFormat, string displayFormatMask = "")
        {
            this.Label = label;
            this.Format = displayFormat;
            this.VariableName = name;
            this.StringFormat = displayFormatMask;
        }

        public string Label { get; set; }

        public DisplayFormats Format { get; set; }

        public string StringFormat { get; set; }

        public string VariableName { get; set; }

        /// <summary>
        /// The constructor leaves this null; it must be assigned before ConvertToDisplayValue shows
        /// anything but the placeholder.
        /// </summary>
        public ParameterDataValue ParameterValue { get; set; }
    }

    public class ServiceDiaplyVariable : DataErrorInfoObject
    {
        public ServiceParameterViewModel Parameter { get; set; }

        public string DisplayValue
        {
            get
            {
                return this.displayValue;
            }
            set
            {
                this.displayValue = value;
                this.RaisePropertyChanged("DisplayValue");
            }
        }

        public string Label
        {
            get
            {
                // Throws if Parameter is unassigned, unlike ConvertToDisplayValue, which checks
                // for null.
                return this.Parameter.Label;
            }
        }

        public void ConvertToDisplayValue()
        {
            if (this.Parameter != null && this.Parameter.ParameterValue != null && this.Parameter.ParameterValue.Value != null)
            {
                this.DisplayValue = ServiceParameterConverter.Convert(this.Parameter.Format, this.Parameter);
            }
            else
            {
                this.DisplayValue = "----";
            }
        }

        public void ResetDisplayValue()
        {
            this.DisplayValue = "----";
        }

        /// <summary>
        /// Starts as the placeholder, so a new item shows "----" before any conversion.
        /// </summary>
        private string displayValue = "----";
    }
}
