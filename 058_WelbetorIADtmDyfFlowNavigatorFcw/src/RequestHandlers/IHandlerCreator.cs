/*
 * Declares how a handler chain is created and linked behind an existing handler.
 */
namespace Welbetor.IA.Dtm.Dyf.FlowNavigator.Fcw.FF.RequestHandlers
{
    interface IHandlerCreator
    {
        RequestHandler GetMessageHandler(RequestHandler requestHandler);
    }
}
