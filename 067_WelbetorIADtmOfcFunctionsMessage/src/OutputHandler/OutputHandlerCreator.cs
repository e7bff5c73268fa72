/*
 * Adds the output part of the chain. It has only a GetOutputHandler, which is linked after the
 * given tail when there is one. That handler is both the returned head and the recorded
 * LastHandler.
 */
using Welbetor.IA.Dtm.Ofc.Functions.MessageHandlers.OfcHandler;

namespace Welbetor.IA.Dtm.Ofc.Functions.MessageHandlers.OutputHandler
{
    public class OutputHandlerCreator : OfcHandlerCreator
    {
        public OutputHandlerCreator()
        {
        }

        public override RequestHandler GetMessageHandler(RequestHandler lastHandler, IOfcFunctionAdaptor ofcFunctionAdaptor)
        {
            GetOutputHandler getOutputHandler = new GetOutputHandler(ofcFunctionAdaptor);

            if (lastHandler != null)
            {
                lastHandler.SetSuccessor(getOutputHandler);
            }
            LastHandler = getOutputHandler;
            return getOutputHandler;
        }
    }
}
