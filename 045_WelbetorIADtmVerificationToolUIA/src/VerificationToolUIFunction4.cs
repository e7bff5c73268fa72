namespace Welbetor.IA.Dtm.VerificationTool.UI.AXG.HART
{
    using Fdt.Deployment;
    using Fdt.Dtm.CommonComponent.Contract.Configuration;

    /// <summary>
    /// The UI class of advance function.
    /// </summary>
    [DtmUserInterfaceFunctionAttribute(10004)]
    [DtmUserInterfaceFunctionControlAttribute(Fdt.Deployment.UiControlType.UserControlHost, IsModal = false)]
    public class VerificationToolUIFunction4 : VerificationToolUIFunctionBase
    {
    }
}
