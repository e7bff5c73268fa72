/*
 * Builds wizard sequence screens from an embedded configuration. Every public method first reloads
 * the shared static configuration from the resource text, then looks up entries by id. For a view,
 * the sequence's content info names an assembly file and a class in it for both the view and the
 * view model. Both are created by reflection and joined through DataContext.
 */
namespace Welbetor.IA.Dyf.Fcw.UI.Common
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;
    using System.Windows;
    using Welbetor.IA.Dyf.Fcw.Interfaces;
    using Welbetor.IA.Dyf.Fcw.Resource.Properties;
    using Welbetor.IA.Dyf.Fcw.UI.Common.Configuration;
    using Welbetor.IA.Dyf.Fcw.UI.Common.Configuration.Datatypes;
    using Welbetor.IA.Dyf.Fcw.UI.Common.Utility;

    /// <summary>
    /// The util to read wizard sequences, and create view, view model with reflection.
    /// </summary>
    public class FcwSequenceUtility
    {
        /// <summary>
        /// Shared by all methods and overwritten on every call, so each query works on a freshly
        /// deserialized copy rather than a cached one.
        /// </summary>
        private static FcwConfiguration fcwConfiguration;

        /// <summary>
        /// Gets the fcw configuration.
        /// </summary>
        private static void GetFlowConfiguration()
        {
            string config = Resources.FcwConfiguration;
            // The helper returns null when the XML does not match the data contract. A caller's
            // next line then throws NullReferenceException.
            fcwConfiguration = SerializationHelper.DeserializeDataContract<FcwConfiguration>(config);
        }

        /// <summary>
        /// Gets the flow configuration sequences.
        /// </summary>
        /// <returns>The FlowConfiguration list.</returns>
        public static IEnumerable<FlowConfiguration> GetFlowConfigurationSequences()
        {
            GetFlowConfiguration();
            return fcwConfiguration.GetFlowConfigurationSequences();
        }

        /// <summary>
        /// Gets the flow configuration sequence by id.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns>The FlowConfiguration instance.</returns>
        public static FlowConfiguration GetFlowConfigurationSequence(Guid id)
        {
            GetFlowConfiguration();
            return fcwConfiguration.GetFlowConfigurationSequence(id);
        }

        /// <summary>
        /// Creates the view of the sequence and sets its view model.
        /// </summary>
        /// <param name="id">The id of sequence.</param>
        /// <returns>UI.</returns>
        public static FrameworkElement GetSequenceView(Guid id)
        {
            FrameworkElement view = null;
            GetFlowConfiguration();
            // Searches the sequences of every flow in turn and takes the first id match. A null
            // result means no sequence has this id, and the method then returns null.
            SequenceContentInfo sequenceInfo = fcwConfiguration.GetSequenceInfo(id);
            if (sequenceInfo != null)
            {
                object viewModel = null;
                // If the view model's assembly file is missing, viewModel stays null and the view
                // is still built, with a null DataContext.
                Type viewModelType = GetType(sequenceInfo.ViewModelInfo.Assembly, sequenceInfo.ViewModelInfo.ClassName);
                if (viewModelType != null)
                {
                    viewModel = Activator.CreateInstance(viewModelType);
                }

                // If the view's assembly file or class is missing, view stays null and the view
                // model created above is discarded.
                Type viewType = GetType(sequenceInfo.ViewInfo.Assembly, sequenceInfo.ViewInfo.ClassName);
                if (viewType != null)
                {
                    FrameworkElement viewObj = Activator.CreateInstance(viewType) as FrameworkElement;
                    viewObj.DataContext = viewModel;
                    FcwWizardContext context = viewModel as FcwWizardContext;
                    if (context != null)
                    {
                        // A view model deriving from FcwWizardContext receives the dispatcher of
                        // the thread that created the view.
                        context.Dispatcher = viewObj.Dispatcher;
                    }

                    view = viewObj;
                }
            }

            return view;
        }

        private static Type GetType(string assembly, string className)
        {
            // The configured assembly is a file name resolved against the common files folder.
            // Without that file, null is returned without attempting a load.
            string dllPath = Path.Combine(Welbetor.IA.Dyf.Fcw.Common.Utility.PathUtil.GetCommonFilesPath(), assembly);
            if (File.Exists(dllPath))
            {
                Assembly assem = Assembly.LoadFrom(dllPath);
                // Looks up the type by its full class name; Assembly.GetType returns null when
                // that name is not defined in the assembly.
                return assem.GetType(className);
            }

            return null;
        }
    }
}
