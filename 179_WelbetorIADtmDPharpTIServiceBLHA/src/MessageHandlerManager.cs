/*
 * Maps HART request message types to the handlers that serve them. The constructor builds a
 * dictionary with two entries, the bus-id handler and the read-parameter handler, and both share
 * the same parameter accessor. The overridden property hands that dictionary to the base manager,
 * which looks up handlers by message type.
 */
using Welbetor.IA.Dtm.Device.AdvFunc.BL;
using Welbetor.IA.Dtm.Device.AdvFunc.BL.MessageHandlers;
using Welbetor.IA.Dtm.Device.AdvFunc.DA.HART;
using Welbetor.IA.DPharpTI.Service.Datatypes;
using Welbetor.IA.Device.AdvFunc.Datatypes.Message;
using System;
using System.Collections.Generic;

namespace Welbetor.IA.Dtm.DPharpTI.Service.BL.HART
{
    public class MessageHandlerManager : AdvFuncMessageHandlerManager
    {
        Dictionary<Type, AdvFuncMessageRequestHandler> requestHandlers;

        public override Dictionary<Type, AdvFuncMessageRequestHandler> RequestHandlers
        {
            get { return requestHandlers;}
        }

        public MessageHandlerManager(HartParameterAccessor parameterAccessor)
        {
            // The field must be set first, because RequestHandlers just returns it. Adding the
            // same message type twice would throw ArgumentException.
            requestHandlers = new Dictionary<Type, AdvFuncMessageRequestHandler>();
            RequestHandlers.Add(typeof(GetBusIdRequestMessage), new MessageHandlers.HartGetBusIdRequestHandler(parameterAccessor));
            RequestHandlers.Add(typeof(ReadParameterRequestMessage), new ReadParameterRequestHandler(parameterAccessor));
        }
    }
}
