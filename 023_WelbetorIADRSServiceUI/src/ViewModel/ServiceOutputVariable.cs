/*
 * Formats a service parameter's value as display text, or returns a placeholder.
 */
using System;
using System.Text;

namespace Welbetor.IA.DRS.Service.UI.ViewModel
{
	public class ServiceOutputVariable
    {
        public ServiceParameterViewModel Parameter { get; set; }

        public virtual string GetOutput()
        {
            // A null anywhere from Parameter down to its value's Value gives "----" instead of
            // formatting.
            if (Parameter != null && Parameter.ParameterValue != null && Parameter.ParameterValue.Value != null)
            {
                return ServiceParameterConverter.Convert(Parameter.Format, Parameter);
            }
            return "----";
        }
    }
}
