namespace Welbetor.IA.Dyf.Fcw.UI.Wizard
{
    using System.Collections.Generic;
    using System.Threading;
    using System.Windows;
    using Welbetor.IA.Dyf.Fcw.Datatypes.Actions;
    using Welbetor.IA.Dyf.Fcw.Interfaces;

    /// <summary>
    /// Fcw Context
    /// </summary>
    public class FcwContext : Welbetor.IA.Dyf.Fcw.Interfaces.IFcwContext
    {
        /// <summary>
        /// Function Provider
        /// </summary>
        private IFunctionProvider functionProvider;

        /// <summary>
        /// DataAccessProxyAgent
        /// </summary>
        private IUiDataAccessProxyAgent proxyAgent;

        /// <summary>
        /// Fcw UI Function
        /// </summary>
        private IFcwUiFunction fcwUiFunction;

        /// <summary>
        /// Initializes a new instance of the FcwContext class.
        /// </summary>
        /// <param name="functionProvider">Function Provider</param>
        /// <param name="proxyAgent">Data Access Proxy Agent</param>
        /// <param name="fcwUiFunction">Fcw Ui Function</param>
        public FcwContext(IFunctionProvider functionProvider, IUiDataAccessProxyAgent proxyAgent, IFcwUiFunction fcwUiFunction)
        {
            this.functionProvider = functionProvider;
            this.proxyAgent = proxyAgent;
            this.fcwUiFunction = fcwUiFunction;
        }

        /// <summary>
        /// Gets UiDataAccessProxyAgent
        /// </summary>
        public IUiDataAccessProxyAgent UiDataAccessProxyAgent
        {
            get
            {
                return this.proxyAgent;
            }
        }

        /// <summary>
        /// Setting Application Specific Action
        /// </summary>
        /// <param name="customActions">application action items</param>
        public void SetCustomActions(IEnumerable<FcwApplicationSpecificActionItem> customActions)
        {
        }

        /// <summary>
        /// Setting Standard Action
        /// </summary>
        /// <param name="standardActions">standard action items</param>
        public void SetStandardActions(IEnumerable<FcwStandardActionItem> standardActions)
        {
        }

        /// <summary>
        /// Gets FcwUiFunction
        /// </summary>
        public IFcwUiFunction FcwUiFunction
        {
            get
            {
                return this.fcwUiFunction;
            }
        }

        /// <summary>
        /// Gets CultureID
        /// </summary>
        public int CultureID
        {
            get
            {
                // Read on every call from the calling thread's culture. Calls from different
                // threads can therefore return different IDs, and a culture change takes effect
                // immediately.
                return Thread.CurrentThread.CurrentCulture.LCID;
            }
        }
    }
}
