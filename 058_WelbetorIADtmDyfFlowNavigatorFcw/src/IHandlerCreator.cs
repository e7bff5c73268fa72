using Welbetor.IA.Dtm.Dyf.FlowNavigator.Fcw.FF.RequestHandlers;

namespace Welbetor.IA.Dtm.Dyf.FlowNavigator.Fcw.FF
{
    /// <summary>
    /// Interface that creates the Response message handers
    /// </summary>
    public interface IHandlerCreator
    {
        /// <summary>
        /// Gets or sets response handler
        /// </summary>
        RequestHandler LastHandler { get; set; }

        /// <summary>
        /// Invoke response handler action
        /// </summary>
        /// <param name="lastHandler">chanin of responsibility variable</param>
        /// <returns>return last response handler</returns>
        RequestHandler GetMessageHandler(RequestHandler lastHandler);
    }
}
