/*
 * Locates and loads plug-in assemblies from a fixed folder under the 32-bit Program Files
 * directory that PathUtil builds. OnAssemblyResolve works as an assembly-resolve handler and maps
 * a requested assembly's simple name to a DLL file in that folder. GetUiInstance and
 * GetCalculationsInstance load the UI and calculations DLLs from there and create an object of a
 * type named in PathUtil, returning null when the file is absent.
 * CalculationsClassNotExistInCalculationDll probes the calculations DLL by trying to create a
 * given type, and it reports any failure as the type being absent.
 */
[assembly: System.Runtime.InteropServices.Guid("9F712AB0-BD2C-43c5-9FC3-9EFFFC4A0CE3")]

namespace Welbetor.IA.Fcw3.Common
{
    using System;
    using System.Reflection;
    using Welbetor.IA.Fcw.Calculations.Interfaces;
    using Welbetor.IA.Fcw.Interfaces;

    /// <summary>
    /// Assembly utility.
    /// </summary>
    public static class AssemblyUtil
    {
        /// <summary>
        /// Loads assembly.
        /// </summary>
        /// <param name="sender">The reference to the object that is resolving the assembly.</param>
        /// <param name="args">The event arguments.</param>
        /// <returns>The loaded assembly.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="args"/> is null.</exception>
        public static Assembly OnAssemblyResolve(object sender, ResolveEventArgs args)
        {
            if (args == null)
            {
                throw new ArgumentNullException("args");
            }

            // Stays null when no matching file exists, so the handler returns null and the runtime
            // treats the request as unresolved.
            Assembly assembly = null;
            var commaIndex = args.Name.IndexOf(',');
            var assemblyName = commaIndex < 0 ? args.Name : args.Name.Substring(0, commaIndex);

            if (args.Name.StartsWith(assemblyName, StringComparison.OrdinalIgnoreCase))
            {
                // The file name format is "<assembly name>.dll".
                var assemblyFileName = string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}.dll", assemblyName);
                // For "Abc.Core" this yields the common files folder plus "Abc.Core.dll"; the
                // version and culture in the request are not checked against the file.
                var commonFilesPath = System.IO.Path.Combine(PathUtil.GetCommonFilesPath(), assemblyFileName);

                if (System.IO.File.Exists(commonFilesPath))
                {
                    assembly = Assembly.LoadFrom(commonFilesPath);
                }
            }

            return assembly;
        }

        /// <summary>
        /// Gets the UI instance.
        /// </summary>
        /// <param name="uiDataAccessProxyAgent">The UI data access proxy agent instance.</param>
        /// <param name="fcwUiFunction">The FCW UI function instance.</param>
        /// <returns>The UI instance.</returns>
        public static IUiUserControlAgent GetUiInstance(IUiDataAccessProxyAgent uiDataAccessProxyAgent, IFcwUiFunction fcwUiFunction)
        {
            var resultString = PathUtil.GetFcwUiPath();
            if (System.IO.File.Exists(resultString))
            {
                // The type is created through its constructor that takes the proxy agent and the
                // UI function. If the type name is not found, GetType yields null and
                // CreateInstance throws ArgumentNullException. If the object does not implement
                // IUiUserControlAgent, the cast gives null.
                return Activator.CreateInstance(Assembly.LoadFrom(resultString).GetType(PathUtil.FCW3_UI_AGENT), uiDataAccessProxyAgent, fcwUiFunction) as IUiUserControlAgent;
            }

            return null;
        }

        /// <summary>
        /// Gets the calculations instance.
        /// </summary>
        /// <returns>The calculations instance.</returns>
        #pragma warning disable CA1062 // Validate arguments of public methods
        #pragma warning disable SA1028 // Ignore trailing whitespace
        public static IFcwCalculations GetCalculationsInstance()
        {
            var resultString = PathUtil.GetFcwCalculationPath();
            if (System.IO.File.Exists(resultString))
            {
                // Same pattern using the parameterless constructor. A type that cannot be found or
                // created throws to the caller, while a missing DLL gives null at the line below.
                return Activator.CreateInstance(Assembly.LoadFrom(resultString).GetType(PathUtil.FCW3_CALC_TYPE)) as IFcwCalculations;
            }

            return null;
        }

        /// <summary>
        /// Determines if calculations class not exist in calculation dll.
        /// </summary>
        /// <param name="calculationType">Type of the calculation.</param>
        /// <returns>True if it does not exist, false if it exists</returns>
        public static bool CalculationsClassNotExistInCalculationDll(string calculationType)
        {
            var resultString = PathUtil.GetFcwCalculationPath();
            if (System.IO.File.Exists(resultString))
            {
                try
                {
                    var assembly = Assembly.LoadFrom(resultString);

                    // Loading every type makes a DLL whose types cannot all be loaded throw here;
                    // such errors, including ReflectionTypeLoadException, fall to the final catch
                    // and give true.
                    assembly.GetTypes();

                    // The created instance is discarded, since only success matters. An unknown
                    // type name makes GetType return null, so CreateInstance throws
                    // ArgumentNullException and the method returns true.
                    Activator.CreateInstance(assembly.GetType(calculationType));
                }
                catch (ArgumentNullException)
                {
                    return true;
                }
                catch (ArgumentException)
                {
                    return true;
                }
                catch (NotSupportedException)
                {
                    return true;
                }
                catch (System.Security.SecurityException)
                {
                    return true;
                }
                catch (System.Reflection.TargetInvocationException)
                {
                    return true;
                }
                catch (MissingMethodException)
                {
                    return true;
                }
                catch (MethodAccessException)
                {
                    return true;
                }
                catch (MemberAccessException)
                {
                    return true;
                }
                catch (System.Runtime.InteropServices.InvalidComObjectException)
                {
                    return true;
                }
                catch (System.Runtime.InteropServices.COMException)
                {
                    return true;
                }
                catch (TypeLoadException)
                {
                    return true;
                }
                catch (System.IO.FileNotFoundException)
                {
                    return true;
                }
                catch (System.IO.FileLoadException)
                {
                    return true;
                }
                catch (BadImageFormatException)
                {
                    return true;
                }
                catch (System.IO.PathTooLongException)
                {
                    return true;
                }
                catch (Exception)
                {
                    // Any other exception also treats the class as absent, so every catch above
                    // gives the same result as this one.
                    return true;
                }
                // Reached only when the type was found and an instance was constructed without
                // throwing.
                return false;
            }

            // A missing calculations DLL counts as the class not existing.
            return true;
        }
    }
}
