using System;
using System.Globalization;
using System.IO;
using System.Reflection;

using Welbetor.IA.Ofc.Interfaces;

namespace Welbetor.IA.Ofc.Common.Utility
{
    /// <summary>
    /// Utility for Assembly operation
    /// </summary>
    public static class AssemblyUtil
    {
        #region Delegate

        /// <summary>
        /// Handling problems that occur when loading an assembly when the runtime fails to bind the assembly reference.
        /// As a result of handling the AssemblyResolve event, the common assemblies are loaded.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="args">
        /// Contains the name of the assembly that could not be resolved, along with any additional information supplied by the loader.
        /// </param>
        /// <returns>
        /// Return the Assembly that the specified Assembly name as a result of handling the event.
        /// </returns>
        public static Assembly OnAssemblyResolve(object sender, ResolveEventArgs args)
        {
            // Stays null unless a matching DLL is found, so returning null lets the runtime try
            // other resolve handlers or fail as usual.
            Assembly resolvedAssembly = null;
            if (args != null)
            {
                // Parse name from resolve event arguments
                int commaIndex = args.Name.IndexOf(',');
                string name = commaIndex < 0 ? args.Name : args.Name.Substring(0, commaIndex);
                // The name is always a prefix of args.Name, so this check always passes.
                if (args.Name.StartsWith(name, StringComparison.OrdinalIgnoreCase))
                {
                    // Common Assemblies
                    string loadAssemblyFileName = string.Format(
                        CultureInfo.InvariantCulture,
                        "{0}.dll",
                        name);
                    // Only the shared install folder is searched, so an assembly placed next to
                    // the executable is not found by this handler.
                    string loadAssemblyFilePath = Path.Combine(PathUtil.LoadCommonFilesPath(), loadAssemblyFileName);
                    if (File.Exists(loadAssemblyFilePath))
                    {
                        // LoadFrom uses the load-from context, so a later load of the same file by
                        // path returns this same assembly.
                        resolvedAssembly = Assembly.LoadFrom(loadAssemblyFilePath);
                    }
                }
            }

            return resolvedAssembly;
        }
        #endregion

        /// <summary>
        /// Get UI User Control Agent object.
        /// </summary>
        /// <param name="uiDataAccessProxyAgent">UI Data Access Proxy Agent object that is used to DTM Data Access Proxy.</param>
        /// <param name="fcwUiFunction">FCW UI Function object that is used to UI Data Access.</param>
        /// <returns>UI User Control Agent object, or null if the UI assembly does not exist.</returns>
        public static IUiUserControlAgent GetUiInstance(IUiDataAccessProxyAgent uiDataAccessProxyAgent, IOfcUiFunction fcwUiFunction)
        {
            // Get UI Assembly object
            string uiPath = PathUtil.LoadOfcUiPath();
            if (File.Exists(uiPath))
            {
                // The file is only checked for existence; a file that cannot be loaded throws here
                // instead of returning null.
                Assembly uiAssembly = Assembly.LoadFrom(uiPath);
                // Returns null when the type name is absent, and CreateInstance then throws
                // ArgumentNullException.
                Type uiAgentType = uiAssembly.GetType(PathUtil.OFC_UI_AGENT);
                // The agent type needs a public constructor that takes the proxy agent and the UI
                // function in this order; a type that does not implement IUiUserControlAgent
                // yields null.
                IUiUserControlAgent uiAgent = Activator.CreateInstance(
                    uiAgentType,
                    uiDataAccessProxyAgent,
                    fcwUiFunction) as IUiUserControlAgent;

                return uiAgent;
            }

            return null;
        }
    }
}
