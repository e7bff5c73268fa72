/*
 * Keeps one process-wide registry of FunctionProvider objects, created lazily through Instance.
 * Callers use it to tell every registered provider to raise its function-changed event. Providers
 * are added and removed through the exposed list itself.
 */
using System;
using System.Collections.Generic;

namespace Welbetor.IA.DRS.UI
{
    /// <summary>
    /// Manage all the instances of function providers.
    /// </summary>
    internal class FunctionProviderManager
    {
        #region Properties

        public List<FunctionProvider> FunctionProviders
        {
            get
            {
                return functionProviders;
            }
        }

        private List<FunctionProvider> functionProviders = new List<FunctionProvider>();

        private static FunctionProviderManager instance;
        /// <summary>
        /// The instance is created on the first read of this property. The private constructor
        /// makes this property the only way to get the manager.
        /// </summary>
        public static FunctionProviderManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new FunctionProviderManager();
                }
                return instance;
            }
        }

        #endregion Properties

        #region Initialization

        private FunctionProviderManager()
        {

        }

        #endregion Initialization

        #region Common
        public void RaiseOnFunctionChangedEvents()
        {
            try
            {
                // An exception from any provider ends the loop and is caught and discarded, so
                // providers later in the list are not reached.
                foreach(FunctionProvider provider in this.FunctionProviders)
                {
                    provider.RaiseOnFunctionChangedEvent();
                }
            }
            catch (Exception)
            { 
            }
        }
        #endregion Common
    }
}
