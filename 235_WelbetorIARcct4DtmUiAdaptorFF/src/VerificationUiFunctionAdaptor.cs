using Fdt.Deployment;
using Fdt.Dtm.CommonComponent.Contract.UserInterface;
using Fdt.Dtm.CommonComponent.Contract.Configuration;
using Fdt.Dtm.Ui;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification2;
using Fdt.Dtm.Functions;
using Fdt.Datatypes;
using Fdt.Frame.Ui;
using Fdt.Dtm.CommonComponent.Contract;
using Fdt.Dtm;


namespace Welbetor.IA.Rcct4.Dtm.Ui.Adaptor.FF
{
    /// <summary>
    /// Adapter class for the verification UI function.
    /// </summary>
    [DtmUserInterfaceFunctionAttribute(7007)]
    [DtmUserInterfaceFunctionControlAttribute(UiControlType.WinForms, IsModal = false)]
    public class VerificationUiFunctionAdaptor : BaseUiFunction
    {
        /// <summary>
        /// Instantiates the adapted verification UI function.
        /// </summary>
        public VerificationUiFunctionAdaptor()
        {
            // Function id 7007. The frame finds this adapter by that id, so the id must stay
            // unique among the adapters and unchanged for existing projects.
            this.adaptedFunction = new VerificationUiFunction();
        }
    }
}
