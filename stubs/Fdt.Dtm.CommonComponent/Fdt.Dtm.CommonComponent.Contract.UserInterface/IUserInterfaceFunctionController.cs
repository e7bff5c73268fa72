// Stand-in for the FDT 2 Common Components type Fdt.Dtm.CommonComponent.Contract.UserInterface.IUserInterfaceFunctionController: the frame side of a running user interface function (e.g. the result of a modal function).
using System;
using Fdt.Dtm.Functions;

namespace Fdt.Dtm.CommonComponent.Contract.UserInterface
{
    public interface IUserInterfaceFunctionController
    {
        void SetModalResult(FunctionResult result);

        Guid InvokeId { get; }

        int FunctionId { get; }

        void SetParametersSummaryState(Fdt.Dtm.Ui.ParametersSummaryState currentParameterSummaryState);

        void SendCloseRequest();

        void SetStandardActions(FdtList<StandardActionItem> standardActionItems);

        void SetCustomActions(FdtList<ApplicationSpecificActionItem> customActionItems);
    }
}
