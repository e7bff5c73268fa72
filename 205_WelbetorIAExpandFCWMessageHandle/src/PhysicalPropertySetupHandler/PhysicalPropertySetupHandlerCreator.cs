/*
 * Creates a one-handler segment holding the validating physical-property set handler. It links
 * that handler after the given handler when one is provided and reports it as both the returned
 * head and LastHandler.
 */
using Welbetor.IA.Fcw;
using Welbetor.IA.Fcw.Calculations.Interfaces;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.MessageHandlers.FcwMessageHandler;

namespace Welbetor.IA.ExpandFcw.MessageHandlers.PhysicalPropertySetupHandler
{
    public class PhysicalPropertySetupHandlerCreator : IFcwHandlerCreator
    {
        public RequestHandler LastHandler { get; set; }

        public RequestHandler GetMessageHandler(RequestHandler requestHandler, IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
        {
            SetPhysicalPropertySetupInfoWithValidationHandler setPhysicalPropertySetupInfoHandler = new SetPhysicalPropertySetupInfoWithValidationHandler(fcwCalculations, iFcwExternalMessageHandler);

            if (requestHandler != null)
            {
                requestHandler.SetSuccessor(setPhysicalPropertySetupInfoHandler);
            }

            // Head and tail are the same object, so the next creator's handler is linked directly
            // after this one.
            this.LastHandler = setPhysicalPropertySetupInfoHandler;

            return setPhysicalPropertySetupInfoHandler;
        }
    }
}
