using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.DPharpTI.Service.Datatypes;
using Welbetor.IA.Dtm.Device.AdvFunc.BL;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;

namespace Welbetor.IA.Dtm.DPharpTI.Service.BL.MessageHandlers
{
    /// <summary>
    /// Request Handler class - To get Bus Address (Device ID).
    /// </summary>
    public abstract class GetBusIdRequestHandler : AdvFuncMessageRequestHandler
    {
        /// <summary>
        /// Constructor method.
        /// </summary>
        /// <param name="componentAdaptor">Instance of IFunctionComponentAdaptor interface.</param>
        public GetBusIdRequestHandler(IFunctionComponentAdaptor componentAdaptor)
        {
            // The adaptor is stored as given; a null value is not checked here.
            ComponentAdaptor = componentAdaptor;
        }

        /// <summary>
        /// Get response
        /// </summary>
        /// <param name="requestMessage">Advance function request message type</param>
        /// <returns>Response message type after process</returns>
        public override AdvanceFunctionResponseMessage ProcessDtmMessage(AdvanceFunctionRequestMessage requestMessage)
        {
            // The type test also rejects a null requestMessage, which falls through to the null
            // return.
            if (requestMessage is GetBusIdRequestMessage)
            {
                return GetGetBusId();
            }
            // Any request that is not a GetBusIdRequestMessage gets a null response rather than an
            // exception, so callers must check for null before using the result.
            return null;
        }

        /// <summary>
        /// Gets the accessor to device parameter.
        /// </summary>
        public IFunctionComponentAdaptor ComponentAdaptor { get; private set; }

        /// <summary>
        /// Creates the response that carries the bus id of the device.
        /// </summary>
        protected abstract GetBusIdResponseMessage GetGetBusId();
    }
}
