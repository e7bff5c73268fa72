/*
 * A wizard page that shows one insulation-resistance measurement and ends the wizard by saving
 * results. It builds its own button list and routes button clicks to back, next, finish or abort.
 * Done stays enabled only while the displayed measurement has no error and has a value, and Abort
 * is set to the opposite. Done, and an Abort the user confirms, both save the shared verification
 * result under a busy indicator with the buttons disabled. The save callback then re-enables Back
 * and Abort and calls Finish or Wizard.Cancel. A command reopens a fixed image file with the
 * operating system.
 */
using Welbetor.IA.VerificationTool.Datatypes;
using Welbetor.IA.VerificationTool.Resources;
using Welbetor.IA.VerificationTool.UI.Model;
using Welbetor.IA.VerificationTool.UI.ResultModel;
using Welbetor.IA.VerificationTool.UI.ViewModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using Welbetor.IA.WPF.Toolkit.Navigation;

namespace Welbetor.IA.VerificationTool.UI.ViewModel.InsResistance
{
    public class VerificationResultViewModel : WizardPageBase
    {
        /// <summary>
        /// Holds the raw name that was set; the getter does not return it as is but inserts it into
        /// a resource format.
        /// </summary>
        private string slectedTerminalName = string.Empty;
        /// <summary>
        /// A bare file name; DisplayImageWithOSTool joins it to the verification tool folder and
        /// shows an error box when the file does not exist.
        /// </summary>
        private string ImagePath = "InsulationResistance_RemoteSensor_Terminal.png";

        /// <summary>
        /// Replaced with a new instance on every save, whether the save comes from Done or from
        /// Abort.
        /// </summary>
        private VerificationResultsAccess resultAccess;

        private InsResistanceItemdisplayResult displayIR;

        /// <summary>
        /// These numbers are the IDs of the entries in specificActions and the values
        /// InvokeCustomAction switches on; Skip has no case there and falls to the base
        /// implementation.
        /// </summary>
        [Flags]
        public enum CustomActionIds : int
        {
            None = 0,
            Back = 1,
            Next = 2,
            Skip = 3,
            Done = 4,
            Abort = 5
        }

