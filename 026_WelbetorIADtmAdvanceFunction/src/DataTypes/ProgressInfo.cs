using System.Runtime.Serialization;

namespace Welbetor.IA.Dtm.AdvanceFunction.DataTypes
{
    /// <summary>
    /// Describes the progress of a function and, if present, an operator message for the operator.
    /// </summary>
    [DataContract]
    public class ProgressInfo
    {
        /// <summary>
        /// A message the function developer wants to provide to the operator.
        /// </summary>
        [DataMember(IsRequired = false)]
        public string Message { get; set; }

        /// <summary>
        /// Indicates the completion percent of the function.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int PercentComplete { get; set; }

        /// <summary>
        /// The percentage is not range-checked; values outside 0 to 100 pass through.
        /// </summary>
        public ProgressInfo(int percentComplete)
        {
            PercentComplete = percentComplete;
        }
    }
}
