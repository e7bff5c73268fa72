/*
 * Keeps the function provider, UI data-access proxy agent and FCW UI function passed to the
 * constructor, and exposes the proxy agent, the UI function and the current thread's culture
 * identifier through its IFcwContext members.
 */
using System.Collections.Generic;
using Welbetor.IA.Fcw.Datatypes.Actions;
using Welbetor.IA.Fcw.Interfaces;

namespace Welbetor.IA.Fcw.UI.Wizard
{
    public class FcwContext : IFcwContext
    {
        private IFunctionProvider functionProvider;
        private IUiDataAccessProxyAgent proxyAgent;
        private IFcwUiFunction fcwUiFunction;

        public FcwContext(IFunctionProvider functionProvider, IUiDataAccessProxyAgent proxyAgent, IFcwUiFunction fcwUiFunction)
        {
            this.functionProvider = functionProvider;

            this.proxyAgent = proxyAgent;

            this.fcwUiFunction = fcwUiFunction;
        }

        public IUiDataAccessProxyAgent UiDataAccessProxyAgent
        {
            get { return proxyAgent; }
        }

        public void SetCustomActions(IEnumerable<FcwApplicationSpecificActionItem> customActions)
        {

        }

        public void SetStandardActions(IEnumerable<FcwStandardActionItem> standardActions)
        {
        }

        public IFcwUiFunction FcwUiFunction
        {
            get { return fcwUiFunction; }
        }

        /// <summary>
        /// Read fresh on every access from the calling thread's current culture, so it can differ
        /// between threads or after that culture changes; an en-US culture gives 1033.
        /// </summary>
        public int CultureID
        {
            get { return System.Threading.Thread.CurrentThread.CurrentCulture.LCID; }
        }
    }
}
