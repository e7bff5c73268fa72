/*
 * Drives a wizard page with Back, Next, Skip, Done and Abort actions, mapping Back to Finish, Next
 * to GoNext and Abort to a confirmed cancellation, while other ids go to the base page.
 * Cancellation asks the user without blocking the caller. On OK it starts the busy state and saves
 * the results to the dataset, and the save callback ends busy, runs the tool-closing check if
 * saving failed, and then cancels the wizard. A lazily built command reopens a fixed image in
 * another window.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Fdt.Datatypes;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.VerificationTool.UI.Model;
using Welbetor.IA.VerificationTool.Resources;

namespace Welbetor.IA.VerificationTool.UI.ViewModel.InsResistance
{
    #region ConnectionViewModel
    /// <summary>
    /// ConnectionViewModel
    /// </summary>
    public class ConnectionViewModel : WizardPageBase
    {
        /// <summary>
        /// Holds the accessor created by the latest SaveInsResultToDataset call; each save replaces
        /// it with a new instance.
        /// </summary>
        private VerificationResultsAccess resultAccess;
        /// <summary>
        /// The fixed image file handed to every reopen operation.
        /// </summary>
        private String ImagePath = "InsulationResistance.png";
        private DisplayImageInOtherWindowOperation reOpenImageOperation;
        private RelayCommand reOpenImageCommand;

        [Flags]
        public enum CustomActionIds
        {
            None = 0,
            Back,
            Next,
            Skip,
            Done,
            Abort,
        }
        public ConnectionViewModel(Wizard wizard, int id)
            : base(wizard, id)
        {
            this.specificActions = new List<YApplicationSpecificActionItemCustom>() {
                new YApplicationSpecificActionItemCustom(
                    (int)CustomActionIds.Back,
                    Resources.Resources.Label_Back,
                    Resources.Resources.Label_Back,
                    false,
                    true),
                new YApplicationSpecificActionItemCustom(
                    (int)CustomActionIds.Next,
                    Resources.Resources.Label_Next,
                    Resources.Resources.Label_Next,
                    true,
                    true),
                new YApplicationSpecificActionItemCustom(
                    (int)CustomActionIds.Skip,
                    Resources.Resources.Label_Skip,
                    Resources.Resources.Label_Skip,
                    false,
                    true),
                new YApplicationSpecificActionItemCustom(
                    (int)CustomActionIds.Done,
                    Resources.Resources.Label_Done,
                    Resources.Resources.Label_Done,
                    false,
                    true),
                new YApplicationSpecificActionItemCustom(
                    (int)CustomActionIds.Abort,
                    Resources.Resources.Label_Abort,
                    Resources.Resources.Label_Abort,
                    true,
                    true)
            };
        }

        /// <summary>
        /// Skip, Done and any unknown id reach the base implementation through the default branch.
        /// </summary>
        public override void InvokeCustomAction(int actionId)
        {
            switch (actionId)
            {
                // Back
                case (int)CustomActionIds.Back:
                    // On this page Back is routed to Finish.
                    this.Finish();
                    break;
                // Next
                case (int)CustomActionIds.Next:
                    this.GoNext();
                    break;
                // Cancel
                case (int)CustomActionIds.Abort:
                    this.Cancel();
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
                return Resources.Resources.Step_Attention;
            }
        }

        public override void Cancel()
        {

            // BeginInvoke on the delegate lets Cancel return at once while the confirmation box is
            // shown on a worker thread. If the user picks Cancel in the box, nothing changes.
            new Action(() =>
            {
                if (FunctionContext.Instance.UIFrame.ShowMessageBox(
                        Resources.Resources.Message_Abort,
                        Resources.Resources.Caption_Abort,
                        System.Windows.MessageBoxButton.OKCancel,
                        System.Windows.MessageBoxImage.Warning) == System.Windows.MessageBoxResult.OK)
                {
                    SaveInsResultToDataset();
                }
            }).BeginInvoke(null, null);
        }

        /// <summary>
        /// Callback passed to SaveToDataset. It ends the busy state opened in
        /// SaveInsResultToDataset, runs the tool-closing check when result is false, and cancels
        /// the wizard whether or not the save succeeded.
        /// </summary>
        private void OnDataSaveAction(Boolean result, String error)
        {
            this.FunctionContext.EndBusy();

            if (!result)
            {
                ConnectionErrorMessageUtility.CheckAndCloseVerificationTool();
            }

            Wizard.Cancel();
        }

        private void SaveInsResultToDataset()
        {
            // Busy starts here and is ended only in OnDataSaveAction, so the page stays busy until
            // the save reports back.
            this.FunctionContext.StartBusy();

            resultAccess = new VerificationResultsAccess();
            resultAccess.SaveToDataset(OnDataSaveAction);
        }

        public RelayCommand ReOpenImageCommand
        {
            get
            {
                // The command is created on first access and reused afterwards, so every binding
                // gets the same instance.
                if (this.reOpenImageCommand == null)
                {
                    this.reOpenImageCommand = new RelayCommand((p) => this.ReOpenImage(p));
                }

                return this.reOpenImageCommand;
            }
        }

        public void ReOpenImage(Object parameter)
        {
            // Each call builds a new operation for the same image and passes the command parameter
            // through unchanged.
            reOpenImageOperation = new DisplayImageInOtherWindowOperation(ImagePath);
            reOpenImageOperation.ReOpenImageCommand(parameter);
        }
    }
    #endregion
}
