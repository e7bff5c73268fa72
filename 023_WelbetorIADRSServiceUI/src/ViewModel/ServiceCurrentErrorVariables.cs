/*
 * Builds a converted error-record string from two service parameters, or returns an empty string
 * when either one lacks a value.
 */
namespace Welbetor.IA.DRS.Service.UI.ViewModel
{
    public class ServiceCurrentErrorVariables
    {
        public ServiceParameterViewModel Error1 { get; set; }
        public ServiceParameterViewModel Error2 { get; set; }

        /// <summary>
        /// True only if the parameter, its ParameterValue and that object's Value are all non-null.
        /// </summary>
        private bool hasValidValue(ServiceParameterViewModel parameter)
        {
            return parameter != null && parameter.ParameterValue != null && parameter.ParameterValue.Value != null;
        }

        public virtual string GetOutput()
        {
            if (hasValidValue(Error1) && hasValidValue(Error2))
            {
                return ServiceParameterConverter.ConvertErrorRecord(Error1, Error2);
            }
            return string.Empty;
        }

    }
}
