/*
 * Dispatches incoming requests to handlers keyed by the request's exact runtime type. The owning
 * function fills the public dictionary after construction, so ProcessMessage only finds handlers
 * registered before it is called.
 */
using System;
using System.Collections.Generic;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.VerificationTool.BL.AXG.HART.MessageHandlers;

namespace Welbetor.IA.Dtm.VerificationTool.BL.AXG.HART.MessageHandlers
{
    public class VerificationToolHandlerManager
    {
        /// <summary>
        /// Lookups use exact types, so a subclass of a registered request type finds no handler.
        /// </summary>
        public Dictionary<Type, VerificationToolRequestHandler> RequestHandlers = new Dictionary<Type, VerificationToolRequestHandler>();

        private IFunctionAdaptor iFunctionAdaptor;

        public VerificationToolHandlerManager(IFunctionAdaptor iFunctionAdaptor)
        {
            this.iFunctionAdaptor = iFunctionAdaptor;
        }

        public AdvanceFunctionResponseMessage ProcessMessage(AdvanceFunctionRequestMessage request)
        {
            // The request must be non-null, because GetType on null throws.
            Type type = request.GetType();
            if (RequestHandlers.ContainsKey(type))
            {
                return RequestHandlers[type].ProcessDtmMessage(request);
            }

            // Unregistered types return null rather than throwing.
            return null;
        }
    }
}
