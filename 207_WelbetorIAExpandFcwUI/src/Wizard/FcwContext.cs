using System.Collections.Generic;
using System.Threading;
using Welbetor.IA.Fcw.Datatypes.Actions;
using Welbetor.IA.Fcw.Interfaces;

namespace Welbetor.IA.ExpandFcw.UI.Wizard
{
    /// <summary>
    /// Fcw context
    /// </summary>
    public class FcwContext : IFcwContext
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="functionProvider">the FunctionProvider object</param>
        /// <param name="proxyAgent">the IUiDataAccessProxyAgent object</param>
        /// <param name="fcwUiFunction">the IFcwUiFunction</param>
        public FcwContext(IFunctionProvider functionProvider, IUiDataAccessProxyAgent proxyAgent, IFcwUiFunction fcwUiFunction)
        {
            // The three services are stored as given, with no null checks, and cannot be replaced
            // after construction.
            this.FunctionProvider = functionProvider;
            this.UiDataAccessProxyAgent = proxyAgent;
            this.FcwUiFunction = fcwUiFunction;
        }

        /// <summary>
        /// Gets the <see cref="IFunctionProvider" />
        /// </summary>
        public IFunctionProvider FunctionProvider { get; private set; }

        /// <summary>
        /// Gets the FcwUiFunction
        /// </summary>
        public IFcwUiFunction FcwUiFunction { get; private set; }

        /// <summary>
        /// Gets the CultureID
        /// </summary>
        public int CultureID
        {
            // Read on every access rather than cached, so it follows the UI culture of the calling
            // thread; a call from a thread with another culture gives that thread's LCID.
            get
            {
                return Thread.CurrentThread.CurrentUICulture.LCID;
            }
        }

        /// <summary>
        /// Sets the custom actions
        /// </summary>
        /// <param name="customActions">the custom action items</param>
        public void SetCustomActions(IEnumerable<FcwApplicationSpecificActionItem> customActions)
        {
            //action items are currently unused in flow navigator.
        }

        /// <summary>
        /// Sets the standard actions
        /// </summary>
        /// <param name="standardActions">the standard action items</param>
        public void SetStandardActions(IEnumerable<FcwStandardActionItem> standardActions)
        {
            //action items are currently unused in flow navigator.
        }

        /// <summary>
        /// Gets the UiDataAccessProxyAgent
        /// </summary>
        public IUiDataAccessProxyAgent UiDataAccessProxyAgent { get; private set; }
    }
}
