// Stand-in for the FDT 2 Common Components type Fdt.Dtm.CommonComponent.Infrastructure.UserInterfaceFunctionComponent: what one open user interface function of a DTM gets: its messages are processed by the device model of the DTM and the responses come back; event messages of the DTM are raised to it.
using System;
using Fdt.Dtm.CommonComponent.Contract;
using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
using Fdt.Dtm.CommonComponent.Contract.UserInterface;
using Fdt.Dtm.Functions;
using Fdt.Frame.Ui;

namespace Fdt.Dtm.CommonComponent.Infrastructure
{
    public class UserInterfaceFunctionComponent : IUserInterfaceFunctionComponent, IDtmUiMessaging, IUserInterfaceFunctionController
    {
        private readonly DtmComponentHost _Host;

        public UserInterfaceFunctionComponent(DtmComponentHost host, IUserInterfaceFunction userInterfaceFunction, int functionId, Guid invokeId)
        {
            _Host = host;
            UserInterfaceFunction = userInterfaceFunction;
            FunctionId = functionId;
            InvokeId = invokeId;
        }

        public IUserInterfaceFunction UserInterfaceFunction { get; private set; }

        public int FunctionId { get; private set; }

        public Guid InvokeId { get; private set; }

        /// <summary>The control the function created when it was opened.</summary>
        public object Control { get; internal set; }

        /// <summary>The result a modal function set before it closed.</summary>
        public FunctionResult ModalResult { get; private set; }

        public IDtmOperationController DtmOperation
        {
            get { return _Host.DtmOperation; }
        }

        /// <summary>The folder the DTM is installed in: the folder of the function's assembly.</summary>
        public string DtmRootPath
        {
            get { return System.IO.Path.GetDirectoryName(UserInterfaceFunction.GetType().Assembly.Location); }
        }

        public IDtmUiMessaging DtmUiMessaging
        {
            get { return this; }
        }

        public IUserInterfaceFunctionController Function
        {
            get { return this; }
        }

        public event DtmUiEventOccuredEventHandler DtmSpecificEventOccured;

        /// <summary>Sends the requests to the device model of the DTM, which processes them in order.</summary>
        public IAsyncResult BeginSendMessages(FdtList<DtmRequestMessage> requestMessages, ProgressCallback<FdtList<DtmResponseMessage>> progress, AsyncCallback callback, object asyncState)
        {
            return _Host.DeviceModel.UserInterfaceConnector.BeginProcessMessages(requestMessages, progress, callback, asyncState);
        }

        public void CancelSendMessages(IAsyncResult asyncResult)
        {
            _Host.DeviceModel.UserInterfaceConnector.CancelProcessMessages(asyncResult);
        }

        /// <summary>Returns one response per request, in the order of the requests.</summary>
        public FdtList<DtmResponseMessage> EndSendMessages(IAsyncResult asyncResult)
        {
            return new FdtList<DtmResponseMessage>(_Host.DeviceModel.UserInterfaceConnector.EndProcessMessages(asyncResult));
        }

        public void SetModalResult(FunctionResult result)
        {
            ModalResult = result;
        }

        public IFrameUi FrameUi
        {
            get { return _Host.FrameUi; }
        }

        public IDtmLogger Logger
        {
            get { return _Host.Logger; }
        }

        public TypeInfo GetDtmTypeInfo()
        {
            return _Host.GetDtmTypeInfo();
        }

        /// <summary>The standard buttons the function shows in the frame's button bar (null: none).</summary>
        public UserInfo GetUserInfo()
        {
            return _Host.UserInfo;
        }

        public Fdt.Dtm.Ui.ParametersSummaryState ParametersSummaryState { get; private set; }

        public void SetParametersSummaryState(Fdt.Dtm.Ui.ParametersSummaryState currentParameterSummaryState)
        {
            ParametersSummaryState = currentParameterSummaryState;
        }

        public FdtList<StandardActionItem> StandardActions { get; private set; }

        /// <summary>The function's own buttons in the frame's button bar (null: none).</summary>
        public FdtList<ApplicationSpecificActionItem> CustomActions { get; private set; }

        public bool CloseRequested { get; private set; }

        public void SetStandardActions(FdtList<StandardActionItem> standardActionItems)
        {
            StandardActions = standardActionItems;
        }

        public void SetCustomActions(FdtList<ApplicationSpecificActionItem> customActionItems)
        {
            CustomActions = customActionItems;
        }

        /// <summary>The function asks to be closed: the frame closes it once.</summary>
        public void SendCloseRequest()
        {
            if (CloseRequested)
            {
                return;
            }
            CloseRequested = true;
            _Host.CloseUserInterface(this);
        }

        internal void OnDtmSpecificEvent(FdtList<DtmEventMessage> eventMessages)
        {
            var handler = DtmSpecificEventOccured;
            if (handler != null)
            {
                handler(eventMessages);
            }
        }
    }
}
