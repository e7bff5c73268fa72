/*
 * Builds calculation views and calculation-logic objects from plug-in assemblies chosen by
 * configuration. Each of the four methods loads RCCTConfiguration and looks up a
 * RevisionInformation for its calculation type, Standard or Advance, and the given revision. It
 * then loads the named assembly from the factory's own directory or a subfolder of it, and creates
 * the named class through its public parameterless constructor. The view methods query
 * GetUIFactoryDetail, return a FrameworkElement and push the configured minimum data count into
 * its IConcentrationHandler data context; the logic methods query GetBLFactoryDetail and return an
 * ICalculationLogic. Missing configuration or a result of the wrong type gives null, while load
 * and construction failures propagate as exceptions.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows;

namespace Welbetor.RCCT.Common
{
    /// <summary>
    /// Provides the methods to create instances of concentration measurement.
    /// </summary>
    public static class ConcentrationCalculationFactory
    {
        /// <summary>
        /// Creates instance of for standard cocentration calculation.
        /// </summary>
        public static FrameworkElement CreateStandardCalculationView(string revisionNumber)
        {
            string filePath;
            string targetAssemblyFileName;
            string targetAssemblyClassName;
            Assembly loadedAssembly;
            Type objectType;
            // Stays null until the created object passes the type check, so every early return
            // below hands back null.
            FrameworkElement createdInstance = null;
            RevisionInformation revisionInfo = null;

            try
            {
                //Retrieve configuration information.
                RCCTConfiguration conf = RCCTConfiguration.LoadRCCTConfiguration();
                // A null configuration leaves revisionInfo null, and the method then returns null
                // instead of throwing.
                if (conf != null)
                {
                    // The lookup key is the enum member's name, here "Standard", paired with the
                    // caller's revision string; view classes come from GetUIFactoryDetail.
                    revisionInfo = conf.GetUIFactoryDetail(CalculationType.Standard.ToString(), revisionNumber);
                }

                // No matching revision entry means no view, and the result is null.
                if (revisionInfo == null) return createdInstance;

                targetAssemblyFileName = revisionInfo.AssemblyName;
                targetAssemblyClassName = revisionInfo.ClassName;

                // The base directory is where the assembly holding this factory was loaded from,
                // and a non-empty FolderName adds one subfolder. For example, base ...\bin with
                // FolderName Rev2 and AssemblyName Calc.dll loads ...\bin\Rev2\Calc.dll; a null or
                // empty FolderName loads ...\bin\Calc.dll.
                if (!string.IsNullOrEmpty(revisionInfo.FolderName))
                    filePath = Path.GetDirectoryName(Assembly.GetAssembly(typeof(ConcentrationCalculationFactory)).Location) + "\\" + revisionInfo.FolderName;
                else
                    filePath = Path.GetDirectoryName(Assembly.GetAssembly(typeof(ConcentrationCalculationFactory)).Location);

                // Load the assembly for required class
                loadedAssembly = Assembly.LoadFrom(filePath + "\\" + targetAssemblyFileName);
                // Passing false makes GetType return null rather than throw when ClassName is not
                // found; ClassName has to be the namespace-qualified type name.
                objectType = loadedAssembly.GetType(targetAssemblyClassName, false);

                // Create an instance of the class required
                object createdObject = Activator.CreateInstance(objectType);
                // A null instance is returned as null.
                if(createdObject == null)
                {
                    return createdInstance;
                }
                // An object that is not a FrameworkElement is discarded, and null is returned.
                if (createdObject is FrameworkElement)
                {
                    createdInstance = createdObject as FrameworkElement;
                    // The data context is read right after construction, so only a view that
                    // assigns its IConcentrationHandler while it is being constructed receives the
                    // configured minimum.
                    if (createdInstance.DataContext is IConcentrationHandler)
                    {
                        IConcentrationHandler concentrationHandler = createdInstance.DataContext as IConcentrationHandler;
                        // MinData from the revision entry becomes the handler's minimum data entry
                        // count.
                        concentrationHandler.MinimumDataEntry = revisionInfo.MinData;
                    }
                }
                return createdInstance;
            }
            catch (Exception ex)
            {
                // Failures such as a missing file, a bad path or an exception from the constructor
                // reach the caller; nothing here recovers from them.
                throw ex;
            }
        }

        /// <summary>
        /// Creates an instance for advance concentration calculation.
        /// </summary>
        public static FrameworkElement CreateAdvanceCalculationView(string revisionNumber)
        {
            string filePath;
            string targetAssemblyFileName;
            string targetAssemblyClassName;
            Assembly loadedAssembly;
            Type objectType;
            FrameworkElement createdInstance = null;

            RevisionInformation revisionInfo = null;

            try
            {
                //Retrieve configuration information.
                RCCTConfiguration conf = RCCTConfiguration.LoadRCCTConfiguration();
                if (conf != null)
                {
                    // Same flow as the standard view method, but keyed by "Advance".
                    revisionInfo = conf.GetUIFactoryDetail(CalculationType.Advance.ToString(), revisionNumber);
                }

                if (revisionInfo == null) return createdInstance;

                targetAssemblyFileName = revisionInfo.AssemblyName;
                targetAssemblyClassName = revisionInfo.ClassName;

                if (!string.IsNullOrEmpty(revisionInfo.FolderName))
                    filePath = Path.GetDirectoryName(Assembly.GetAssembly(typeof(ConcentrationCalculationFactory)).Location) + "\\" + revisionInfo.FolderName;
                else
                    filePath = Path.GetDirectoryName(Assembly.GetAssembly(typeof(ConcentrationCalculationFactory)).Location);

                // Load the assembly for required class
                loadedAssembly = Assembly.LoadFrom(filePath + "\\" + targetAssemblyFileName);
                objectType = loadedAssembly.GetType(targetAssemblyClassName, false);

                // Create an instance of the class required
                object createdObject = Activator.CreateInstance(objectType);
                if (createdObject == null)
                {
                    return createdInstance;
                }
                if (createdObject is FrameworkElement)
                {
                    createdInstance = createdObject as FrameworkElement;
                    // Same handler setup as the standard view, including the MinData assignment.
                    if (createdInstance.DataContext is IConcentrationHandler)
                    {
                        IConcentrationHandler concentrationHandler = createdInstance.DataContext as IConcentrationHandler;
                        concentrationHandler.MinimumDataEntry = revisionInfo.MinData;
                    }
                }

                return createdInstance;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Creates  an instance for standard concentration calculation logic.
        /// </summary>
        public static ICalculationLogic CreateStandardCalculationLogic(string revisionNumber)
        {
            string filePath;
            string targetAssemblyFileName;
            string targetAssemblyClassName;
            Assembly loadedAssembly;
            Type objectType;
            ICalculationLogic createdInstance = null;

            RevisionInformation revisionInfo = null;

            try
            {
                //Retrieve configuration information.
                RCCTConfiguration conf = RCCTConfiguration.LoadRCCTConfiguration();
                if (conf != null)
                {
                    // Logic classes come from GetBLFactoryDetail, and unlike the view methods no
                    // MinData is applied to them.
                    revisionInfo = conf.GetBLFactoryDetail(CalculationType.Standard.ToString(), revisionNumber);
                }

                if (revisionInfo == null) return createdInstance;

                targetAssemblyFileName = revisionInfo.AssemblyName;
                targetAssemblyClassName = revisionInfo.ClassName;

                if (!string.IsNullOrEmpty(revisionInfo.FolderName))
                    filePath = Path.GetDirectoryName(Assembly.GetAssembly(typeof(ConcentrationCalculationFactory)).Location) + "\\" + revisionInfo.FolderName;
                else
                    filePath = Path.GetDirectoryName(Assembly.GetAssembly(typeof(ConcentrationCalculationFactory)).Location);

                // Load the assembly for required class
                loadedAssembly = Assembly.LoadFrom(filePath + "\\" + targetAssemblyFileName);
                objectType = loadedAssembly.GetType(targetAssemblyClassName, false);

                // Create an instance of the class required
                object createdObject = Activator.CreateInstance(objectType);
                if (createdObject == null)
                {
                    return createdInstance;
                }
                // Only an ICalculationLogic is returned; an object of any other type yields null.
                if (createdObject is ICalculationLogic)
                {
                    createdInstance = createdObject as ICalculationLogic;
                }
                return createdInstance;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Creates  an instance for advance concentration calculation logic.
        /// </summary>
        public static ICalculationLogic CreateAdvanceCalculationLogic(string revisionNumber )
        {
            string filePath;
            string targetAssemblyFileName;
            string targetAssemblyClassName;
            Assembly loadedAssembly;
            Type objectType;
            ICalculationLogic createdInstance = null;

            RevisionInformation revisionInfo = null;

            try
            {
                //Retrieve configuration information.
                RCCTConfiguration conf = RCCTConfiguration.LoadRCCTConfiguration();
                if (conf != null)
                {
                    // Same as the standard logic method, keyed by "Advance".
                    revisionInfo = conf.GetBLFactoryDetail(CalculationType.Advance.ToString(), revisionNumber);
                }

                if (revisionInfo == null) return createdInstance;

                targetAssemblyFileName = revisionInfo.AssemblyName;
                targetAssemblyClassName = revisionInfo.ClassName;

                if (!string.IsNullOrEmpty(revisionInfo.FolderName))
                    filePath = Path.GetDirectoryName(Assembly.GetAssembly(typeof(ConcentrationCalculationFactory)).Location) + "\\" + revisionInfo.FolderName;
                else
                    filePath = Path.GetDirectoryName(Assembly.GetAssembly(typeof(ConcentrationCalculationFactory)).Location);

                // Load the assembly for required class
                loadedAssembly = Assembly.LoadFrom(filePath + "\\" + targetAssemblyFileName);
                objectType = loadedAssembly.GetType(targetAssemblyClassName, false);

                // Create an instance of the class required
                object createdObject = Activator.CreateInstance(objectType);
                if (createdObject == null)
                {
                    return createdInstance;
                }
                if (createdObject is ICalculationLogic)
                {
                    createdInstance = createdObject as ICalculationLogic;
                }

                return createdInstance;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        
    }
}
