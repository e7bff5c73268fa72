/*
 * Adds a two-link setup mode segment to the handler chain, with the getter first and then the
 * setter, so a request that the getter does not match is tried against the setter.
 */
using Welbetor.IA.Fcw.Calculations.Interfaces;
using Welbetor.IA.Fcw.Interfaces;

namespace Welbetor.IA.Fcw.MessageHandlers.SetupModeHander
{
    public class SetupModeHandlerCreator : IFcwHandlerCreator
    {
        private FcwMessageHandler.RequestHandler lastHandler;

        public FcwMessageHandler.RequestHandler LastHandler
        {
            get { return lastHandler; }
            set { lastHandler = value; }
        }

        public FcwMessageHandler.RequestHandler GetMessageHandler(FcwMessageHandler.RequestHandler requestHandler, IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
        {
            var getSetupModeInfoHandler = new GetSetupModeHandler(fcwCalculations, iFcwExternalMessageHandler);
            if (requestHandler != null)
            {
                requestHandler.SetSuccessor(getSetupModeInfoHandler);
            }
            var setSetupModeInfoHandler = new SetSetupModeInfoHandler(fcwCalculations, iFcwExternalMessageHandler);
            getSetupModeInfoHandler.SetSuccessor(setSetupModeInfoHandler);
            // The setter is the tail, so it is recorded for the next creator to attach to, while
            // the getter is returned as the head.
            LastHandler = setSetupModeInfoHandler;
            return getSetupModeInfoHandler;
        }
    }
}
