using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Dtm.Fcw.Functions.DtmMessageHandlers;

namespace Welbetor.IA.Dtm.Fcw.Functions
{
   /// <summary>
   /// Handles creating chain of DTM message processing
   /// </summary>
   public interface IDtmHandlerCreator
   {
      /// <summary>
      /// Gets or sets the last handler in the chain.
      /// </summary>
      DtmRequestHandler LastHandler { get; set; }

      /// <summary>
      /// Gets the DTM request message handler.
      /// </summary>
      /// <param name="lastHandler">Last DTM request message handler </param>
       /// <param name="functionAdaptor">Instance of function adaptor</param>
      /// <returns>The DTM request message handler. </returns>
      DtmRequestHandler GetMessageHandler(DtmRequestHandler lastHandler, IFunctionAdaptor functionAdaptor);
   }
}
