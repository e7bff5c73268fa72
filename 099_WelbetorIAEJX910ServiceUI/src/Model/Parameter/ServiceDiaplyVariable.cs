/*
 * Wraps a service parameter for display. DisplayValue starts as the placeholder "----".
 * ConvertToDisplayValue replaces it with the parameter's text, formatted using the parameter's own
 * Format, and ResetDisplayValue restores the placeholder. Each assignment raises a change
 * notification for bound views.
 */
using System;
using System.Text;
using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.EJX910.Service.Datatypes.Parameter;
using Welbetor.IA.EJX910.Service.Datatypes.Parameter.DataAccess;
using System.Windows.Controls;

namespace Welbetor.IA.EJX910.Service.UI.Model.Parameter
{
    public class ServiceDiaplyVariable : DataErrorInfoObject
    {
        public ServiceParameter Parameter { get; set; }

        private string displayValue = "----";
        public string DisplayValue
        {
            get { return displayValue; }
            set
            {
                displayValue = value;
                // The name passed must match the property name, or bindings to DisplayValue will
                // not refresh.
                RaisePropertyChanged("DisplayValue");
            }
        }

        public string Label
        {
            get { return this.Parameter.Label; }
        }

        public string Index
        {
            get { return this.Parameter.Index; }
        }

        public void ConvertToDisplayValue()
        {
            // A null parameter, value holder or raw value sets the placeholder instead of calling
            // the converter, so earlier formatted text is overwritten rather than kept.
            if (Parameter != null && Parameter.ParameterValue != null && Parameter.ParameterValue.Value != null)
            {
                DisplayValue = ServiceParameterConverter.Convert(Parameter.Format, Parameter);
            }
            else
            {
                DisplayValue = "----";
            }
        }

        public void ResetDisplayValue()
        {
            DisplayValue = "----";
        }
    }
}
