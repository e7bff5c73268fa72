#region Using Directives
using System;
using System.Reflection;
using Welbetor.IA.Fcw.Calculations.Interfaces;
using Welbetor.IA.Fcw.Interfaces;
#endregion Using Directives

namespace Welbetor.IA.Fcw.Common.Utility
{
    /// <summary>
    /// Assembly Utility.
    /// </summary>
    public static class AssemblyUtil
    {
        /// <summary>
        /// Event to OnAssemblyResolve when there is unresolved assembly being referred.
        /// </summary>
        public static Assembly OnAssemblyResolve(object sender, ResolveEventArgs args)
        {
            // The resolver is attached to an AppDomain event, so a null argument is reported at
            // once rather than failing further down.
            if (args == null)
            {
                throw new ArgumentNullException("args");
            }

            string assemblyNameRequest = args.Name.IndexOf(',') < 0 ? args.Name : args.Name.Substring(0, args.Name.IndexOf(','));

            if (args.Name.StartsWith(assemblyNameRequest, StringComparison.OrdinalIgnoreCase))
            {
                string assemblyDll = string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}.dll", assemblyNameRequest);
                // Dependencies are looked up only in the shared install folder, never next to the
                // running executable.
                string assemblyPath = System.IO.Path.Combine(PathUtil.GetCommonFilesPath(), assemblyDll);

                if (System.IO.File.Exists(assemblyPath))
                {
                    return Assembly.LoadFrom(assemblyPath);
                }
            }

            // Returning null lets the runtime go on with its normal failure for an assembly it
            // cannot find.
            return null;
        }

        /// <summary>
        /// Gets the Fcw UiUserControlAgent Instance from Welbetor.IA.Fcw.Ui Assembly.
        /// </summary>
        /// <returns> Instance of IUiUserControlAgent. </returns>
        public static IUiUserControlAgent GetUiInstance(IUiDataAccessProxyAgent uiDataAccessProxyAgent, IFcwUiFunction fcwUiFunction)
        {
            string uiDll = PathUtil.GetFcwUiPath();

            // A missing UI assembly gives null rather than an exception, so callers must check the
            // result.
            if (System.IO.File.Exists(uiDll))
            {
                Assembly fcwuiInstance = Assembly.LoadFrom(uiDll);
                // The type needs a constructor taking exactly these two arguments. The "as" cast
                // gives null if the type does not implement IUiUserControlAgent.
                return Activator.CreateInstance(fcwuiInstance.GetType(PathUtil.FCW_UI_AGENT), uiDataAccessProxyAgent, fcwUiFunction) as IUiUserControlAgent;
            }

            return null;
        }

        /// <summary>
        /// Gets the Fcw Calculations Instance from Welbetor.IA.Fcw.Calculations Assembly.
        /// </summary>
        /// <returns> Instance of IFcwCalculations. </returns>
        public static IFcwCalculations GetCalculationInstance()
        {
            string measurementDll = PathUtil.GetFcwCalculationPath();

            // A missing calculation assembly gives null, so callers must check the result.
            if (System.IO.File.Exists(measurementDll))
            {
                Assembly fcwCalculationaInstance = Assembly.LoadFrom(measurementDll);
                // Needs a public parameterless constructor. GetType gives null if FCW_CALC_TYPE is
                // not in the assembly.
                return Activator.CreateInstance(fcwCalculationaInstance.GetType(PathUtil.FCW_CALC_TYPE)) as IFcwCalculations;
            }

            return null;
        }

        /// <summary>
        /// Gets the ExpandFcw UiUserControlAgent Instance from the compatibility gateway UI Assembly.
        /// </summary>
        /// <returns> Instance of IUiUserControlAgent. </returns>
        public static IUiUserControlAgent GetUiInstance2(IUiDataAccessProxyAgent uiDataAccessProxyAgent, IFcwUiFunction fcwUiFunction)
        {
            string uiDll = PathUtil2.GetFcwUiPath();

            // As GetUiInstance: a missing UI assembly gives null.
            if (System.IO.File.Exists(uiDll))
            {
                Assembly fcwuiInstance = Assembly.LoadFrom(uiDll);
                return Activator.CreateInstance(fcwuiInstance.GetType(PathUtil2.EXPAND_FCW_UI_AGENT), uiDataAccessProxyAgent, fcwUiFunction) as IUiUserControlAgent;
            }

            return null;
        }

        /// <summary>
        /// Gets the expanded Fcw Calculations Instance (FcwCalculations2, an IFcwCalculations2) from
        /// Welbetor.IA.Fcw.Calculations Assembly.
        /// </summary>
        /// <returns> Instance of IFcwCalculations. </returns>
        public static IFcwCalculations GetCalculationsInstance2()
        {
            string measurementDll = PathUtil2.GetFcwCalculationPath();

            // As GetCalculationInstance: a missing calculation assembly gives null.
            if (System.IO.File.Exists(measurementDll))
            {
                Assembly fcwCalculationaInstance = Assembly.LoadFrom(measurementDll);
                return Activator.CreateInstance(fcwCalculationaInstance.GetType(PathUtil2.EXPAND_FCW_CALC_TYPE)) as IFcwCalculations;
            }

            return null;
        }

        /// <summary>
        /// Determines if calculations class not exist in calculation dll.
        /// </summary>
        /// <param name="calculationType">Full name of the calculation class.</param>
        /// <returns>True if the library is missing, does not load, or the class cannot be created; false if it exists.</returns>
        public static bool CalculationsClassNotExistInCalculationDll(string calculationType)
        {
            string measurementDll = PathUtil2.GetFcwCalculationPath();
            if (System.IO.File.Exists(measurementDll))
            {
                try
                {
                    Assembly assembly = Assembly.LoadFrom(measurementDll);

                    // GetTypes makes a missing dependency fail here; a missing class gives null
                    // and CreateInstance throws. The instance is only a check and is discarded.
                    assembly.GetTypes();
                    Activator.CreateInstance(assembly.GetType(calculationType));
                }
                catch (Exception)
                {
                    return true;
                }

                return false;
            }

            return true;
        }
    }
}
