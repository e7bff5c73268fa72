#region using directives

using System;
using System.Collections.Generic;
using System.Windows.Controls;
using Fdt.Dtm.Functions;
using Welbetor.IA.Fcw.Datatypes.Actions;
using Welbetor.IA.Fcw.Common.Utility;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.UI.Wizard;
#endregion //using directives

namespace Welbetor.IA.Fcw.UI
{
    /// <summary>
    /// Class to Create the FCW UI User Control.
    /// </summary>
    public class UiUserControlAgent : IUiUserControlAgent
    {
        private UserControl wizard;
        private FcwWizardViewModel wizardVM;

        /// <summary>
        /// Initializes a new instance of the UiUserControlAgent class.
        /// </summary>
        /// <param name="uiDataAccessProxyAgent">
        /// Data Access Proxy Context to access data.
        /// </param>
        /// <param name="fcwUiFunction">
        /// A implementation of Fcw Ui Function.
        /// </param>
        public UiUserControlAgent(
            IUiDataAccessProxyAgent uiDataAccessProxyAgent,
            IFcwUiFunction fcwUiFunction)
        {
            if (uiDataAccessProxyAgent == null)
            {
                throw new ArgumentNullException(
                    "uiDataAccessProxyAgent");
            }

            if (fcwUiFunction == null)
            {
                throw new ArgumentNullException("fcwUiFunction");
            }

            // The view model is built once here. Each CreateControl call reuses it, so every
            // control it creates shares the same state.
            this.wizardVM = new FcwWizardViewModel(
                uiDataAccessProxyAgent, fcwUiFunction);
        }

        /// <summary>
        /// Gets the FunctionProvider of Wizard View Model.
        /// </summary>
        /// <returns>
        /// Wizard View Model.
        /// </returns>
        public IFunctionProvider GetFunctionProvider()
        {
            // The null check only matters if wizardVM is cleared, because the constructor always
            // sets it.
            return this.wizardVM == null ? null : this.wizardVM.FunctionProvider;
        }

        /// <summary>
        /// Create The Fe Wizard UI User Control.
        /// </summary>
        /// <returns>
        /// The Fe Wizard UI User Control.
        /// </returns>
        public object CreateControl()
        {
            this.wizard = this.GetWizard();
            // The view model is assigned as DataContext so the classic view's bindings resolve
            // against it.
            if (this.wizard != null)
            {
                this.wizard.DataContext = this.wizardVM;
            }

            return this.wizard;
        }

        /// <summary>
        /// Passes the actions offered to the frame on to the wizard, where the wizard control can
        /// bind to them.
        /// </summary>
        /// <param name="standardActions">Current standard actions.</param>
        /// <param name="customActions">Current custom actions.</param>
        public void SetCurrentActions(IEnumerable<StandardActionItem> standardActions, IEnumerable<FcwApplicationSpecificActionItem> customActions)
        {
            this.wizardVM.SetCurrentActions(standardActions, customActions);
        }

        private UserControl GetWizard()
        {
            // The classic view is located by file name in the common files folder, not through a
            // project reference. The assembly and type names below must match that library.
            string fullPath = System.IO.Path.Combine(
                PathUtil.GetCommonFilesPath(),
                "Welbetor.IA.Fcw.UI.ViewClassic.dll");

            if (System.IO.File.Exists(fullPath))
            {
                try
                {
                    var asm = System.Reflection.Assembly.LoadFrom(fullPath);
                    // If the type name is not found, GetType returns null and CreateInstance
                    // throws. The catch below then turns that into a null result.
                    return Activator.CreateInstance(
                        asm.GetType(
                            "Welbetor.IA.Fcw.UI.ViewClassic.Wizard.FcwWizard")) as
                            UserControl;
                }
                catch (Exception)
                {
                    // Not Handled 
                }
            }

            // Reached when the file is missing or loading fails. The caller receives null.
            return null;
        }
    }
}
