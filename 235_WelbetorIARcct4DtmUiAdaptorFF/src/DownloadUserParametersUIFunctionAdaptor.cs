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
    /// Adapter class for the download user parameters UI function.
    /// </summary>
    [DtmUserInterfaceFunctionAttribute(7009)]
    [DtmUserInterfaceFunctionControlAttribute(UiControlType.WinForms, IsModal = false)]
    public class DownloadUserParametersUIFunctionAdaptor : BaseUiFunction
    {
        /// <summary>
        /// Instantiates the adapted download user parameters UI function.
        /// </summary>
        public DownloadUserParametersUIFunctionAdaptor()
        {
            // Function id 7009 opens the user parameter download screen, alongside 7010 for sensor
            // parameters. Keep both ids distinct and stable.
            this.adaptedFunction = new DownloadUserParametersUIFunction();
        }
    }
}
