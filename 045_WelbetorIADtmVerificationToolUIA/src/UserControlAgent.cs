/*
 * Builds the verification tool's WPF user control for a host that supplies a data access agent and
 * a UI frame. CreateControl creates a wizard view model and its view, fills the FunctionContext
 * returned by FunctionContext.Instance with culture, host services, the view's dispatcher and this
 * agent's shared variable objects, and then starts the wizard. The constructor rejects null
 * arguments, so both host services are set before any control is created. GetFunctionProvider
 * hands out FunctionProvider.Instance.
 */
using System;
using Welbetor.IA.Dtm.AdvanceFunction.UI.Interface;
using Welbetor.IA.VerificationTool.UI;
using System.Windows.Controls;
using Welbetor.IA.Dtm.VerificationTool.UI.AXG.HART.ViewModel;
using Welbetor.IA.WPF.Toolkit.Navigation;
using System.Windows;
using Welbetor.IA.Dtm.VerificationTool.UI.AXG.HART.Views;
using System.Threading;
using System.Globalization;
using Welbetor.IA.VerificationTool.UI.Model;
using Welbetor.IA.VerificationTool.UI.WriteProtect;

namespace Welbetor.IA.Dtm.VerificationTool.UI.AXG.HART
{
    public class UserControlAgent : IUserControlAgent
    {
        /// <summary>
        /// UIFunction object.
        /// </summary>
        private IUIFunction uiFunction;

        /// <summary>
        /// UIDataAccessAgent object.
        /// </summary>
        private IUIDataAccessAgent uiDataAccessAgent;

        /// <summary>
        /// Validation Tool Varilables
        /// </summary>
        private VerificationToolVariables Variables = new VerificationToolVariables();

        /// <summary>
        /// Validation Tool Dataset Varilables
        /// </summary>
        private VFDatasetVariables datasetVariables = new VFDatasetVariables();

        /// <summary>
        /// Write Protection Operation for Verification Tool
        /// </summary>
        private WriteProtectOperation writeProtect = new WriteProtectOperation();

        /// <summary>
        /// UserControlAgent constructor.
        /// </summary>
        public UserControlAgent(IUIDataAccessAgent uiDataAccessAgent, IUIFunction uiFunction)
        {
            // Check parameter.
            if (uiDataAccessAgent == null)
            {
                throw new ArgumentNullException("uiDataAccessAgent");
            }

            // Check parameter.
            if (uiFunction == null)
            {
                throw new ArgumentNullException("uiFunction");
            }

            // Assign parameter.
            this.uiDataAccessAgent = uiDataAccessAgent;
            this.uiFunction = uiFunction;
        }
        #region IUserControlAgent Members

        /// <summary>
        /// Create User Control.
        /// </summary>
        /// <returns>User Control</returns>
        public object CreateControl()
        {
            //Create ViewModel
            Wizard wizard = new Wizard(new VerificationToolWizard());

            //Create View.
            VerificationToolFunctionView functionView = new VerificationToolFunctionView();

            //Set FunctionContext
            FunctionContext context = GetFunctionContext();
            // The culture comes from the calling thread at creation time, so later culture changes
            // on that thread do not reach the context.
            context.CurrentCulture = Thread.CurrentThread.CurrentCulture;
            context.CurrentUICulture = CultureInfo.CurrentUICulture;
            context.UIFrame = uiFunction;
            context.UIDataAccessAgent = uiDataAccessAgent;
            context.Dispatcher = functionView.Dispatcher;
            context.BaseElement = functionView;

            // These three objects are created once per agent, so every control this agent creates
            // gets the same instances in its context.
            context.Variables = Variables;
            context.DatasetSaveVariables = datasetVariables;
            context.WriteProtect = writeProtect;

            // The view's DataContext is set before StartWizard runs, and the context is filled
            // before both.
            functionView.DataContext = wizard;

            wizard.StartWizard(null);

            return functionView;
        }

        /// <summary>
        /// Get the FunctionProvider.
        /// </summary>
        /// <returns>FunctionProvider</returns>
        public IFunctionProvider GetFunctionProvider()
        {
            return FunctionProvider.Instance;
        }

        /// <summary>
        /// Every CreateControl call writes its settings into whatever object
        /// FunctionContext.Instance returns, so a later call overwrites values set by an earlier
        /// one.
        /// </summary>
        private FunctionContext GetFunctionContext() {
                 return FunctionContext.Instance;
        }
        #endregion
    }
}
