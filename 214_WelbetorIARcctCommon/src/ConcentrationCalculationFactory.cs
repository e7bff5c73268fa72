using System;
using System.IO;
using System.Reflection;
using System.Windows;
using Welbetor.IA.Rcct.Common.Interfaces;

namespace Welbetor.IA.Rcct.Common
{
    /// <summary>
    /// Class <c>ConcentrationCalculationFactory</c> 
    /// Provides object instance using reflection.
    /// </summary>
    public static class ConcentrationCalculationFactory
    {
        #region UI Part

        /// <summary>
        /// Method <c>CreateStandardCalculationView</c> 
        /// Provides object instance of Standard Concentration Calculation UI 
        /// and assigns <c> MinimumDataEntry </c> from configuration xml file.
        /// <param name="revisionNumber">Firmware Revision number of the connected device.</param>
        /// <returns>object instance of type FrameworkElement</returns>
        public static FrameworkElement CreateStandardCalculationView(string revisionNumber)
        {
            // Null is returned whenever the configuration entry, the assembly file, the type or
            // the FrameworkElement cast is missing. Callers must handle null rather than expect an
            // exception.
            FrameworkElement retInstance = null;
            // The optional isUI flag defaults to true, so this looks up the UI factory entry. The
            // logic methods below pass false for the BL entry.
            RevisionInformation revInfo = GetRevisionInformation("Standard", revisionNumber);
            if (revInfo != null)
            {
                string path = GetAssemblyPathFromRevisionInformation(revInfo);
                if (File.Exists(path))
                {
                    object instance = CreateInstance(path, revInfo.ClassName);
                    retInstance = instance as FrameworkElement;
                    if (retInstance != null)
                    {
                        // MinimumDataEntry is pushed from configuration only when the view creates
                        // its own DataContext implementing IConcentrationHandler. Otherwise the
                        // value is silently dropped.
                        var handler = retInstance.DataContext as IConcentrationHandler;
                        if (handler != null)
                        {
                            handler.MinimumDataEntry = revInfo.MinData;
                        }
                    }
                }
            }
            return retInstance;
        }

        /// <summary>
        /// Method <c>CreateAdvanceCalculationView</c> 
        /// Provides object instance of Advance Concentration Calculation UI 
        /// and assigns <c> MinimumDataEntry </c> from configuration xml file.
        /// <param name="revisionNumber">Firmware Revision number of the connected device.</param>
        /// <returns>object instance of type FrameworkElement</returns>
        public static FrameworkElement CreateAdvanceCalculationView(string revisionNumber)
        {
            FrameworkElement retInstance = null;
            RevisionInformation revInfo = GetRevisionInformation("Advance", revisionNumber);
            if (revInfo != null)
            {
                string path = GetAssemblyPathFromRevisionInformation(revInfo);
                if (File.Exists(path))
                {
                    object instance = CreateInstance(path, revInfo.ClassName);
                    retInstance = instance as FrameworkElement;
                    if (retInstance != null)
                    {
                        var handler = retInstance.DataContext as IConcentrationHandler;
                        if (handler != null)
                        {
                            handler.MinimumDataEntry = revInfo.MinData;
                        }
                    }
                }
            }
            return retInstance;
        }
        #endregion

        #region BL Part

        /// <summary>
        /// Method <c>CreateStandardCalculationLogic</c> 
        /// Provides object instance of Standard Concentration Calculation BL
        /// <param name="revisionNumber">Firmware Revision number of the connected device.</param>
        /// <returns>object instance of type ICalculationLogic</returns>
        public static ICalculationLogic CreateStandardCalculationLogic(string revisionNumber)
        {
            ICalculationLogic retInstance = null;
            // The same "Standard" key is read from the BL section, so the UI and the logic for one
            // revision can come from different assemblies.
            RevisionInformation revInfo = GetRevisionInformation("Standard", revisionNumber, false);
            if (revInfo != null)
            {
                string path = GetAssemblyPathFromRevisionInformation(revInfo);
                if (File.Exists(path))
                {
                    object instance = CreateInstance(path, revInfo.ClassName);
                    retInstance = instance as ICalculationLogic;
                }
            }
            return retInstance;
        }

