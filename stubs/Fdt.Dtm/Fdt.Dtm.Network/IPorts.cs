// Stand-in for the FDT 2 standard library type Fdt.Dtm.Network.IPorts: the ports (communication interfaces) a DTM has.
using System;

namespace Fdt.Dtm.Network
{
    public interface IPorts
    {
        IAsyncResult BeginGetPortInfo(AsyncCallback callback, object asyncState);

        PortInfo EndGetPortInfo(IAsyncResult asyncResult);
    }
}
