/*
 * Contract for building the DTM request-handler chain over a function adaptor, optionally linked
 * after an existing handler.
 */
namespace Welbetor.IA.Dtm.Fcw3.Functions
{
    using Welbetor.IA.Dtm.AdvanceFunction.Interface;
    using Welbetor.IA.Dtm.Fcw3.Functions.DtmMessageHandlers;

    /// <summary>
    /// Interface class Dtm creator.
    /// </summary>
    public interface IDtmHandlerCreator
    {
        DtmRequestHandler LastHandler { get; set; }

        DtmRequestHandler GetMessageHandler(DtmRequestHandler lastHandler, IFunctionAdaptor functionAdaptor);
    }
}
