namespace Welbetor.IA.Dyf.Fcw.Datatypes
{
    /// <summary>
    /// Defines the WizardState.
    /// </summary>
    public enum WizardState
    {
        /// <summary>
        /// "Next" button event value.
        /// </summary>
        Next,
        /// <summary>
        /// "Back" button event value.
        /// </summary>
        Back
    }
}
