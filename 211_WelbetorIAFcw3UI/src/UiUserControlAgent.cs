using System;
using System.Windows.Controls;
using Welbetor.IA.Fcw3.UI.Wizard;
using Welbetor.IA.Fcw.Interfaces;

namespace Welbetor.IA.Fcw3.UI
{
    /// <summary>
    /// UiUserControlAgent
    /// </summary>
    public class UiUserControlAgent : IUiUserControlAgent
    {
        /// <summary>
        /// Holds the control last returned by CreateControl; it stays null when the wizard library
        /// is absent or cannot be loaded.
        /// </summary>
        private UserControl wizard;

        private readonly FcwWizardViewModel wizardVM;

        /// <summary>
        /// Initializes a new instance of the <see cref="Welbetor.IA.Fcw3.UI.UiUserControlAgent"/> class.
        /// </summary>
        /// <param name="uiDataAccessProxyAgent">Ui data access proxy agent.</param>
        /// <param name="fcwUiFunction">Fcw user interface function.</param>
        public UiUserControlAgent(IUiDataAccessProxyAgent uiDataAccessProxyAgent, IFcwUiFunction fcwUiFunction)
        {
            // Both arguments are checked here because the view model constructor passes them on
            // without a null check of its own.
            if (uiDataAccessProxyAgent == null)
            {
                throw new ArgumentNullException("uiDataAccessProxyAgent");
            }

            if (fcwUiFunction == null)
            {
                throw new ArgumentNullException("fcwUiFunction");
            }

            this.wizardVM = new FcwWizardViewModel(uiDataAccessProxyAgent, fcwUiFunction);
        }

        /// <summary>
        /// Gets the function provider.
        /// </summary>
        /// <returns>Return Function provider.</returns>
        public IFunctionProvider GetFunctionProvider()
        {
            // The view model is assigned once in the constructor, so this normally returns its
            // lazily created provider rather than null.
            return this.wizardVM?.FunctionProvider;
        }

        /// <summary>
        /// Used for System call an plug-in UI control.
        /// </summary>
        /// <returns>
        /// Return a plug-in UI control
        /// </returns>
        public object CreateControl()
        {
            // Each call loads and builds a new wizard control; every control built this way shares
            // the one view model as its DataContext.
            this.wizard = GetWizard();

            // assign datacontext
            if (this.wizard != null)
            {
                this.wizard.DataContext = this.wizardVM;
            }

            // result
            return this.wizard;
        }

        /// <summary>
        /// Passes the actions offered to the frame on to the wizard, where the wizard control can
        /// bind to them.
        /// </summary>
        public void SetCurrentActions(System.Collections.Generic.IEnumerable<Fdt.Dtm.Functions.StandardActionItem> standardActions, System.Collections.Generic.IEnumerable<Welbetor.IA.Fcw.Datatypes.Actions.FcwApplicationSpecificActionItem> customActions)
        {
            this.wizardVM.SetCurrentActions(standardActions, customActions);
        }

        /// <summary>
        /// Gets the wizard.
        /// </summary>
        /// <returns>Return wizard.</returns>
        private static UserControl GetWizard()
        {
            // The wizard view lives in a separate library in the common files folder, so this
            // plug-in still loads when that library is not installed.
            var dllPath = System.IO.Path.Combine(Welbetor.IA.Fcw3.Common.PathUtil.GetCommonFilesPath(), "Welbetor.IA.Fcw.UI.ViewClassic.dll");
            if (!System.IO.File.Exists(dllPath))
            {
                // Classic UI are not exist.
                return null;
            }

            try
            {
                // If the type is not found, GetType returns null and CreateInstance throws
                // ArgumentNullException, which is caught below; a type that is not a UserControl
                // gives null through the "as" cast.
                return System.Activator.CreateInstance(System.Reflection.Assembly.LoadFrom(dllPath)
                    .GetType("Welbetor.IA.Fcw.UI.ViewClassic.Wizard.FcwWizard")) as UserControl;
            }
            catch (ArgumentNullException)
            {
            }
            catch (System.IO.FileNotFoundException)
            {
            }
            catch (System.IO.FileLoadException)
            {
            }
            catch (ArgumentException)
            {
            }
            catch (System.IO.PathTooLongException)
            {
            }
            catch (System.BadImageFormatException)
            {
            }

            // Every failure case ends here, so callers only have to handle a null control.
            return null;
        }
    }
}
