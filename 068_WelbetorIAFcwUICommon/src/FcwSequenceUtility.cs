using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Windows;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.UI.Common.Configuration;
using Welbetor.IA.Fcw.UI.Common.Configuration.Datatypes;
using Welbetor.IA.Fcw.Resource.Properties;
using Welbetor.IA.Fcw.Common.Utility;

namespace Welbetor.IA.Fcw.UI.Common
{
    /// <summary>
    /// Fcw sequence utility
    /// </summary>
    public static class FcwSequenceUtility
    {
        /// <summary>
        /// The flow configuration read from the resources.
        /// </summary>
        private static FcwConfiguration fcwConfiguration = null;
        
        /// <summary>
        /// Get flow configuration
        /// </summary>
        private static void GetFlowConfiguration()
        {
            // The resource text is deserialized again on every public call, so each call gets a
            // new object graph and no state carries over between calls.
            string fcwConfigure = Resources.FcwConfiguration;


            // DeserializeDataContract shows a message box and yields null on malformed XML, which
            // the callers map to a null result; an empty resource throws ArgumentNullException
            // instead.
            fcwConfiguration = Utility.SerializationHelper.DeserializeDataContract<FcwConfiguration>(fcwConfigure);
        }

        /// <summary>
        /// Gets all flow configuration sequences.
        /// </summary>
        /// <returns>Flow configuration.</returns>
        public static IEnumerable<FlowConfiguration> GetFlowConfigurationSequences()
        {
            // Get flow configuration
            GetFlowConfiguration();

            if (fcwConfiguration == null)
            {
                return null;
            }

            return fcwConfiguration.GetFlowConfigurationSequences();
        }

        /// <summary>
        /// Gets the flow configuration for the specified sequence.
        /// </summary>
        /// <param name="id">Sequence Id</param>
        /// <returns>Flow configuration</returns>
        public static FlowConfiguration GetFlowConfigurationSequence(Guid id)
        {
            // Get flow configuration
            GetFlowConfiguration();

            if (fcwConfiguration == null)
            {
                return null;
            }

            return fcwConfiguration.GetFlowConfigurationSequence(id);
        }

        /// <summary>
        /// Returns a framework container for a sequence selection, this will build the UI and data context for the sequence.
        /// </summary>
        /// <param name="id">Unique id of the sequence.</param>
        /// <returns>Returns a framework container for a sequence selection.</returns>
        public static FrameworkElement GetSequenceView(Guid id)
        {
            // Stays null whenever the sequence, its view model info or its view type cannot be
            // resolved, so callers must handle a null view.
            FrameworkElement content = null;

            //  Get flow configuration
            GetFlowConfiguration();

            if (fcwConfiguration == null)
            {
                return null;
            }

            var info = fcwConfiguration.GetSequenceInfo(id);
            if (info != null)
            {
                object viewModel = null;

                // A view is built only when the view model info is present too, even though
                // SequenceContentInfo allows it to be null.
                if (info.ViewModelInfo != null && info.ViewInfo != null)
                {
                    //  Get the type name from viewModelAssembly
                    Type viewModelType = GetType(info.ViewModelInfo.Assembly, info.ViewModelInfo.ClassName);

                    //  Create the instance of ViewModel type
                    if (viewModelType != null)
                    {
                        // The view model type needs a public parameterless constructor; if its
                        // type cannot be loaded, the view still gets built with a null
                        // DataContext.
                        viewModel = Activator.CreateInstance(viewModelType);
                    }

                    // Get Type from viewAssembly
                    Type viewType = GetType(info.ViewInfo.Assembly, info.ViewInfo.ClassName);

                    // Set the viewMode for ViewType
                    if (viewType != null)
                    {
                        // A view type that is not a FrameworkElement yields null from the cast,
                        // and the next line then throws NullReferenceException.
                        FrameworkElement frameworkElement = Activator.CreateInstance(viewType) as FrameworkElement;

                        // Assign the view-viewModel
                        frameworkElement.DataContext = viewModel;

                        FcwWizardContext wizardContext = viewModel as FcwWizardContext;
                        if (wizardContext != null)
                        {
                            // The view model gets the dispatcher of the thread that created the
                            // view, so it can marshal work back to that UI thread.
                            wizardContext.Dispatcher = frameworkElement.Dispatcher;
                        }

                        content = frameworkElement;
                    }
                }
            }




            return content;
        }

        /// <summary>
        /// Gets the type from given assembly name and class name.
        /// </summary>
        /// <param name="assembly">The assembly name.</param>
        /// <param name="className">The class name.</param>
        /// <returns>If success return the type, else return null.</returns>
        private static Type GetType(string assembly, string className)
        {
            //That is the DLL full path
            string assemblyPath = Path.Combine(PathUtil.GetCommonFilesPath(), assembly);
            // The assembly name is resolved against the common files folder. A missing file, a
            // load failure or an unknown class name all give null.
            if (File.Exists(assemblyPath))
                try
                {
                    // LoadFrom loads into the load-from context; repeated calls with the same path
                    // reuse the already loaded assembly.
                    Assembly assemblyView = Assembly.LoadFrom(assemblyPath);
                    return assemblyView.GetType(className);
                }
                catch (Exception)
                {
                }

            return null;
        }
    }
}
