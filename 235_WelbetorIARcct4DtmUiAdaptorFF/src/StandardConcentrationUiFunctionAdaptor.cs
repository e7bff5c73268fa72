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
    /// Adapter class for the standard concentration UI function.
    /// </summary>
    [DtmUserInterfaceFunctionAttribute(7000)]
    [DtmUserInterfaceFunctionControlAttribute(UiControlType.WinForms, IsModal = false)]
    public class StandardConcentrationUiFunctionAdaptor : BaseUiFunction
    {
        /// <summary>
        /// Instantiates the adapted standard concentration UI function.
        /// </summary>
        public StandardConcentrationUiFunctionAdaptor()
        {
            // Function id 7000 opens the standard concentration screen. The id must not collide
            // with the other adapters, such as 7001 for advanced concentration.
            this.adaptedFunction = new StandardConcentrationUiFunction();
        }
    }
}
