/*
 * Makes the bus-id request handler report HART: the base class's hook returns a response whose
 * BusId is the fixed text "Hart", and the adaptor goes straight to the base.
 */
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.Dtm.DPharpTI.Service.BL.MessageHandlers;
using Welbetor.IA.DPharpTI.Service.Datatypes;

namespace Welbetor.IA.Dtm.DPharpTI.Service.BL.HART.MessageHandlers
{
    public class HartGetBusIdRequestHandler : GetBusIdRequestHandler
    {
        public HartGetBusIdRequestHandler(IFunctionComponentAdaptor componentAdaptor) : base(componentAdaptor) { }

        protected override GetBusIdResponseMessage GetGetBusId()
        {
            return new GetBusIdResponseMessage() { BusId = "Hart" };
        }
    }
}
