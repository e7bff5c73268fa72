using Welbetor.IA.Dtm.FlowNavigator.Ofc.FF.MessageHandlers.OfcHandler;
using Welbetor.IA.Dtm.Ofc.Functions.MessageHandlers;
using Welbetor.IA.Ofc.Datatypes.Messages;

namespace Welbetor.IA.Dtm.FlowNavigator.Ofc.FF.MessageHandlers.UnitHandler
{
    /// <summary>
    /// Get Current Units Handler
    /// </summary>
    public class GetCurrentUnitsHandler : RequestHandler
    {
        /// <summary>
        /// This instance holds a response message, but it defines no request processing of its own
        /// here, so handling falls to the base request handler.
        /// </summary>
        GetCurrentUnitsResponseMessage getCurrentUnitsResponseMessage = new GetCurrentUnitsResponseMessage();

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="ofcFunctionAdaptor"></param>
        public GetCurrentUnitsHandler(IOfcFunctionAdaptor ofcFunctionAdaptor)
            : base(ofcFunctionAdaptor)
        {
            
        }

       

    }
}