        /// <summary>
        /// Method <c>CreateAdvanceCalculationLogic</c> 
        /// Provides object instance of Advance Concentration Calculation BL
        /// <param name="revisionNumber">Firmware Revision number of the connected device.</param>
        /// <returns>object instance of type ICalculationLogic</returns>
        public static ICalculationLogic CreateAdvanceCalculationLogic(string revisionNumber)
        {
            ICalculationLogic retInstance = null;
            RevisionInformation revInfo = GetRevisionInformation("Advance", revisionNumber, false);
            if (revInfo != null)
            {
                string path = GetAssemblyPathFromRevisionInformation(revInfo);
                if (File.Exists(path))
                {
                    object instance = CreateInstance(path, revInfo.ClassName);
                    retInstance = instance as ICalculationLogic;
                }
            }
            return retInstance;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Method <c>CreateInstance</c> 
        /// Dynamically creates object instance for the given assembly and class name.
        /// </summary>
        /// <param name="assemblyPath">Assembly Path</param>
        /// <param name="className">Name of class</param>
        /// <returns>object instance</returns>
        private static object CreateInstance(string assemblyPath, string className)
        {
            object retInstance = null;
            // Checked again here because CreateInstance does not rely on its callers having
            // checked the file.
            if (File.Exists(assemblyPath))
            {
                Assembly asm = null;
                try
                {
                    // LoadFrom resolves dependencies relative to the plug-in's own folder. Load
                    // failures are only logged and end in a null instance.
                    asm = Assembly.LoadFrom(assemblyPath);
                }
                catch (FileLoadException fe)
                {
                    LoggerUtility.Log(fe.Message, fe.StackTrace);
                }
                catch (BadImageFormatException ex)
                {
                    LoggerUtility.Log(ex.Message, ex.StackTrace);
                }
                catch (System.Security.SecurityException se)
                {
                    LoggerUtility.Log(se.Message, se.StackTrace);
                }
                catch (PathTooLongException le)
                {
                    LoggerUtility.Log(le.Message, le.StackTrace);
                }
                if (asm != null)
                {
                    try
                    {
                        // With throwOnError false an unknown class name gives null. Activator then
                        // throws, and the catch below turns that into a logged null result.
                        Type objectType = asm.GetType(className, false);
                        // Requires a public parameterless constructor on the configured class.
                        retInstance = Activator.CreateInstance(objectType);
                    }
                    catch (Exception e)
                    {
                        LoggerUtility.Log(e.Message, e.StackTrace);
                    }
                }
            }
            return retInstance;
        }

        /// <summary>
        /// Method <c>GetAssemblyPathFromRevisionInformation</c> 
        /// Retrieves assembly path from revision information.  
        /// </summary>
        /// <param name="revInfo">Revision Information</param>
        /// <returns>Full path of the assembly named in the revision information</returns>
        private static string GetAssemblyPathFromRevisionInformation(RevisionInformation revInfo)
        {
            string retVal = string.Empty;
            string filePath = string.Empty;
            try
            {
                // The base directory is the folder of this library's assembly, not the working
                // directory. If this fails, retVal stays empty and the path becomes relative.
                retVal = Path.GetDirectoryName(Assembly.GetAssembly(typeof(ConcentrationCalculationFactory)).Location);
            }
            catch (ArgumentException aE)
            {
                LoggerUtility.Log(aE.Message, aE.StackTrace);
            }
            catch (PathTooLongException pe)
            {
                LoggerUtility.Log(pe.Message, pe.StackTrace);
            }
            // The folder from configuration is optional. When it does not exist, the assembly is
            // looked for directly beside this library.
            if (Directory.Exists(Path.Combine(retVal, revInfo.FolderName)))
            {
                retVal = Path.Combine(retVal, revInfo.FolderName);
            }
            filePath = Path.Combine(retVal, revInfo.AssemblyName);
            return filePath;
        }

        /// <summary>
        /// Method <c>GetRevisionInformation</c> 
        /// Retrieves revision information for the given Firmware revision from configuration file.  
        /// <param name="uiFactoryInfo">XML element 'UI' or 'BL'. Value will be either Standard or Advance</param>
        /// <param name="revisionNumber">Firmware Revision number of the connected device.</param>
        /// <param name="isUI">Is UI Required or BL.</param>
        /// <returns>Revision information which contains Firmware revision, file name, class name e.t.c</returns>
        private static RevisionInformation GetRevisionInformation(string uiFactoryInfo, string revisionNumber, bool isUI = true)
        {
            RevisionInformation revInfo = null;
            RCCTConfiguration rcctConfiguration = null;
            try
            {
                // Configuration is reloaded on every call, with no caching. Any load error is
                // logged and yields null.
                rcctConfiguration = RCCTConfiguration.LoadRCCTConfiguration();
            }
            catch (Exception e)
            {
                LoggerUtility.Log(e.Message, e.StackTrace);
            }
            if (rcctConfiguration != null)
            {
                try
                {
                    if (isUI)
                    {
                        revInfo = rcctConfiguration.GetUIFactoryDetail(uiFactoryInfo, revisionNumber);
                    }
                    else
                    {
                        revInfo = rcctConfiguration.GetBLFactoryDetail(uiFactoryInfo, revisionNumber);
                    }
                }
                catch (Exception e)
                {
                    LoggerUtility.Log(e.Message, e.StackTrace);
                }
            }
            return revInfo;
        }

        #endregion
    }
}
