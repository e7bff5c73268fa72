/*
 * Unknown is zero, so a default value maps to it. The other members count up in declaration order,
 * which leaves Total at 17.
 */
namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel
{
    /// <summary>
    /// The wizard action IDs
    /// </summary>
    public enum WizardActionId
    {
        Unknown = 0,

        Apply,

        Close,

        Help,

        Next,

        Back,

        Yes,

        No,

        Ok,

        Import,

        Export,

        Done,

        Abort,

        Skip,

        Exit,

        Active,

        Refresh,

        Total
    }
}
