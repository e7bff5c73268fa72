/*
 * Builds the fixed handler chain of units, then data, then save handlers, all sharing the same
 * function adaptor, and returns its head.
 */
namespace Welbetor.IA.Dtm.Fcw3.Functions.DtmMessageHandlers
{
    using Welbetor.IA.Dtm.AdvanceFunction.Interface;

    /// <summary>
    /// DtmHandlerCreator.
    /// </summary>
    public class DtmHandlerCreator : IDtmHandlerCreator
    {
        public DtmRequestHandler LastHandler { get; set; }

        /// <summary>
        /// Returns the handler instance.
        /// </summary>
        /// <param name="requestHandler">DtmRequestHandler.</param>
        /// <param name="iFunctionAdaptor">IFunctionAdaptor.</param>
        /// <returns>DtmRequestHandler.</returns>
        public DtmRequestHandler GetMessageHandler(DtmRequestHandler requestHandler, IFunctionAdaptor iFunctionAdaptor)
        {
            GetUnitsHandler getunitsHandler = new GetUnitsHandler(iFunctionAdaptor);
            // A handler supplied by the caller is linked in front, with the units handler as its
            // successor, yet the units handler is still what is returned, not the supplied one.
            if (requestHandler != null)
            {
                requestHandler.SetSuccessor(getunitsHandler);
            }

            GetDataHandler getDataHandler = new GetDataHandler(iFunctionAdaptor);
            getunitsHandler.SetSuccessor(getDataHandler);

            var saveDataHandler = new SaveDataHandler(iFunctionAdaptor);
            getDataHandler.SetSuccessor(saveDataHandler);

            return getunitsHandler;
        }
    }
}
