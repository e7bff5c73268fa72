/*
 * Sends each request to the handler registered for its exact runtime type and returns null when
 * none is registered. Handlers are put straight into the public dictionary, as Service2DtmFunction
 * does during Initialize.
 */
using System;
using System.Collections.Generic;

using Welbetor.IA.AdvanceFunction.UI.DataTypes;

namespace Welbetor.IA.Dtm.EJX910.Service.BL.Hart.MessageHandlers
{
    public class ServiceHandlerManager
    {
        public Dictionary<Type, ServiceRequestHandler> RequestHandlers = new Dictionary<Type, ServiceRequestHandler>();

        public AdvanceFunctionResponseMessage ProcessMessage(AdvanceFunctionRequestMessage request)
        {
            // The lookup uses the exact type, so a subclass of a registered message type finds no
            // handler.
            var requestType = request.GetType();

            if (RequestHandlers.ContainsKey(requestType))
            {
                return RequestHandlers[requestType].ProcessDtmMessage(request);
            }

            return null;
        }
    }
}
