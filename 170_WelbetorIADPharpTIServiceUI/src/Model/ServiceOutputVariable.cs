/*
 * Wraps one ServiceParameter and renders its value as text through
 * ServiceParameterConverter.Convert. When the parameter, its data or the data's value is missing,
 * it returns "----" instead.
 */
using System;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.DPharpTI.Service.UI.Model
{
    /// <summary>
    /// output variable that store the value of parameters
    /// </summary>
    public class ServiceOutputVariable
    {
        public ServiceParameter Parameter { get; set; }

        public virtual string GetOutput()
        {
            if (Parameter != null && Parameter.ParameterValue != null && Parameter.ParameterValue.Value != null)
            {
                return ServiceParameterConverter.Convert(Parameter);
            }

            return "----";
        }
    }
}
