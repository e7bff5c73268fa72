/*
 * Locates and loads plug-in assemblies from one fixed directory, the one PathUtil builds under the
 * 32-bit Program Files folder. OnAssemblyResolve has the shape of an AppDomain.AssemblyResolve
 * handler: it turns a requested assembly name into a file name in that directory and loads that
 * file if it exists. GetUiInstance and GetCalculationInstance load the UI and calculation
 * assemblies from their PathUtil paths, create a type named by a PathUtil constant through
 * reflection, and cast it to the expected interface. Each method returns null when its file does
 * not exist.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using Welbetor.IA.Dyf.Fcw.Interfaces;
using Welbetor.IA.Dyf.Fcw.Calculations.Interfaces;

namespace Welbetor.IA.Dyf.Fcw.Common.Utility
{
    /// <summary>
    /// Helper class for loading assemblies.
    /// </summary>
    public static class AssemblyUtil
    {
        #region Methods

        /// <summary>
        /// Occurs when the resolution of an assembly fails.
        /// </summary>
        public static Assembly OnAssemblyResolve(object sender, ResolveEventArgs args)
        {
            #region Initialize
            if (args == null)
            {
                throw new ArgumentNullException("args");
            }

            Assembly assembly = null;

            int commaIndex = args.Name.IndexOf(',');
            string name = commaIndex < 0 ? args.Name : args.Name.Substring(0, commaIndex);

            if (args.Name.StartsWith(name, StringComparison.OrdinalIgnoreCase))
            {
                string assemblyName = string.Format(CultureInfo.CurrentCulture, "{0}.dll", name);

                string filePath = Path.Combine(PathUtil.GetCommonFilesPath(), assemblyName);

                if (File.Exists(filePath))
                {
                    assembly = Assembly.LoadFrom(filePath);
                }
            }

            return assembly;
            #endregion
        }

        /// <summary>
        /// Get ui instance.
        /// </summary>
        /// <param name="uiDataAccessProxyAgent"> uiDataAccessProxyAgent.</param>
        /// <param name="fcwUiFunction"> fcwUiFunction.</param>
        /// <returns>UserControl instance.</returns>
        public static IUiUserControlAgent GetUiInstance(IUiDataAccessProxyAgent uiDataAccessProxyAgent, IFcwUiFunction fcwUiFunction)
        {
            string instance = PathUtil.GetFcwUiPath();
            if (File.Exists(instance))
            {
                Assembly uiAssembly = Assembly.LoadFrom(instance);
                Type t = uiAssembly.GetType(PathUtil.FCW_UI_AGENT);
                // Order matters: the type needs a public constructor that takes the proxy agent
                // first, then the UI function.
                object[] parametes = {
                    uiDataAccessProxyAgent,
                    fcwUiFunction,
                };
                // The as cast yields null if the created object does not implement
                // IUiUserControlAgent.
                return Activator.CreateInstance(t, parametes) as IUiUserControlAgent;
            }
            return null;
        }

        /// <summary>
        /// Get calc instance.
        /// </summary>
        /// <returns>IFcwCalculations</returns>
        public static IFcwCalculations GetCalculationInstance()
        {
            string instance = PathUtil.GetFcwCalculationPath();
            if (File.Exists(instance))
            {
                Assembly uiAssembly = Assembly.LoadFrom(instance);
                Type t = uiAssembly.GetType(PathUtil.FCW_CALC_TYPE);
                // Uses the type's public parameterless constructor.
                return Activator.CreateInstance(t) as IFcwCalculations;
            }
            return null;
        }

        #endregion

    }

}
