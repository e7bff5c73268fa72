using Fdt.Deployment;
using Fdt.Dtm.CommonComponent.Contract.UserInterface;
using Fdt.Dtm.CommonComponent.Contract.Configuration;
using Fdt.Dtm.Ui;
using Welbetor.IA.Rcct4.Dtm.Ui.Concentration.UiFunction;
using Fdt.Dtm.Functions;
using Fdt.Datatypes;
using Fdt.Frame.Ui;
using Fdt.Dtm.CommonComponent.Contract;
using Fdt.Dtm;


namespace Welbetor.IA.Rcct4.Dtm.Ui.Adaptor.FF
{
    /// <summary>
    /// Adapter class for the advanced concentration UI function.
    /// </summary>
    [DtmUserInterfaceFunctionAttribute(7001)]
    [DtmUserInterfaceFunctionControlAttribute(UiControlType.WinForms, IsModal = false)]
    public class AdvancedConcentrationUiFunctionAdaptor : BaseUiFunction
    {
        /// <summary>
        /// Instantiates the adapted advanced concentration UI function.
        /// </summary>
        public AdvancedConcentrationUiFunctionAdaptor()
        {
            // Function id 7001 opens the advanced concentration screen, from the same namespace as
            // the standard one, which uses 7000.
            this.adaptedFunction = new AdvancedConcentrationUiFunction();
        }
    }
}
