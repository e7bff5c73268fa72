using Fdt.Deployment;
using Fdt.Dtm.CommonComponent.Contract.UserInterface;
using Fdt.Dtm.CommonComponent.Contract.Configuration;
using Fdt.Dtm.Ui;
using Welbetor.IA.Rcct4.Dtm.Ui.DownloadParameters.UiFunction;
using Fdt.Dtm.Functions;
using Fdt.Datatypes;
using Fdt.Frame.Ui;
using Fdt.Dtm.CommonComponent.Contract;
using Fdt.Dtm;


namespace Welbetor.IA.Rcct4.Dtm.Ui.Adaptor.FF
{
    /// <summary>
    /// Adapter class for the download sensor parameters UI function.
    /// </summary>
    [DtmUserInterfaceFunctionAttribute(7010)]
    [DtmUserInterfaceFunctionControlAttribute(UiControlType.WinForms, IsModal = false)]
    public class DownloadSensorParametersUIFunctionAdaptor : BaseUiFunction
    {
        /// <summary>
        /// Instantiates the adapted download sensor parameters UI function.
        /// </summary>
        public DownloadSensorParametersUIFunctionAdaptor()
        {
            // Function id 7010 opens the sensor parameter download screen, while user parameters
            // use 7009. Keep both ids distinct and stable.
            this.adaptedFunction = new DownloadSensorParametersUIFunction();
        }
    }
}
