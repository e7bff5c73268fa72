/*
 * Builds the mode-selection segment of the handler chain: a get handler followed by a set handler,
 * both sharing the given calculations object and external message handler. The get handler is
 * linked after the passed-in handler when one is given and is returned as the segment head.
 * LastHandler records the set handler, so the next creator can append its own handlers after it.
 */
using Welbetor.IA.Fcw;
using Welbetor.IA.Fcw.Calculations.Interfaces;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.MessageHandlers.FcwMessageHandler;

namespace Welbetor.IA.ExpandFcw.MessageHandlers.ModeSelectionSetupHandler
{
    public class ModeSelectionSetupHandlerCreator : IFcwHandlerCreator
    {
        /// <summary>
        /// Null until GetMessageHandler has run; afterwards it holds the set handler, which has no
        /// successor yet.
        /// </summary>
        public RequestHandler LastHandler { get; set; }

        public RequestHandler GetMessageHandler(RequestHandler requestHandler, IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
        {
            GetModeSelectionInfoHandler getModeSelectionInfoHandler = new GetModeSelectionInfoHandler(fcwCalculations, iFcwExternalMessageHandler);

            if (requestHandler != null)
            {
                requestHandler.SetSuccessor(getModeSelectionInfoHandler);
            }

            SetModeSelectionInfoHandler setModeSelectionInfoHandler = new SetModeSelectionInfoHandler(fcwCalculations, iFcwExternalMessageHandler);
            getModeSelectionInfoHandler.SetSuccessor(setModeSelectionInfoHandler);

            this.LastHandler = setModeSelectionInfoHandler;

            return getModeSelectionInfoHandler;
        }
    }
}
