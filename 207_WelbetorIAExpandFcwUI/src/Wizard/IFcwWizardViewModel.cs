using Welbetor.IA.Fcw.Interfaces;

namespace Welbetor.IA.ExpandFcw.UI.Wizard
{
    /// <summary>
    /// The wizard that a <see cref="FunctionProvider"/> drives: the ExpandFcw and the Fcw3 wizard view models
    /// </summary>
    public interface IFcwWizardViewModel
    {
        /// <summary>
        /// Gets or sets a value indicating whether the wizard is busy
        /// </summary>
        bool IsBusy { get; set; }

        /// <summary>
        /// Gets a value indicating whether the current page is the first
        /// </summary>
        bool IsFirst { get; }

        /// <summary>
        /// Gets a value indicating whether the current page is the last
        /// </summary>
        bool IsLast { get; }

        /// <summary>
        /// Gets the FCW context
        /// </summary>
        IFcwContext FcwContext { get; }

        /// <summary>
        /// Gets the current sequence
        /// </summary>
        SequenceModel CurrentSequence { get; }

        /// <summary>
        /// Gets the sequence manager
        /// </summary>
        SequenceManager SequenceManager { get; }

        /// <summary>
        /// Saves the current page and moves to the next
        /// </summary>
        void Next();

        /// <summary>
        /// Moves to the previous page
        /// </summary>
        void Back();
    }
}
