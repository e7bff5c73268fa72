/*
 * Builds a converted error-record string from four service parameters, and calls the converter
 * only when each of RecordA to RecordD holds a non-null value.
 */
namespace Welbetor.IA.DRS.Service.UI.ViewModel
{
    public class ServiceErrorRecordVariables
    {
        public ServiceParameterViewModel RecordA { get; set; }
        public ServiceParameterViewModel RecordB { get; set; }
        public ServiceParameterViewModel RecordC { get; set; }
        public ServiceParameterViewModel RecordD { get; set; }

        private bool hasValidValue(ServiceParameterViewModel parameter)
        {
            return parameter != null && parameter.ParameterValue != null && parameter.ParameterValue.Value != null;
        }

        public virtual string GetOutput()
        {
            // A single missing value, such as RecordC whose Value is null, yields an empty string
            // rather than a partial record.
            if (hasValidValue(RecordA) && hasValidValue(RecordB) && hasValidValue(RecordC) && hasValidValue(RecordD))
            {
                return ServiceParameterConverter.ConvertErrorRecord(RecordA, RecordB, RecordC, RecordD);
            }
            return string.Empty;
        }
    }
}
