// Stand-in for the FDT 2 Common Components type Fdt.Dtm.CommonComponent.Contract.UserInterface.IUserInterfaceFunctionComponent: what a user interface function gets from the Common Components: operations, messaging with its DTM and its controller.
using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
using Fdt.Frame.Ui;

namespace Fdt.Dtm.CommonComponent.Contract.UserInterface
{
    public interface IUserInterfaceFunctionComponent
    {
        IDtmOperationController DtmOperation { get; }

        /// <summary>The DTM's physical installation path.</summary>
        string DtmRootPath { get; }

        IDtmUiMessaging DtmUiMessaging { get; }

        IUserInterfaceFunctionController Function { get; }

        IFrameUi FrameUi { get; }

        /// <summary>The DTM's logger.</summary>
        IDtmLogger Logger { get; }

        /// <summary>Properties (product name and type ids) of the DTM.</summary>
        TypeInfo GetDtmTypeInfo();

        UserInfo GetUserInfo();
    }
}
