// Stand-in for the FDT 2 standard library type Fdt.Dtm.DtmUiEventOccuredEventHandler: receives the event messages a DTM sends to its open user interfaces.
namespace Fdt.Dtm
{
    public delegate void DtmUiEventOccuredEventHandler(FdtList<DtmEventMessage> eventMessages);
}
