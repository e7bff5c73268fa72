/*
 * Contract for a builder of one chain segment: it receives the previous tail, returns the new head
 * and exposes the new tail through LastHandler.
 */
using Welbetor.IA.Fcw.Calculations.Interfaces;
using Welbetor.IA.Fcw.Interfaces;
using FcwMessageHandler = Welbetor.IA.Fcw.MessageHandlers.FcwMessageHandler;

namespace Welbetor.IA.Fcw
{
    public interface IFcwHandlerCreator
    {
        FcwMessageHandler.RequestHandler LastHandler { get; set; }
        FcwMessageHandler.RequestHandler GetMessageHandler(FcwMessageHandler.RequestHandler lastHandler, IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler);
    }
}
