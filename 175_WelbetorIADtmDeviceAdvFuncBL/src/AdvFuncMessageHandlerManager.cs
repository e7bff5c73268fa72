/*
 * Sends a request to the handler that the subclass's RequestHandlers map lists under the request's
 * exact runtime type.
 */
namespace Welbetor.IA.Dtm.Device.AdvFunc.BL
{
    using System;
    using System.Collections.Generic;
    using Welbetor.IA.AdvanceFunction.UI.DataTypes;

    public abstract class AdvFuncMessageHandlerManager
    {
        public abstract Dictionary<Type, AdvFuncMessageRequestHandler> RequestHandlers { get; }

        public AdvanceFunctionResponseMessage ProcessMessage(AdvanceFunctionRequestMessage request)
        {
            var type = request.GetType();

            if (this.RequestHandlers.ContainsKey(type))
            {
                return this.RequestHandlers[type].ProcessDtmMessage(request);
            }

            // An unregistered type, including a subtype of a registered type, yields null instead
            // of an exception.
            return null;
        }
    }
}
