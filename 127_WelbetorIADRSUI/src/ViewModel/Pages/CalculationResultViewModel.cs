/*
 * Runs the result page of the tank wizard. On activation it copies the point count and memo from
 * the shared UIParameters singleton, sends one tank calculation request through the data access
 * agent, and on success stores the returned results in UIParameters and rebuilds the table and
 * chart through the base UpdateData. Apply and CSV export need the table to hold exactly
 * NumOfPoints rows plus its fixed start and end rows. After the user changes the count, both stay
 * blocked until a recalculation refreshes the table. Back returns to the configurations page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Welbetor.IA.Dtm.AdvanceFunction.UI.Interface;
using Welbetor.IA.DRS.UI.Model;
using Welbetor.IA.DRS.UI.Resources;
using Welbetor.IA.DRS.Datatypes.Messages;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.DRS.Datatypes.Data;
using Welbetor.IA.DRS.UI.ViewModel.Wizard;
using Welbetor.IA.DRS.Datatypes.DataTypes;
using Welbetor.IA.DRS.UI.ViewModel.Pages;
using WPFCommon = WPF.MVVM.Componets;
using System.Collections;
using System.Windows.Controls;
using Microsoft.Win32;
using System.Windows;
using System.Windows.Threading;
using System.Windows.Documents;

namespace Welbetor.IA.DRS.UI.ViewModel.Pages
{
    public class CalculationResultViewModel : TankResultBaseViewModel
    {
        public CalculationResultViewModel()
        {
            this.Step = Strings.Page_Result;
            // Buttons is a flag combination; this page shows Back and Apply.
            this.Buttons = CustomActionsEnum.Back | CustomActionsEnum.Apply;
        }

        public override void OnActivePage()
        {
            base.OnActivePage();
            // The reads and the calculation are queued on the dispatcher, so they run after the
            // base activation has returned rather than inside it.
            this.FunctionContext.Dispatcher.BeginInvoke(new Action(() =>
            {
                this.NumOfPoints = UIParameters.NumOfPoints;
                this.TankMemo = UIParameters.TankMemo;
                CalculateDatas();
            }));
        }
        
        private void CalculateDatas()
        {
            // Old points are dropped before the request; the series is filled again from
            // ResultItems when UpdateData calls ShowResult.
            this.DataSeries.Points.Clear();
            IUIDataAccessAgent uiDataAccessAgent = this.FunctionContext.UIDataAccessAgent;
            List<AdvanceFunctionRequestMessage> requests = new List<AdvanceFunctionRequestMessage>();

            // A single request carries the converted tank parameters, the accepted point count and
            // the current UI culture.
            requests.Add(new TankCalculationRequestMessage()
            {
                Parameters = TankParameters.ConverToParameterInfo(this.Parameter),
                NumOfPoints = this.NumOfPoints,
                CultureInfo = this.FunctionContext.CurrentCulture
            });

            // Only the first message of the reply is inspected; a null reply or a first message of
            // another type is ignored with no feedback.
            uiDataAccessAgent.ProcessMessage(requests, (responseMessage) =>
            {
                if (responseMessage != null)
                {
                    TankCalculationResponseMessage response = responseMessage.FirstOrDefault() as TankCalculationResponseMessage;
                    if (response != null)
                    {
                        if (response.IsSucceed)
                        {
                            // On success the dispatcher runs the store-and-rebuild step, so
                            // UIParameters and the bound collections change on the UI thread.
                            this.FunctionContext.Dispatcher.BeginInvoke(new Action(() => {
                                UIParameters.TankResults = response.Results;
                                this.UpdateData();
                            }));
                        }
                        else
                        {
                            // On failure the server's error text is inserted into the localized
                            // message; this call runs directly in the callback, not through the
                            // dispatcher.
                            this.FunctionContext.UIFrame.ShowMessageBox(string.Format(Strings.ErrorMsg_StandardTankFailedToCalculate, response.ErrorMessage), Header, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        }
                    }
                }
            });
        }
        
        private WPFCommon.Commands.RelayCommand recalculateCommand;
        public ICommand RecalculateCommand
        {
            get
            {
                // Created once on first access; the can-execute check ignores its parameter.
                return recalculateCommand ?? (recalculateCommand = new WPFCommon.Commands.RelayCommand(OnRecalculate, (parameter) => { return OnCanRecalculate(); }));
            }
        }

        private bool OnCanRecalculate()
        {
            var val = false;

            // Recalculate is enabled only with valid input and a requested count that differs from
            // the rows shown. Example: 19 requested with 21 rows gives ResultCount 19, so it is
            // disabled; 25 requested makes it enabled.
            if (!HasError && this.NumOfPoints != this.ResultCount)
            {
                val = true;
            }

            return val;
        }

        private void OnRecalculate(object parameter)
        {
            // The error check is repeated, so running the command without its can-execute check
            // still cannot start a calculation with invalid input.
            if (!HasError)
            {
                this.CalculateDatas();
            }
        }

        protected override string DefaultCSVFileName
        {
            // Produces the body's display name, an underscore, and the local time formatted as
            // yyyyMMddHHmmss, followed by .csv.
            get { return string.Format("{0}_{1}.csv", Parameter.Body.GetDisplayName(), System.DateTime.Now.ToString("yyyyMMddHHmmss")); }
        }

        public override void InvokeStandardAction(YStandardActionId actionId)
        {
            if (actionId == YStandardActionId.Apply)
            {
                // Apply acts only with valid input and a table of NumOfPoints plus the start and
                // end rows. Otherwise it returns without reaching the base handler. Example: 19
                // points need 21 rows.
                if (!HasError && this.NumOfPoints == this.ResultItems.Count - 2)
                {
                    this.OnApply();
                }
                return;
            }
            base.InvokeStandardAction(actionId);
        }

        protected override bool OnCanExportCSV(object p)
        {
            // Uses the same row-count rule as Apply, so a changed but not yet recalculated count
            // disables export.
            return base.OnCanExportCSV(p) && this.NumOfPoints + 2 == this.ResultItems.Count;
        }
        
        public override void InvokeCustomAction(int actionId)
        {
            // ExportCSVCommand in the base class routes here through the Export id; any other id
            // goes to the base handler.
            if (actionId == (int)CustomActionsEnum.Export)
            {
                this.OnExport();
                return;
            }
            base.InvokeCustomAction(actionId);
        }

        public override IEnumerable<YApplicationSpecificActionItem> CustomActions
        {
            get
            {
                List<YApplicationSpecificActionItem> actions = new List<YApplicationSpecificActionItem>();
                // Back follows ActionEnabled, while Calculate is listed but always disabled.
                actions.Add(new YApplicationSpecificActionItem((int)CustomActionsEnum.Back, Strings.Button_Label_Back, Strings.Button_Label_Back, this.ActionEnabled));
                actions.Add(new YApplicationSpecificActionItem((int)CustomActionsEnum.Calculate, Strings.Button_Label_Calculate, Strings.Button_Label_Calculate, false));
                return actions;
            }
        }

        public override IEnumerable<YStandardActionItem> StandardActions
        {
            get
            {
                List<YStandardActionItem> actions = new List<YStandardActionItem>();
                // Apply's enabled state follows ActionEnabled only; the row-count rule is checked
                // when the action is invoked.
                actions.Add(new YStandardActionItem(YStandardActionId.Apply, Strings.Button_Label_Apply, this.ActionEnabled));
                return actions;
            }
        }

        public override void OnBack(Action<int> callBack)
        {
            // Back navigates to the configurations page regardless of the page's state.
            callBack((int)PageTypes.Configurations);
        }
    }
    
}
