/*
 * Abstract base from which the standard and advanced concentration handlers derive; it adds no
 * members to RequestHandler.
 */
using Welbetor.IA.Rcct.Common.DataTypes;

namespace Welbetor.IA.Rcct4.Handler.Concentration
{
    public abstract class RcctRequestHandler : RequestHandler
    {
        protected RcctRequestHandler()
        {
        }
    }
}
