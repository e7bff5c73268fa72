using System;
using Welbetor.IA.Rcct.Common.DataTypes;
using Welbetor.IA.Rcct.Common.Interfaces;
using Welbetor.IA.Rcct4.Handler.Concentration.Advanced;

namespace Welbetor.IA.Rcct4.HandlerCreator
{
    /// <summary>
    /// Supplies handlers for advanced mode.
    /// </summary>
    public class AdvancedHandlerCreator : IHandlerCreator
    {
        /// <summary>
        /// Create RequestHandler.
        /// </summary>
        /// <param name="handlerType">Handler type</param>
        /// <returns>RequestHandler</returns>
        public RequestHandler CreateHandler(Type handlerType)
        {
            // Returns null if the type is not a RequestHandler. Throws if there is no public
            // parameterless constructor or handlerType is null.
            return Activator.CreateInstance(handlerType) as RequestHandler;
        }

        /// <summary>
        /// Get message handler object
        /// </summary>
        /// <param name="lastHandler">Handler to finish handleres</param>
        /// <returns>message handler</returns>
        public RequestHandler GetMessageHandler(RequestHandler lastHandler)
        {
            // A non-null lastHandler is returned unchanged. Only null creates a new
            // AdvancedCalculationRequestHandler. The LastHandler property is neither read nor set
            // here.
            return lastHandler  ?? CreateHandler(typeof(AdvancedCalculationRequestHandler));
        }

        //** Start Implements IHandlerCreator interfaces **//

        public RequestHandler LastHandler { get; set; }

        //** End Implements IHandlerCreator interfaces **//

    }
}
