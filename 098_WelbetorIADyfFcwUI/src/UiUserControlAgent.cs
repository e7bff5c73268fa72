using System;
using System.IO;
using System.Reflection;
using System.Windows.Controls;
using Welbetor.IA.Dyf.Fcw.UI.Wizard;
using Welbetor.IA.Dyf.Fcw.Interfaces;
using Welbetor.IA.Dyf.Fcw.Common.Utility;

namespace Welbetor.IA.Dyf.Fcw.UI
{
    /// <summary>
    /// This class manage UI custom user control.
    /// </summary>
    public class UiUserControlAgent : IUiUserControlAgent
    {
        /// <summary>
        /// Holds the most recently created control; each call to CreateControl replaces it.
        /// </summary>
        private UserControl wizard;

        private FcwWizardViewModel wizardVM;

        /// <summary>
        /// Initializes a new instance of the <see cref="UiUserControlAgent"/> class.
        /// </summary>
        /// <param name="uiDataAccessProxyAgent">The UI data access proxy agent.</param>
        /// <param name="fcwUiFunction">The FCW UI function.</param>
        public UiUserControlAgent(IUiDataAccessProxyAgent uiDataAccessProxyAgent, IFcwUiFunction fcwUiFunction)
        {
            // One view model per agent, so every control this agent creates binds to the same
            // wizard data.
            this.wizardVM = new FcwWizardViewModel(uiDataAccessProxyAgent, fcwUiFunction);
        }

        /// <summary>
        /// Get the calculation function.
        /// </summary>
        /// <returns>The function provider.</returns>
        public IFunctionProvider GetFunctionProvider()
        {
            return this.wizardVM.FunctionProvider;
        }

        /// <summary>
        /// Create the wizard control.
        /// </summary>
        /// <returns>The control.</returns>
        public object CreateControl()
        {
            // The view is loaded at run time from a library, so a missing file or type only shows
            // up on this call.
            wizard = GetWizard();
            // The view model is set as DataContext right after creation, so the view's bindings
            // resolve against the wizard data.
            wizard.DataContext = wizardVM;
            return wizard;
        }

        private UserControl GetWizard()
        {
            string assemblyFile = Path.Combine(PathUtil.GetCommonFilesPath(), "Welbetor.IA.Fcw.UI.ViewClassic.dll");
            // LoadFrom throws if the file is absent or cannot be loaded.
            Assembly assembly = Assembly.LoadFrom(assemblyFile);

            // GetType returns null if the type name is not found, and the as cast gives null for a
            // type that is not a UserControl; either way CreateControl then fails when it sets
            // DataContext.
            return Activator.CreateInstance(assembly.GetType("Welbetor.IA.Fcw.UI.ViewClassic.Wizard.FcwWizard")) as UserControl;
        }
    }
}
