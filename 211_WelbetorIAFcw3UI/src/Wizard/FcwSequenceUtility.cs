/*
 * Reads the wizard's flow configuration from an embedded resource and answers queries about its
 * sequences. It also builds the WPF page for a sequence by loading the view and view-model types
 * by reflection from assemblies in the common files folder. Every public method reloads the
 * configuration into one static field before using it. When a page is built, its view model
 * becomes the view's DataContext, and a wizard context also gets the view's Dispatcher.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.UI.Common.Configuration;
using Welbetor.IA.Fcw.UI.Common.Configuration.Datatypes;
using Welbetor.IA.Fcw.UI.Common.Utility;
using Welbetor.IA.Fcw3.Common;

namespace Welbetor.IA.Fcw3.UI.Wizard
{
    /// <summary>
    /// Sequence utility
    /// </summary>
    public static class FcwSequenceUtility
    {
        /// <summary>
        /// The fcw configuration
        /// </summary>
        private static FcwConfiguration fcwConfiguration;

        /// <summary>
        /// Gets the flow configuration.
        /// </summary>
        private static void GetFlowConfiguration()
        {
            // Each call replaces the shared field with a freshly deserialized instance; if this
            // yields null, every public method returns null.
            fcwConfiguration = SerializationHelper.DeserializeDataContract<FcwConfiguration>(Welbetor.IA.Fcw.Resource.Properties.Resources.FcwConfiguration3);
        }

        /// <summary>
        /// get flow user configuration
        /// </summary>
        /// <returns>flow user configuration</returns>
        public static IEnumerable<FlowConfiguration> GetFlowConfigurationSequences()
        {
            GetFlowConfiguration();
            // A failed load gives null here, not an empty sequence.
            return fcwConfiguration == null ? null : fcwConfiguration.GetFlowConfigurationSequences();
        }

        /// <summary>
        /// Gets the flow configuration sequence.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns>flow configuration sequence</returns>
        public static FlowConfiguration GetFlowConfigurationSequence(Guid id)
        {
            GetFlowConfiguration();
            return fcwConfiguration?.GetFlowConfigurationSequence(id);
        }

        /// <summary>
        /// Sequence view.
        /// </summary>
        /// <param name="id">sequence identifier</param>
        /// <returns>Sequence control</returns>
        public static FrameworkElement GetSequenceView(Guid id)
        {
            FrameworkElement view = null;
            GetFlowConfiguration();
            if (null == fcwConfiguration)
            {
                return null;
            }

            SequenceContentInfo sequenceItem = fcwConfiguration.GetSequenceInfo(id);
            if (sequenceItem == null)
            {
                return null;
            }

            object viewModel = null;
            // A page is built only when both view and view-model info are present; otherwise the
            // method returns null.
            if (sequenceItem.ViewModelInfo != null && sequenceItem.ViewInfo != null)
            {
                var viewModelType = GetType(sequenceItem.ViewModelInfo.Assembly, sequenceItem.ViewModelInfo.ClassName);
                if (viewModelType != null)
                {
                    // If the view-model type cannot be resolved, viewModel stays null and the view
                    // gets a null DataContext.
                    viewModel = System.Activator.CreateInstance(viewModelType);
                }

                var viewType = GetType(sequenceItem.ViewInfo.Assembly, sequenceItem.ViewInfo.ClassName);
                if (viewType != null)
                {
                    var viewWpf = System.Activator.CreateInstance(viewType) as FrameworkElement;
                    viewWpf.DataContext = viewModel;
                    var context = viewModel as FcwWizardContext;
                    if (context != null)
                    {
                        // The wizard view model queues Back and Next work through this Dispatcher,
                        // so it must be the view's UI-thread dispatcher.
                        context.Dispatcher = viewWpf.Dispatcher;
                    }

                    view = viewWpf;
                }
            }

            return view;
        }

        /// <summary>
        /// Get type
        /// </summary>
        /// <param name="assembly">Assembly name</param>
        /// <param name="className">Class name</param>
        /// <returns>Type</returns>
        private static Type GetType(string assembly, string className)
        {
            // Assembly names are taken relative to the common files folder; a missing file yields
            // null without any load attempt.
            var file = Path.Combine(PathUtil.GetCommonFilesPath(), assembly);
            if (File.Exists(file))
            {
                try
                {
                    // Assembly.GetType returns null for an unknown class name, and load errors are
                    // swallowed, so callers only ever see null.
                    return Assembly.LoadFrom(file).GetType(className);
                }
                catch (Exception)
                {
                }
            }

            return null;
        }
    }
}
