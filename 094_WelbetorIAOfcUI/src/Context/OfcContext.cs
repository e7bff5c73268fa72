/*
 * Bundles the data access proxy agent and the UI function given to the constructor and hands each
 * back through a read-only property. Both references are stored as given, including null, and are
 * never replaced afterwards.
 */
namespace Welbetor.IA.Ofc.UI.Context
{
    using Welbetor.IA.Ofc.Interfaces;

 /// <summary>
 /// Ofc Context.
 /// </summary>
    public class OfcContext : IOfcContext
    {
        private IUiDataAccessProxyAgent proxyAgent;
        private IOfcUiFunction ofcUiFunction;

        public OfcContext(IUiDataAccessProxyAgent proxyAgent, IOfcUiFunction ofcUiFunction)
        {
            this.proxyAgent = proxyAgent;
            this.ofcUiFunction = ofcUiFunction;
        }

        public IUiDataAccessProxyAgent UiDataAccessProxyAgent
        {
            get
            {
                return proxyAgent;
            }
        }

        public IOfcUiFunction OfcUiFunction
        {
            get
            {
                return ofcUiFunction;
            }
        }
    }
}
