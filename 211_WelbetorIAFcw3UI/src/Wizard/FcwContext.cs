using System.Collections.Generic;
using Welbetor.IA.Fcw.Datatypes.Actions;
using Welbetor.IA.Fcw.Interfaces;

namespace Welbetor.IA.Fcw3.UI.Wizard
{
    /// <summary>
    /// FcwContext class.
    /// </summary>
    public class FcwContext : IFcwContext
    {
        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="FcwContext"/> class.
        /// </summary>
        /// <param name="functionProvider">Function provider</param>
        /// <param name="proxyAgent">Ui Data access proxy agent</param>
        /// <param name="fcwUiFunction">Fcw user interface function.</param>
        public FcwContext(IFunctionProvider functionProvider, IUiDataAccessProxyAgent proxyAgent, IFcwUiFunction fcwUiFunction)
        {
            // None of these arguments is checked here; a null provider, agent or function is
            // stored as it is.
            this.FunctionProvider = functionProvider;
            this.UiDataAccessProxyAgent = proxyAgent;
            this.FcwUiFunction = fcwUiFunction;
        }

        /// <summary>
        /// Gets function provider
        /// </summary>
        /// <value>
        /// Function provider
        /// </value>
        public IFunctionProvider FunctionProvider
        {
            // Get-only auto-properties, so each value is fixed when the context is built and the
            // whole context can be shared between pages.
            get;
        }

        /// <summary>
        /// Gets Fcw user interface function.
        /// </summary>
        /// <value>
        /// Fcw user interface function.
        /// </value>
        public IFcwUiFunction FcwUiFunction
        {
            get;
        }

        /// <summary>
        /// Gets the culture identifier.
        /// </summary>
        /// <value>
        /// The culture identifier.
        /// </value>
        public int CultureID
        {
            // This is read from the calling thread on every access, so a page reading it off the
            // UI thread may see a different culture.
            get { return System.Threading.Thread.CurrentThread.CurrentUICulture.LCID; }
        }

        /// <summary>
        /// Gets Ui Data access proxy agent.
        /// </summary>
        /// <value>
        /// Ui Data access proxy agent.
        /// </value>
        public IUiDataAccessProxyAgent UiDataAccessProxyAgent
        {
            get;
        }

        /// <summary>
        /// Set applications custom actions
        /// </summary>
        /// <param name="customActions">Fcw application specify action item.</param>
        public void SetCustomActions(IEnumerable<FcwApplicationSpecificActionItem> customActions)
        {
        }

        /// <summary>
        /// Set standard actions
        /// </summary>
        /// <param name="standardActions">Standard action item.</param>
        public void SetStandardActions(IEnumerable<FcwStandardActionItem> standardActions)
        {
        }
    }
}
