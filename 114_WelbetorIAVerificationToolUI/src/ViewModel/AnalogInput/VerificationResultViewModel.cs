/*
 * Drives the final result page of the analog-input check. It shows the stored analog-input result
 * and, when Done is pressed, runs a parameter rollback, saves the results, restores write
 * protection and finishes the wizard. Each stage starts from the previous stage's callback:
 * RollBackManager completion leads to VerificationResultsAccess.SaveToDataset, whose callback sets
 * write protection, whose callback calls Finish. The isDone flag and the Back and Done buttons are
 * switched off for the whole chain and switched back on when it ends or is cancelled. isDone also
 * gates the re-read command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.VerificationTool.Resources;
using Welbetor.IA.VerificationTool.UI.ResultModel;
using Welbetor.IA.VerificationTool.UI.Model;
using Welbetor.IA.VerificationTool.Datatypes;
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using System.Windows.Input;

namespace Welbetor.IA.VerificationTool.UI.ViewModel.AnalogInput
{
    public class VerificationResultViewModel : VerificationResultPage
    {
        /// <summary>
        /// Set to true by Done and kept true until the save chain ends or the rollback is
        /// cancelled. While it is true the re-read command cannot run.
        /// </summary>
        private bool isDone;
        public VerificationResultViewModel(Wizard wizard, int id)
            : base(wizard, id)
        {
            // At first only Back and Done are enabled. Next, Skip and Abort exist but start
            // disabled, and all five are visible.
            this.specificActions = new List<YApplicationSpecificActionItemCustom>
            {
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Back, Resources.Resources.Label_Back,
                    Resources.Resources.Label_Back, true,true),
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Next, Resources.Resources.Label_Next,
                    Resources.Resources.Label_Next, false,true),
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Skip, Resources.Resources.Label_Skip,
                    Resources.Resources.Label_Skip, false,true),
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Done, Resources.Resources.Label_Done,
                    Resources.Resources.Label_Done, true,true),
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Abort,Resources.Resources.Label_Abort,
                    Resources.Resources.Label_Abort, false,true),
            };
        }

        public override void InvokeCustomAction(int actionId)
        {
            switch (actionId)
            {
                case (int)CustomActionIds.Back:
                    GoBackTo(1);
                    break;
                case (int)CustomActionIds.Next:
                    GoNext();
                    break;
                case (int)CustomActionIds.Done:
                    isDone = true;
                    DoneFinish();
                    break;
                case (int)CustomActionIds.Abort:
                    Cancel();
                    break;
                default:
                    base.InvokeCustomAction(actionId);
                    break;
            }
        }

        public override string Name
        {
            get
            {
                return Resources.Resources.Step_Result;
            }
        }

        /// <summary>
        /// Runs after the dataset save. A failed save ends the busy state and calls the connection
        /// check, yet the write-protect step still follows. That step's callback ends busy, repeats
        /// the check if protection was not set, resets isDone and the buttons, and finishes.
        /// </summary>
        private void OnDataSaveAction(bool result, string error)
        {
            if (!result)
            {
                FunctionContext.EndBusy();
                ConnectionErrorMessageUtility.CheckAndCloseVerificationTool();
            }

            FunctionContext.WriteProtect.SetWriteProtect(delegate(bool p)
            {
                FunctionContext.EndBusy();
                if (!p)
                {
                    ConnectionErrorMessageUtility.CheckAndCloseVerificationTool();
                }

                this.isDone = false;
                EnableDisableButton(CustomActionIds.Back, true);
                EnableDisableButton(CustomActionIds.Done, true);
                RaiseFunctionChanged();
                Finish();
                
            });
        }

        private void DoneFinish()
        {
            this.FunctionContext.StartBusy();
            this.isDone = true;
            // Assigned with =, so this handler replaces any earlier one, and it is set before
            // StartRollBackParameter so that the completion is handled here. True goes on to the
            // save. Cancel keeps the page open with the buttons restored. Any other result ends
            // busy and runs the connection check.
            RollBackManager.RollbackCompleted = new EventHandler<SequenceCompletedEventArgs<SequenceResultType>>((object s, SequenceCompletedEventArgs<SequenceResultType> e) =>
            {
                if (e.Result == SequenceResultType.True)
                {
                    VerificationResultsAccess access = new VerificationResultsAccess();
                    access.SaveToDataset(OnDataSaveAction);
                }
                else if (e.Result == SequenceResultType.Cancel)
                {
                    FunctionContext.EndBusy();
                    isDone = false;
                    EnableDisableButton(CustomActionIds.Back, true);
                    EnableDisableButton(CustomActionIds.Done, true);
                    RaiseFunctionChanged();
                }
                else
                {
                    FunctionContext.EndBusy();
                    Model.ConnectionErrorMessageUtility.CheckAndCloseVerificationTool();
                }
            });
            // Back and Done stay disabled until one of the completion branches re-enables them, so
            // the chain is not started again from this page.
            EnableDisableButton(CustomActionIds.Back, false);
            EnableDisableButton(CustomActionIds.Done, false);
            RaiseFunctionChanged();
            RollBackManager.StartRollBackParameter();
        }

        /// <summary>
        /// Looks the action up by ID and ignores IDs that are not in the list. It raises no
        /// notification, so callers follow it with RaiseFunctionChanged.
        /// </summary>
        private void EnableDisableButton(CustomActionIds actionId, bool enabled)
        {
            YApplicationSpecificActionItemCustom item = specificActions.Find((YApplicationSpecificActionItemCustom item) => item.ID == (int)actionId);
            if (item != null)
            {
                item.Enabled = enabled;
            }
        }

        /// <summary>
        /// Arriving here backwards runs the base back handling and then the forward handling with
        /// the same source page.
        /// </summary>
        public override void OnBack(IWizardPage from)
        {
            base.OnBack(from);
            OnNext(from);
        }

        private RelayCommand reReadCommand;

        /// <summary>
        /// Created on first read. It can execute only while isDone is false, and it steps the
        /// wizard back one page.
        /// </summary>
        public ICommand ReReadCommand
        {
            get
            {
                if (null == reReadCommand)
                    this.reReadCommand = new RelayCommand((object p) => { this.OnReRead(p); }, (object p) => { return this.OnCanReRead(p); });

                return reReadCommand;
            }
        }

        bool OnCanReRead(object parameter)
        {
            return !isDone;
        }

        void OnReRead(object parameter)
        {
            Wizard.GoBack();
        }

        public AnalogInputItemResult AI
        {
            get
            {
                return VerificationToolResult.Instance.AnalogInputVerificationResult.Result;
            }
        }

        private AIItemDisplayResult displayAI;

        /// <summary>
        /// Keeps one display object and refreshes its strings only when AI returns a different
        /// object. Values use three decimals, so 4.5 shows as "4.500".
        /// </summary>
        public AIItemDisplayResult DisplayAI
        {
            get
            {
                if (null == displayAI)
                    displayAI = new AIItemDisplayResult();
                AnalogInputItemResult result = this.AI;
                if (displayAI.ResultData != result)
                {
                    displayAI.ResultData = result;
                    displayAI.InputValue = result.SettingValue.ToString("F3");
                    displayAI.MeasuredValue = result.MeasuredValue.ToString("F3");
                }
                return displayAI;
            }
        }
    }
}
