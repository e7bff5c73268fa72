/*
 * Builds three binary-file handlers into a chain of responsibility and links them after the
 * handler passed in, in the order write binary (version 2), open binary (version 2), then the
 * older open-binary handler. The first new handler is returned as the segment's head, and the tail
 * is kept in LastHandler so later handlers can be appended.
 */
using Welbetor.IA.Fcw;
using Welbetor.IA.Fcw.Calculations.Interfaces;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.MessageHandlers.FcwMessageHandler;

namespace Welbetor.IA.ExpandFcw.MessageHandlers.ActionHandler
{
    public class ActionHandlerCreator2 : IFcwHandlerCreator
    {
        public RequestHandler LastHandler { get; set; }

        public RequestHandler GetMessageHandler(RequestHandler requestHandler, IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
        {
            var writeBinaryMessageHandler = new WriteBinaryFileHandler2(fcwCalculations, iFcwExternalMessageHandler);
            // With a null requestHandler the new segment is not attached to anything, but it is
            // still built and returned.
            requestHandler?.SetSuccessor(writeBinaryMessageHandler);

            var openBinary2MessageHandler = new OpenBinaryFileHandler2(fcwCalculations, iFcwExternalMessageHandler);
            writeBinaryMessageHandler.SetSuccessor(openBinary2MessageHandler);

            var openBinaryMessageHandler = new OpenBinaryFileHandler(fcwCalculations, iFcwExternalMessageHandler);
            openBinary2MessageHandler.SetSuccessor(openBinaryMessageHandler);

            // Tail of this segment; a handler linked after it sees only requests that none of the
            // three claimed.
            LastHandler = openBinaryMessageHandler;
            return writeBinaryMessageHandler;
        }
    }
}
