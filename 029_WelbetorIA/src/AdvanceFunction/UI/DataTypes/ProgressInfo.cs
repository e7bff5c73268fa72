using System.Runtime.Serialization;

namespace Welbetor.IA.AdvanceFunction.UI.DataTypes
{
    /// <summary>
    ///     Class containing the progress information.
    /// </summary>
    [DataContract]
    public class ProgressInfo
    {
        /// <summary>
        /// Gets or sets an optional message to convey to the user.
        /// </summary>
        /// <value>
        /// The message.
        /// </value>
        [DataMember(IsRequired = false)]
        public string Message { get; set; }

        /// <summary>
        /// Gets or sets the percent complete, a value in the range of 0-100.
        /// </summary>
        /// <value>
        /// The percent complete.
        /// </value>
        [DataMember(IsRequired = true)]
        public int PercentComplete { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProgressInfo"/> class.
        /// </summary>
        /// <param name="percentComplete">The percent complete, a value in the range of 0-100.</param>
        public ProgressInfo(int percentComplete)
        {
            // The value is not clamped here, so callers must keep it within 0-100 themselves;
            // Message stays null unless set.
            PercentComplete = percentComplete;
        }
    }
}
