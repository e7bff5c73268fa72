using System;
namespace Welbetor.IA.Dyf.Fcw.Interfaces
{
    /// <summary>
    /// A FCW wizard results constants.
    /// </summary>
    public enum WizardResultCode
    {
        /// <summary>
        /// The next.
        /// </summary>
        Next,

        /// <summary>
        /// The skip.
        /// </summary>
        Skip,

        /// <summary>
        /// The failed.
        /// </summary>
        Failed
    } 

    /// <summary>
    /// Represents the class that contains the event data of OnInitializedCompleted event of FcwWizardContext
    /// </summary>
    public class InitializeCompletedEventArgs : EventArgs
    {
        /// <summary>
        /// The lowercase name is part of the public surface; renaming it breaks subscribers that
        /// read it.
        /// </summary>
        public WizardResultCode resultCode { get; set; }

        /// <summary>
        /// The code is fixed at construction, though the setter still lets a handler overwrite it
        /// for later handlers.
        /// </summary>
        public InitializeCompletedEventArgs(WizardResultCode result)
        {
            this.resultCode = result;
        }
    }       
}
