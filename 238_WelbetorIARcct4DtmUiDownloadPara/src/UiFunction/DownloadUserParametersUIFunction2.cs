using Fdt.Dtm.CommonComponent.Contract.Configuration;
using Fdt.Deployment;

namespace Welbetor.IA.Rcct4.Dtm.Ui.DownloadParameters.UiFunction
{
    /// <summary>
    /// Second UI function to "Download User Parameters"
    /// </summary>
    [DtmUserInterfaceFunction(7009)]
    [DtmUserInterfaceFunctionControl(Fdt.Deployment.UiControlType.Wpf, IsModal = false)]
    public class DownloadUserParametersUIFunction2 : DownloadUserParametersUIFunctionBase
    {
    }
}
