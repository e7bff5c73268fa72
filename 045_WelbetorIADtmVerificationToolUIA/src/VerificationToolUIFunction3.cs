namespace Welbetor.IA.Dtm.VerificationTool.UI.AXG.HART
{
    using Fdt.Deployment;
    using Fdt.Dtm.CommonComponent.Contract.Configuration;

    /// <summary>
    /// The UI class of advance function.
    /// </summary>
    [DtmUserInterfaceFunctionAttribute(10003)]
    [DtmUserInterfaceFunctionControlAttribute(Fdt.Deployment.UiControlType.UserControlHost, IsModal = false)]
    public class VerificationToolUIFunction3 : VerificationToolUIFunctionBase
    {
    }
}
