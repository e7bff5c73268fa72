using Fdt.Deployment;
using Fdt.Dtm.CommonComponent.Contract.UserInterface;
using Fdt.Dtm.CommonComponent.Contract.Configuration;
using Fdt.Dtm.Ui;
using Welbetor.IA.Rcct4.Dtm.Ui.BackUpParameters;
using Fdt.Dtm.Functions;
using Fdt.Datatypes;
using Fdt.Frame.Ui;
using Fdt.Dtm.CommonComponent.Contract;
using Fdt.Dtm;


namespace Welbetor.IA.Rcct4.Dtm.Ui.Adaptor.FF
{
    /// <summary>
    /// Adapter class for the backup parameters UI function.
    /// </summary>
    [DtmUserInterfaceFunctionAttribute(7008)]
    [DtmUserInterfaceFunctionControlAttribute(UiControlType.WinForms, IsModal = false)]
    public class BackUpParametersUIFunctionAdaptor : BaseUiFunction
    {
        /// <summary>
        /// Instantiates the adapted backup parameters UI function.
        /// </summary>
        public BackUpParametersUIFunctionAdaptor()
        {
            // Function id 7008 opens the backup parameters screen. The id must stay unique among
            // these adapters.
            this.adaptedFunction = new BackUpParametersUIFunction();
        }
    }
}
