/*
 * Appends four setup handlers to the chain after the given handler, in the order get flow
 * coefficient, get gas expansion, set gas expansion, set flow coefficient. The first of them is
 * returned as the segment's head, and the set-flow-coefficient handler is stored in LastHandler as
 * its tail. Every handler gets the same calculation object and external message handler, so reads
 * and writes all go through one object.
 */
using Welbetor.IA.Fcw;
using Welbetor.IA.Fcw.Calculations.Interfaces;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.MessageHandlers.FcwMessageHandler;

namespace Welbetor.IA.ExpandFcw.MessageHandlers.FlowCoefficientAndGasExpansionSetupHandler
{
    public class FlowCoefficientAndGasExpansionSetupHandlerCreator : IFcwHandlerCreator
    {
        public RequestHandler LastHandler { get; set; }

        public RequestHandler GetMessageHandler(RequestHandler requestHandler, IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
        {
            var getFlowCoefficientSetupInfoHandler = new GetFlowCoefficientSetupInfoHandler(fcwCalculations, iFcwExternalMessageHandler);
            // A null predecessor leaves this segment unattached, but it is still returned.
            requestHandler?.SetSuccessor(getFlowCoefficientSetupInfoHandler);

            var getGasExpansionSetupInfoHandler = new GetGasExpansionSetupInfoHandler(fcwCalculations, iFcwExternalMessageHandler);
            getFlowCoefficientSetupInfoHandler.SetSuccessor(getGasExpansionSetupInfoHandler);

            var setGasExpansionSetupInfoHandler = new SetGasExpansionInfoHandler(fcwCalculations, iFcwExternalMessageHandler);
            getGasExpansionSetupInfoHandler.SetSuccessor(setGasExpansionSetupInfoHandler);

            var setFlowCoefficientSetupInfoHandler = new SetFlowCoefficientSetupInfoHandler(fcwCalculations, iFcwExternalMessageHandler);
            setGasExpansionSetupInfoHandler.SetSuccessor(setFlowCoefficientSetupInfoHandler);

            LastHandler = setFlowCoefficientSetupInfoHandler;
            return getFlowCoefficientSetupInfoHandler;
        }
    }
}
