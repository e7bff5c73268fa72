/*
 * Contract for creators that append a section of request handlers to a chain and expose the
 * section's last link for the next creator.
 */
using Welbetor.IA.Dyf.Fcw.MessageHandlers.FcwMessageHandler;
using Welbetor.IA.Dyf.Fcw.Calculations.Interfaces;

namespace Welbetor.IA.Dyf.Fcw
{
    public interface IFcwHandlerCreator
    {
        RequestHandler LastHandler { get; set; }
        RequestHandler GetMessageHandler(RequestHandler lastHandler, IFcwCalculations fcwCalculations, Interfaces.IFcwExternalMessageHandler iFcwExternalMessageHandler);
    }
}
