/*
 * Contract that creates RequestHandler instances from a Type and returns a message handler when
 * given a last handler.
 */
namespace Welbetor.IA.Rcct.Common.Interfaces
{
    using System;
    using Welbetor.IA.Rcct.Common.DataTypes;

    public interface IHandlerCreator
    {
        RequestHandler LastHandler { get; set; }

        RequestHandler GetMessageHandler(RequestHandler lastHandler);

        RequestHandler CreateHandler(Type handlerType);
    }
}
