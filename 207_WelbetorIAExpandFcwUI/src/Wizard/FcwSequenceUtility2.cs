using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows;
using Welbetor.IA.Fcw.Common.Utility;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.UI.Common.Configuration;
using Welbetor.IA.Fcw.UI.Common.Configuration.Datatypes;

namespace Welbetor.IA.ExpandFcw.UI.Wizard
{
    /// <summary>
    /// Sequence utility of the ExpandFcw wizard: reads the ExpandFcw wizard configuration
    /// (ExpandFcwConfiguration.xml, built into this assembly) and builds the page views it names.
    /// </summary>
    public static class FcwSequenceUtility2
    {
        /// <summary>
        /// Name of the ExpandFcw wizard configuration resource.
        /// </summary>
        private const string ConfigurationResource = "Welbetor.IA.ExpandFcw.UI.Wizard.ExpandFcwConfiguration.xml";

        /// <summary>
        /// Reads the ExpandFcw wizard configuration; null when the resource is missing.
        /// </summary>
        /// <returns>The wizard configuration</returns>
        private static FcwConfiguration GetFlowConfiguration()
        {
            using (Stream stream = typeof(FcwSequenceUtility2).Assembly.GetManifestResourceStream(ConfigurationResource))
            {
                if (stream == null)
                {
                    return null;
                }

                return (FcwConfiguration)new DataContractSerializer(typeof(FcwConfiguration)).ReadObject(stream);
            }
        }

        /// <summary>
        /// Gets all flow configuration sequences.
        /// </summary>
        /// <returns>Flow configurations, or null when the configuration resource is missing</returns>
        public static IEnumerable<FlowConfiguration> GetFlowConfigurationSequences()
        {
            return GetFlowConfiguration()?.GetFlowConfigurationSequences();
        }

        /// <summary>
        /// Builds the view of a page, with a new instance of its view model as data context.
        /// </summary>
        /// <param name="id">Page id</param>
        /// <returns>The view, or null when the page or its view type is not found</returns>
        public static FrameworkElement GetSequenceView(Guid id)
        {
            SequenceContentInfo info = GetFlowConfiguration()?.GetSequenceInfo(id);
            if (info == null || info.ViewModelInfo == null || info.ViewInfo == null)
            {
                return null;
            }

            Type viewModelType = GetType(info.ViewModelInfo.Assembly, info.ViewModelInfo.ClassName);
            object viewModel = viewModelType == null ? null : Activator.CreateInstance(viewModelType);

            Type viewType = GetType(info.ViewInfo.Assembly, info.ViewInfo.ClassName);
            if (viewType == null)
            {
                return null;
            }

            var view = (FrameworkElement)Activator.CreateInstance(viewType);
            view.DataContext = viewModel;
            var wizardContext = viewModel as FcwWizardContext;
            if (wizardContext != null)
            {
                wizardContext.Dispatcher = view.Dispatcher;
            }

            return view;
        }

        /// <summary>
        /// Gets a type from an assembly of the common files folder.
        /// </summary>
        /// <param name="assembly">Assembly file name</param>
        /// <param name="className">Class name</param>
        /// <returns>The type, or null</returns>
        private static Type GetType(string assembly, string className)
        {
            string assemblyPath = Path.Combine(PathUtil.GetCommonFilesPath(), assembly);
            if (!File.Exists(assemblyPath))
            {
                return null;
            }

            try
            {
                return Assembly.LoadFrom(assemblyPath).GetType(className);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