        public VerificationResultViewModel(Wizard wizard, int id)
            : base(wizard, id)
        {
            // EnableDisableButton and EnableButton find entries in this list by ID, so any ID that
            // is missing from it is silently ignored.
            specificActions = new List<YApplicationSpecificActionItemCustom>
            {
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Back, Resources.Resources.Label_Back, Resources.Resources.Label_Back),
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Next, Resources.Resources.Label_Next, Resources.Resources.Label_Next,false,true),
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Skip, Resources.Resources.Label_Skip, Resources.Resources.Label_Skip,false,true),
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Done, Resources.Resources.Label_Done, Resources.Resources.Label_Done,false,true),
                new YApplicationSpecificActionItemCustom((int)CustomActionIds.Abort, Resources.Resources.Label_Abort, Resources.Resources.Label_Abort)
            };
        }

        public override void InvokeCustomAction(int actionId)
        {
            switch (actionId)
            {
                case (int)CustomActionIds.Back:
                    GoBack();
                    break;
                case (int)CustomActionIds.Next:
                    GoNext();
                    break;
                case (int)CustomActionIds.Done:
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
            get { return Resources.Resources.Step_Measure_Resistance; }
        }

        public override void Cancel()
        {
            // Delegate.BeginInvoke runs the confirmation box asynchronously, so Cancel returns at
            // once; DoCncel runs only if the user answers OK.
            new System.Action(() =>
                    {
                        if (Welbetor.IA.VerificationTool.UI.FunctionContext.Instance.UIFrame.ShowMessageBox(
                        Resources.Resources.Message_Abort,
                        Resources.Resources.Caption_Abort,
                        MessageBoxButton.OKCancel,
                        MessageBoxImage.Exclamation)
                        == MessageBoxResult.OK)
                        {
                            DoCncel();
                        }
                    }).BeginInvoke(null, null);
        }

        /// <summary>
        /// Called when saving the results before cancel has completed.
        /// </summary>
        /// <param name="result"></param>
        /// <param name="error"></param>
        private void OnCancelDataSaveAction(bool result, string error)
        {
            // Pairs with StartBusy in DoCncel; it runs whether or not the save succeeded.
            this.FunctionContext.EndBusy();

            if (!result)
            {
                ConnectionErrorMessageUtility.CheckAndCloseVerificationTool();
            }

            EnableDisableButton(CustomActionIds.Back, true);
            EnableDisableButton(CustomActionIds.Done, false);
            EnableDisableButton(CustomActionIds.Abort, true);
            RaiseFunctionChanged();

            // The wizard is cancelled even after a failed save, once the connection check has run.
            Wizard.Cancel();
        }

        /// <summary>
        /// Do cancel
        /// </summary>
        private void DoCncel()
        {
            this.FunctionContext.StartBusy();

            // The parameterless access uses FunctionContext.Instance's agent and serializes
            // VerificationToolResult.Instance, not a per-wizard result.
            resultAccess = new VerificationResultsAccess();
            resultAccess.SaveToDataset(OnCancelDataSaveAction);

            //Disable All Button
            EnableDisableButton(CustomActionIds.Back, false);
            EnableDisableButton(CustomActionIds.Done, false);
            EnableDisableButton(CustomActionIds.Abort, false);
            // Publishes the changed Enabled flags so the host redraws the buttons while the save
            // is pending.
            RaiseFunctionChanged();
        }

        /// <summary>
        /// Called when saving the results before finish has completed.
        /// </summary>
        /// <param name="result"></param>
        /// <param name="error"></param>
        private void OnDataSaveAction(bool result, string error)
        {
            this.FunctionContext.EndBusy();

            if (!result)
            {
                ConnectionErrorMessageUtility.CheckAndCloseVerificationTool();
            }

            EnableDisableButton(CustomActionIds.Back, true);
            EnableDisableButton(CustomActionIds.Done, false);
            EnableDisableButton(CustomActionIds.Abort, true);
            RaiseFunctionChanged();

            // Finish is called even when the save failed, after the connection check.
            Finish();
        }

        /// <summary>
        /// Do finish
        /// </summary>
        private void DoneFinish()
        {
            this.FunctionContext.StartBusy();

            resultAccess = new VerificationResultsAccess();
            // Same save path as DoCncel; only the completion callback differs.
            resultAccess.SaveToDataset(OnDataSaveAction);

            //Disable All Button
            EnableDisableButton(CustomActionIds.Back, false);
            EnableDisableButton(CustomActionIds.Done, false);
            EnableDisableButton(CustomActionIds.Abort, false);
            RaiseFunctionChanged();
        }


        private void EnableDisableButton(CustomActionIds actionId, bool enabled)
        {
            // Find returns null when no entry has the ID, and then nothing changes.
            YApplicationSpecificActionItemCustom item = specificActions.Find(p => p.ID == (int)actionId);
            if (item != null)
            {
                item.Enabled = enabled;
            }
        }

        /// <summary>
        /// Gets or sets the IR.
        /// </summary>
        /// <value>
        /// The IR.
        /// </value>
        public InsResistanceItemResult IR { get; set; }

        /// <summary>
        /// Gets the display IR.
        /// </summary>
        /// <value>
        /// The display IR.
        /// </value>
        public InsResistanceItemdisplayResult DisplayIR
        {
            get
            {
                // The wrapper is created once, so the PropertyChanged handler is attached only one
                // time.
                if (displayIR == null)
                {
                    displayIR = new InsResistanceItemdisplayResult();
                    displayIR.PropertyChanged += new PropertyChangedEventHandler(OnDisplayAOPropertyChanged);
                }
                // Re-synced on every read: if IR is replaced, the next read of DisplayIR points
                // the same wrapper at the new object.
                if (displayIR.ResultData != IR)
                {
                    displayIR.ResultData = IR;
                }
                return displayIR;
            }
        }

        /// <summary>
        /// On next page load.
        /// </summary>
        /// <param name="from"></param>
        public override void OnNext(IWizardPage from)
        {
            base.OnNext(from);
            // The Done and Abort state is recomputed each time this page is entered by moving
            // forward.
            OnRefreshDoneButton();
        }

        private void OnRefreshDoneButton()
        {
            bool enabled = true;
            // Example: HasError false and MeasuredValue "12.3" leaves Done enabled; an empty
            // MeasuredValue disables it even without an error.
            if (DisplayIR.HasError)
            {
                enabled = false;
            }

            if (string.IsNullOrEmpty(DisplayIR.MeasuredValue))
            {
                enabled = false;
            }

            EnableButton(CustomActionIds.Done, enabled);
            // Abort is always the inverse of Done, so exactly one of the two is enabled after a
            // refresh.
            EnableButton(CustomActionIds.Abort, !enabled);
            RaiseFunctionChanged();
        }

        private void OnDisplayAOPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only MeasuredValue changes trigger a refresh; a change to HasError alone is picked
            // up only on the next MeasuredValue change or OnNext.
            if (e.PropertyName == "MeasuredValue")
            {
                OnRefreshDoneButton();
            }
        }

        private void EnableButton(CustomActionIds actionId, bool enabled)
        {
            // Same lookup as EnableDisableButton; an unknown ID changes nothing.
            YApplicationSpecificActionItemCustom item = specificActions.Find(p => p.ID == (int)actionId);
            if (item != null)
            {
                item.Enabled = enabled;
            }
        }

        /// <summary>
        /// Gets or sets the name of the slected terminal.
        /// </summary>
        /// <value>
        /// The name of the slected terminal.
        /// </value>
        public string SlectedTerminalName
        {
            get
            {
                // Example: after setting "T1", the getter returns
                // Label_Insulation_Resistance_EX1_C with "T1" put in its placeholder, not "T1"
                // itself.
                return string.Format(Resources.Resources.Label_Insulation_Resistance_EX1_C, slectedTerminalName);
            }
            set
            {
                slectedTerminalName = value;
            }
        }

        RelayCommand reOpenImageCommand;

        DisplayImageInOtherWindowOperation reOpenImageOperation;

        public RelayCommand ReOpenImageCommand
        {
            get
            {
                // Created on first read and then reused, so bindings see the same command instance
                // each time.
                return reOpenImageCommand ??
                    (reOpenImageCommand = new RelayCommand((p) =>
                    {
                        ReOpenImage(p);
                    }));
            }
        }

        public void ReOpenImage(object parameter)
        {
            // A new operation is made for each call, always with the same fixed image name, and
            // the parameter is not used to pick the image.
            reOpenImageOperation = new DisplayImageInOtherWindowOperation(ImagePath);
            reOpenImageOperation.ReOpenImageCommand(parameter);
        }
    }
}
