using Welbetor.IA.EJX910.Service.Datatypes.Parameter;
using Welbetor.IA.EJX910.Service.Datatypes.Parameter.DataAccess;

namespace Welbetor.IA.EJX910.Service.UI.Model.Parameter
{
    /// <summary>
    /// One stored error record, kept in the device as two words (A and B).
    /// </summary>
    public class ServiceErrorRecordVariable
    {
        public ServiceParameter RecordA { get; set; }

        public ServiceParameter RecordB { get; set; }

        private bool hasValidValue(ServiceParameter parameter)
        {
            return parameter != null && parameter.ParameterValue != null && parameter.ParameterValue.Value != null;
        }

        /// <summary>
        /// Both words must have been read; otherwise the record prints as an empty string.
        /// </summary>
        public virtual string GetOutput()
        {
            if (hasValidValue(RecordA) && hasValidValue(RecordB))
            {
                return ServiceParameterConverter.ConvertErrorRecord(RecordA, RecordB);
            }
            return string.Empty;
        }
    }
}
