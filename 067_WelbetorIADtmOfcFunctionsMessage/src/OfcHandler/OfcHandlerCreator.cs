/*
 * Base for creators that each build one linked part of the handler chain and record that part's
 * tail in LastHandler.
 */
namespace Welbetor.IA.Dtm.Ofc.Functions.MessageHandlers.OfcHandler
{
    public abstract class OfcHandlerCreator
    {
        public RequestHandler LastHandler { get; set; }

        public abstract RequestHandler GetMessageHandler(RequestHandler lastHandler, IOfcFunctionAdaptor functionAdaptor);
    }
}
