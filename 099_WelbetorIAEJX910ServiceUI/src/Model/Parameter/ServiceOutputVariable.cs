/*
 * Turns one service parameter into output text, formatted by the converter using the parameter's
 * own Format, or "----" when no raw value is present.
 */
using System;
using System.Text;
using Welbetor.IA.EJX910.Service.Datatypes.Parameter;
using Welbetor.IA.EJX910.Service.Datatypes.Parameter.DataAccess;

namespace Welbetor.IA.EJX910.Service.UI.Model.Parameter
{
    public class ServiceOutputVariable
    {
        public ServiceParameter Parameter { get; set; }

        public virtual string GetOutput()
        {
            // A null parameter, value holder or raw value all fall through to the placeholder.
            if (Parameter != null && Parameter.ParameterValue != null && Parameter.ParameterValue.Value != null)
            {
                return ServiceParameterConverter.Convert(Parameter.Format, Parameter);
            }
            else
            {
                return "----";
            }
        }
    }
}
