namespace Welbetor.IA.VerificationTool.UI.ViewModel.StandardVF
{
    /// <summary>
    /// Page ids of the manual steps in the flow and no-flow child wizards (LCDTest and
    /// PhysicalAppearance stand at the same place in FlowVerificationSteps and
    /// NoFlowVerificationSteps).
    /// </summary>
    public enum ContinuingVerificationWizardPageIndexs
    {
        LCDSelfDiagnosisAndTestPageIndex = FlowVerificationSteps.LCDTest,
        LookAndFeelAppearancePageIndex = FlowVerificationSteps.PhysicalAppearance
    }

    /// <summary>
    /// The page the physical appearance step refers back to when no display is installed: the
    /// verification completed page, from which the LCD step is skipped.
    /// </summary>
    public enum PageIds
    {
        Page_RefPage = FlowVerificationSteps.VerificationCompleted
    }

    /// <summary>
    /// Value of VerificatingOptions.NextPage by which a page asks the outer wizard to go back to
    /// a page instead of going on.
    /// </summary>
    public enum StandardVFNextPageIndex
    {
        GoTo = 0
    }

    /// <summary>
    /// Value of VerificatingOptions.NextPage while no next page has been chosen.
    /// </summary>
    public static class VeriResultNextPageType
    {
        public const int None = -1;
    }

    /// <summary>
    /// Custom action ids of the total result page.
    /// </summary>
    public enum WizardSpecificActions
    {
        Back,
        Next,
        Skip,
        Done,
        Abort
    }
}
