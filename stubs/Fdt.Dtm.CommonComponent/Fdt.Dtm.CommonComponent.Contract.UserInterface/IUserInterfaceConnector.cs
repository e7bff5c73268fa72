// Stand-in for the FDT 2 Common Components type Fdt.Dtm.CommonComponent.Contract.UserInterface.IUserInterfaceConnector: the device model side of the user interfaces: messages from a user interface are processed here, and running user interfaces are registered.
using System;
using System.Collections.Generic;

namespace Fdt.Dtm.CommonComponent.Contract.UserInterface
{
    public interface IUserInterfaceConnector
    {
        IEnumerable<Type> KnownMessageTypes { get; }

        IAsyncResult BeginProcessMessages(IEnumerable<DtmRequestMessage> requestMessages, ProgressCallback<FdtList<DtmResponseMessage>> progressCallback, AsyncCallback callback, object asyncState);

        void CancelProcessMessages(IAsyncResult asyncResult);

        IEnumerable<DtmResponseMessage> EndProcessMessages(IAsyncResult asyncResult);

        void RegisterUserInterface(int functionId, Guid invokeId);

        void UnregisterUserInterface(Guid invokeId);
    }
}
