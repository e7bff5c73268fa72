using Welbetor.IA.Fcw.Datatypes;

namespace Welbetor.IA.Fcw.Interfaces
{
    /// <summary>
    ///  WIZARD Sequence manipulation interface
    /// </summary>
    public interface ISequence
    {
        /// <summary>
        /// Listen to this event to receive notification of changing the sequence of the wizard
        /// </summary>
        event SequenceChanged OnSequenceChanged;

        /// <summary>
        /// This method us used to set the wizard sequence (display / hide screens) based on the mode passed to it
        /// </summary>
        /// <param name="mode"></param>
        void SetMode(FlowConfigModeType mode);
    }

    /// <summary>
    /// WIZARD Result type
    /// </summary>
    public enum WizardResultCode
    {
        /// <summary>
        /// Next-bound sequence (path 0)
        /// </summary>
        Next = 0,

        /// <summary>
        /// Skip-bound sequence
        /// </summary>
        Skip = 1,

        /// <summary>
        /// Failed-bound sequence
        /// </summary>
        Failed = 2
    }
}
