/*
 * Routes each advanced-function request to one of seven handlers, chosen by the request's exact
 * runtime type. The constructor fills the type-to-handler table once and gives every handler the
 * same function adaptor. ProcessMessage looks up the request's type and delegates to that
 * handler's ProcessDtmMessage. A request whose type is not in the table gets an empty base
 * response.
 */
namespace Welbetor.IA.Dtm.DRS.BL
{
    using System.Collections.Generic;
    using Welbetor.IA.AdvanceFunction.UI.DataTypes;
    using Welbetor.IA.Dtm.AdvanceFunction.Interface;
    using Welbetor.IA.Dtm.DRS.BL.MessageHandlers;
    using Welbetor.IA.DRS.Datatypes.Messages;

    /// <summary>
    /// Drs request handler manager
    /// </summary>
    public class DRSHandlerManager
    {
        #region Fields

        /// <summary>
        /// Function Adaptor
        /// </summary>
        IFunctionAdaptor functionAdaptor = null;

        /// <summary>
        /// Dictionary
        /// </summary>
        private Dictionary<System.Type, DRSRequestHandler> requestHandlers = new Dictionary<System.Type, DRSRequestHandler>();
        #endregion Fields
        #region Constructor

        /// <summary>
        /// function adaptor
        /// </summary>
        /// <param name="functionAdaptor">function adaptor</param>
        public DRSHandlerManager(IFunctionAdaptor functionAdaptor)
        {
            this.functionAdaptor = functionAdaptor;
            // Keys are exact types, so a subclass of a registered message finds no handler; each
            // new message type needs its own entry here, and adding a type twice makes
            // Dictionary.Add throw.
            requestHandlers.Add(typeof(TankCalculationRequestMessage), new TankCalculationRequestHandler(functionAdaptor));
            requestHandlers.Add(typeof(TankCheckRequestMessage), new TankCheckParameterRequestHandler(functionAdaptor));
            requestHandlers.Add(typeof(TankResultsWriteRequestMessage), new TankResultsWriteRequestHandler(functionAdaptor));
            requestHandlers.Add(typeof(TankResultsReadRequestMessage), new TankResultsReadRequestHandler(functionAdaptor));
            requestHandlers.Add(typeof(UIParametersWriteRequestMessage), new UIParametersWriteRequestHandler(functionAdaptor));
            requestHandlers.Add(typeof(UIParametersReadRequestMessage), new UIParametersReadRequestHandler(functionAdaptor));
            requestHandlers.Add(typeof(GetDtmOnlineStateRequestMessage), new GetDtmOnlineStateRequestHandler(functionAdaptor));
        }
        #endregion Constructor
        #region Method
        #region Public Method
        /// <summary>
        /// Processes the message.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>Returns the response message.</returns>
        public AdvanceFunctionResponseMessage ProcessMessage(AdvanceFunctionRequestMessage request)
        {
            // GetType gives the runtime type even though the parameter is typed as the base
            // message; a null request throws NullReferenceException here.
            System.Type type = request.GetType();
            if (requestHandlers.ContainsKey(type))
            {
                return requestHandlers[type].ProcessDtmMessage(request);
            }
            // Unmatched types get a plain base response, not null and not an exception.
            return new AdvanceFunctionResponseMessage();
        }

        #endregion Public Method
        #endregion Method
    }
}
