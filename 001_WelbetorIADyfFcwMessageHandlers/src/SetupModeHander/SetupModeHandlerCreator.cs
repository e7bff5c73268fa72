/*
 * Builds the setup mode section of the handler chain: a getter link followed by a setter link. The
 * getter is appended to the given handler when there is one and is returned as the section's head.
 * The setter becomes LastHandler, where a following creator can attach.
 */
using Welbetor.IA.Dyf.Fcw.MessageHandlers.FcwMessageHandler;
using Welbetor.IA.Dyf.Fcw.Calculations.Interfaces;
using Welbetor.IA.Dyf.Fcw.Interfaces;

namespace Welbetor.IA.Dyf.Fcw.MessageHandlers.SetupModeHander
{
    public class SetupModeHandlerCreator : IFcwHandlerCreator
    {
        RequestHandler lastHandler = null;

        public RequestHandler LastHandler
        {
            get { return lastHandler; }
            set { lastHandler = value; }
        }

        public RequestHandler GetMessageHandler(RequestHandler requestHandler,  IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
        {

            GetSetupModeHandler getSetupModeHandler = new GetSetupModeHandler(fcwCalculations, iFcwExternalMessageHandler);
            // This step is skipped for a null requestHandler, which makes this section the start
            // of a chain.
            if (requestHandler != null)
                requestHandler.SetSuccessor(getSetupModeHandler);

            SetSetupModeInfoHandler setSetupModeHandler = new SetSetupModeInfoHandler(fcwCalculations, iFcwExternalMessageHandler);
            getSetupModeHandler.SetSuccessor(setSetupModeHandler);

            LastHandler = setSetupModeHandler;

            return getSetupModeHandler;

        }
        
    }
}
