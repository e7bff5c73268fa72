/*
 * Ties the base provider's action lists to a StandardViewModel. Invoked custom ids are matched
 * against StandardViewModel.StandardAction values and call the corresponding view model method,
 * and standard actions do nothing. UpdateButtons copies the view model's Can flags onto the cached
 * action items by position and then raises OnFunctionChanged so a listener can refresh.
 */
using System;
using System.Linq;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Common.DataTypes.Actions;
using Welbetor.IA.Rcct4.UI.Concentration.Properties;
using Welbetor.IA.Rcct4.UI.Concentration.Standard;

namespace Welbetor.IA.Rcct4.UI.Concentration
{
    internal class StandardFunctionProvider : BaseFunctionProvider
    {
        internal StandardFunctionProvider(ViewModelBase viewModel)
        {
            // The as cast leaves vm null when the view model is not a StandardViewModel. Every
            // member below that uses vm then depends on this cast.
            vm = viewModel as StandardViewModel;
        }

        #region メソッド
        public override event EventHandler OnFunctionChanged;

        public override void OnInvokeCustomAction(Int32 actionId)
        {
            // An id that matches none of the cases is ignored.
            switch (actionId)
            {
                case (Int32)StandardViewModel.StandardAction.Back:
                    vm.Back();
                    break;
                case (Int32)StandardViewModel.StandardAction.Import:
                    vm.Import();
                    break;
                case (Int32)StandardViewModel.StandardAction.Calculate:
                    vm.Calculate();
                    break;
                case (Int32)StandardViewModel.StandardAction.Download:
                    vm.Download();
                    break;
                case (Int32)StandardViewModel.StandardAction.Export:
                    vm.Export();
                    break;
                case (Int32)StandardViewModel.StandardAction.Report:
                    vm.Print();
                    break;
                default:
                    break;
            }
        }

        public override void OnInvokeStandardAction(RcctStandardActionId actionId)
        {
        }
        #endregion

        internal void UpdateButtons()
        {
            // ToList copies references only, so setting Enabled changes the same cached items that
            // CustomActions returns. Index 0 to 5 follow the base order: Back, Import, Calculate,
            // Download, Export, Report.
            var actionList = CustomActions.ToList();
            actionList[0].Enabled = vm.CanBack;
            actionList[1].Enabled = vm.CanImport;
            actionList[2].Enabled = vm.CanCalculate;
            actionList[3].Enabled = vm.CanDownload;
            actionList[4].Enabled = vm.CanExport;
            actionList[5].Enabled = vm.CanPrint;

            // 機能モードが変更したことを
            // UIモジュールに通知
            if (OnFunctionChanged != null)
            {
                OnFunctionChanged(actionList, new EventArgs());
            }
        }
        private StandardViewModel vm;
    }
}
