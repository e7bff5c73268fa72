using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.UI.Interface;

namespace Welbetor.IA.SELVATRA.Verification.UI
{
    /// <summary>
    /// Process-wide relay for the wizard page that currently owns the action buttons: it follows
    /// the page's OnFunctionChanged and republishes its action lists to its own subscribers.
    /// </summary>
    public class FunctionProvider
    {
        public static FunctionProvider Instance { get; private set; }

        static FunctionProvider()
        {
            Instance = new FunctionProvider();
        }

        private FunctionProvider()
        {
            handler = (s, e) =>
            {
                if (OnFunctionChanged != null)
                {
                    OnFunctionChanged(s, e);
                }
            };
        }

        private readonly FunctionChangedEventHandler handler;
        private IFunctionProvider functionProvider;

        /// <summary>
        /// The page whose actions are shown now, or null.
        /// </summary>
        public IFunctionProvider CurrentFunctionProvider
        {
            get { return functionProvider; }
        }

        public event FunctionChangedEventHandler OnFunctionChanged;

        /// <summary>
        /// Moves the relay to the given page (detaching the previous one) and publishes its
        /// current action lists at once; null only detaches.
        /// </summary>
        public static void FunctionProviderChanged(IFunctionProvider functionProvider)
        {
            var instance = Instance;
            if (instance.functionProvider != null)
            {
                instance.functionProvider.OnFunctionChanged -= instance.handler;
            }
            instance.functionProvider = functionProvider;
            if (functionProvider != null)
            {
                functionProvider.OnFunctionChanged += instance.handler;
                instance.handler(functionProvider,
                    new FunctionChangedEventArgs(functionProvider.StandardActions, functionProvider.CustomActions));
            }
        }
    }
}
