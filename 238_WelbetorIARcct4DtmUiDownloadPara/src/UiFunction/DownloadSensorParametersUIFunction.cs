using Fdt.Dtm.CommonComponent.Contract.Configuration;
using Fdt.Deployment;

namespace Welbetor.IA.Rcct4.Dtm.Ui.DownloadParameters.UiFunction
{
    /// <summary>
    /// Sensor Download UI function class
    /// </summary>
    [DtmUserInterfaceFunctionControl(Fdt.Deployment.UiControlType.Wpf, IsModal = false)]
    [DtmUserInterfaceFunction(7005)]
    public class DownloadSensorParametersUIFunction : DownloadSensorParametersUIFunctionBase
    {
    }

    /// <summary>
    /// Second sensor Download UI function class
    /// </summary>
    [DtmUserInterfaceFunctionControl(Fdt.Deployment.UiControlType.Wpf, IsModal = false)]
    [DtmUserInterfaceFunction(7010)]
    public class DownloadSensorParametersUIFunction2 : DownloadSensorParametersUIFunctionBase
    {
    }
}
