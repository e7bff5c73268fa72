using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Common.DataTypes.Actions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Welbetor.IA.Rcct4.UI.Concentration.Advanced
{
    /// <summary>
    /// Provides control of RCCT's window (Tool Bar) EventHandlers.
    /// This class must inherit from BaseFunctionProvider.  
    /// This class calls methods within the register viewModel to perform the actual action.
    /// </summary>
    internal class AdvancedFunctionProvider : BaseFunctionProvider
    {
        /// <summary>
        /// Null when the constructor receives a view model that is not an AdvancedViewModel,
        /// because of the "as" cast.
        /// </summary>
        private AdvancedViewModel vm;

        #region Constructor

        /// <summary>
        /// Standard constructor
        /// </summary>
        /// <param name="viewModel">the registered viewModel.</param>
        internal AdvancedFunctionProvider(ViewModelBase viewModel)
        {
            vm = viewModel as AdvancedViewModel;
        }
        #endregion
        #region Events

        /// <summary>
        /// EventHandler to notify an outside Provider the UI buttons have changed.
        /// </summary>
        public override event EventHandler OnFunctionChanged;

        #endregion


        #region Public Methods

        /// <summary>
        /// Invokes application specific actions.  The ids are determined by the ids supplied in the
        /// management.xml.
        /// </summary>
        /// <param name="actionId">id of actionto be invoked</param>
        /// <seealso cref="Welbetor.IA.Rcct.Common.FunctionLibrary.FunctionMgr.IFunctionReceiver"/>
        public override void OnInvokeCustomAction(int actionId)
        {
            // Each id maps to one view model method; unknown ids fall through to default and do
            // nothing.
            switch (actionId)
            {
                case (int)ActionId.Back:
                    vm.Back();
                    break;

                case (int)ActionId.Import:
                    vm.Import();
                    break;

                case (int)ActionId.Calculate:
                    vm.Calculate();
                    break;

                case (int)ActionId.Download:
                    vm.Download();
                    break;

                case (int)ActionId.Export:
                    vm.Export();
                    break;

                case (int)ActionId.Print:
                    vm.Print();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Invokes Standard actions
        /// </summary>
        /// <param name="actionId">id of action to be invoked</param>
        /// <seealso cref="Welbetor.IA.Rcct.Common.FunctionLibrary.FunctionMgr.IFunctionReceiver"/>
        public override void OnInvokeStandardAction(RcctStandardActionId actionId)
        {
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Updates the AppliationSpecificActions.
        /// </summary>
        internal void UpdateButtons()
        {
            // Copies the actions into a list so they can be addressed by position. The indexes
            // assume CustomActions holds at least six items in the order Back, Import, Calculate,
            // Download, Export, Print; fewer items throw ArgumentOutOfRangeException.
            List<RcctApplicationSpecificActionItem> actionItemsList = CustomActions.ToList();

            //Updates the AppliationSpecificActions state according to the ViewModel.
            actionItemsList[0].Enabled = vm.CanBack;
            actionItemsList[1].Enabled = vm.CanImport;
            actionItemsList[2].Enabled = vm.CanCalculate;
            actionItemsList[3].Enabled = vm.CanDownload;
            actionItemsList[4].Enabled = vm.CanExport;
            actionItemsList[5].Enabled = vm.CanPrint;

            // Listeners get the updated action list as the sender, not this provider. Nothing is
            // raised when no one has subscribed.
            if (OnFunctionChanged != null)
            {
                OnFunctionChanged(actionItemsList, new EventArgs());
            }
        }
        #endregion

    }
}
