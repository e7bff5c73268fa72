// Stand-in for the FDT 2 Common Components type Fdt.Dtm.CommonComponent.Contract.UserInterface.IUserInterfaceFunction: a user interface function of a DTM: created by the frame, initialized with its component, shows a control and is closed again.
using System;
using Fdt.Dtm.Functions;
using Fdt.Dtm.Ui;

namespace Fdt.Dtm.CommonComponent.Contract.UserInterface
{
    public interface IUserInterfaceFunction
    {
        string DtmSystemGuiLabel { get; set; }

        UiOperationMode OperationMode { get; }

        IAsyncResult BeginInitialize(IUserInterfaceFunctionComponent userInterfaceFunctionComponent, ProgressCallback progress, AsyncCallback callback, object asyncState);

        void EndInitialize(IAsyncResult asyncResult);

        object CreateControl();

        void ControlLoaded();

        IAsyncResult BeginClose(ProgressCallback progress, AsyncCallback callback, object asyncState);

        void EndClose(IAsyncResult asyncResult);

        void InvokeStandardAction(StandardActionId action);

        void InvokeCustomAction(int actionId);

        void PossibleDeadlockDetected(DtmDiagnosticInformation diagnosticInformation);
    }
}
