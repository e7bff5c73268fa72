using Welbetor.IA.EJX910.Service.Datatypes.Parameter;
using Welbetor.IA.EJX910.Service.Datatypes.Parameter.DataAccess;

namespace Welbetor.IA.EJX910.Service.UI.Model.Parameter
{
    /// <summary>
    /// Current error Variable
    /// </summary>
    public class ServiceCurrentErrorVariable
    {
        /// <summary>
        /// Error parameter
        /// </summary>
        public ServiceParameter Error { get; set; }

        /// <summary>
        /// Determines whether [has valid value] [the specified parameter].
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns>
        ///   <c>true</c> if [has valid value] [the specified parameter]; otherwise, <c>false</c>.
        /// </returns>
        private bool hasValidValue(ServiceParameter parameter)
        {
            // A value counts as valid only when the parameter, its value holder and the raw value
            // are all present.
            return parameter != null &&
                   parameter.ParameterValue != null &&
                   parameter.ParameterValue.Value != null;
        }

        /// <summary>
        /// Gets the output.
        /// </summary>
        /// <returns></returns>
        public virtual string GetOutput()
        {
            // Unlike the other output variables, a missing error record yields an empty string
            // rather than dashes, so nothing is shown to the operator.
            if (hasValidValue(Error))
            {
                return ServiceParameterConverter.ConvertErrorRecord(Error);
            }
            return string.Empty;
        }
    }
}
