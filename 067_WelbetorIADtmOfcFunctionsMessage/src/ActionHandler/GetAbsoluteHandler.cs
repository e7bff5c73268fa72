using Welbetor.IA.Dtm.Ofc.Functions.MessageHandlers.OfcHandler;
using Welbetor.IA.Ofc.Datatypes.Messages;

namespace Welbetor.IA.Dtm.Ofc.Functions.MessageHandlers.ActionHandler
{
    public partial class GetAbsoluteHandler : RequestHandler

    {
        /// <summary>
        /// One response instance is kept per handler, so every answer from this handler is the same
        /// object.
        /// </summary>
        private readonly GetAbsoluteResponseMessage getAbsoluteResponseMessage = new GetAbsoluteResponseMessage();

        public GetAbsoluteHandler(IOfcFunctionAdaptor ofcFunctionAdaptor)
            : base(ofcFunctionAdaptor)
        {
        }
    }
}
