namespace Welbetor.IA.Dtm.VerificationTool.UI.AXG.HART.ViewModel
{
    /// <summary>
    /// Which circuit checks a result holds (the report's flow condition); 0 means neither.
    /// </summary>
    internal enum FlowTestState
    {
        FlowTestCompleted = 1,
        NoFlowTestCompleted = 2,
        NormalVerify = 3
    }
}
