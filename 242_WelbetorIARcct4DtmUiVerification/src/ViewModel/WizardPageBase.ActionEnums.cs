/*
 * Integer action IDs, cast to and from int for WizardActionItem and InvokeWizardAction;
 * ActivateViewModel handles Active (15), and ActionItemPostion gives the side an action item is
 * placed on.
 */
namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel
{   
    public enum WizardActionId
    {
        Unknown = 0,
        Apply = 1,
        Close = 2,
        Help = 3,
        Next = 4,
        Back = 5,
        Yes = 6,
        No = 7,
        Ok = 8,
        Import = 9,
        Export = 10,
        Done = 11,
        Abort = 12,
        Skip = 13,
        Exit = 14,
        Active = 15,
        Refresh = 16,
        Total = 17
    }
    public enum ActionItemPostion
    {
        Right,
        Left
    }
}
