using Welbetor.IA.Dtm.AdvanceFunction.Interface;

namespace Welbetor.IA.Dtm.Fcw.Functions.DtmMessageHandlers
{
    /// <summary>
    /// Responsible for creating the chain of DTM message processing.
    /// </summary>
    public class DtmHandlerCreator : IDtmHandlerCreator
    {
        #region - LastHandler

        /// <summary>
        /// This is only stored here. GetMessageHandler neither reads nor sets it.
        /// </summary>
        private DtmRequestHandler lastHandler;

        /// <summary>
        /// Gets or sets the last handler in the chain.
        /// </summary>
        /// <value>
        /// The last handler in the chain.
        /// </value>
        public DtmRequestHandler LastHandler
        {
            get
            {
                return lastHandler;
            }

            set
            {
                lastHandler = value;
            }
        }
        #endregion

        /// <summary>
        /// Gets the DTM request message handler.
        /// </summary>
        /// <param name="requestHandler">DTM request message handler </param>
        /// <param name="iFunctionAdaptor">Instance of function adaptor</param>
        /// <returns>The DTM request message handler. </returns>
        public DtmRequestHandler GetMessageHandler(DtmRequestHandler requestHandler, IFunctionAdaptor iFunctionAdaptor)
        {
            // The order of the links fixes the dispatch order. Each handler takes its own message
            // type and passes any other type down, from units through data to save.
            var getUnitsHandler = new GetUnitsHandler(iFunctionAdaptor);

            // A given handler is linked in front of the new chain. The returned head is still the
            // units handler, so a caller that passes one must keep its own reference to reach it.
            if (requestHandler != null)
            {
                requestHandler.SetSuccessor(getUnitsHandler);
            }

            var getDataHandler = new GetDataHandler(iFunctionAdaptor);
            getUnitsHandler.SetSuccessor(getDataHandler);

            var saveDataHandler = new SaveDataHandler(iFunctionAdaptor);
            getDataHandler.SetSuccessor(saveDataHandler);

            // Save has no successor, so a request type that no handler takes ends as a null
            // response.
            return getUnitsHandler;
        }
    }
}
