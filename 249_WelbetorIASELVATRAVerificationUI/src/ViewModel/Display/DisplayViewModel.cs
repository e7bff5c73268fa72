/*
 * Runs the single page of the display check, where the user starts LCD test patterns through a
 * FlipPageViewModel and records a pass or fail. Done and Abort both stop a running test first and
 * only then save or finish, using the stop callback of FlipPages. The Done button tracks whether a
 * result is chosen: it is refreshed from the stored result when the page is entered and enabled
 * once a non-Blank result is picked. The picked result is written into Context.VFResult only on
 * Done.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.SELVATRA.Verification.Datatypes;
using Welbetor.IA.SELVATRA.Verification.Resources;
using Welbetor.IA.SELVATRA.Verification.UI.Model;
using Welbetor.IA.SELVATRA.Verification.UI.Utility;

namespace Welbetor.IA.SELVATRA.Verification.UI.ViewModel.Display
{
    public class DisplayViewModel : WizardPageBase
    {
        public VerificationResults selectedCheckResult;

        private FlipPageViewModel flipPages;

        /// <summary>
        /// Page Constructor
        /// </summary>
        public DisplayViewModel(Wizard wizard, int id)
            : base(wizard, id)
        {
        }

        public override void Initialize(VerificationFunctionContext context)
        {
            base.Initialize(context);
            // The flip-page model shares this page's context and wizard, which it uses to run
            // device sequences and to show errors.
            flipPages = new FlipPageViewModel(this.Context) {CurrentWizard = this.Wizard};
            specificActions = new List<YApplicationSpecificActionItemCustom>
                {
                    new YApplicationSpecificActionItemCustom((int)CustomActionIds.Done, Verification.Resources.Resources.Label_Done, Verification.Resources.Resources.Label_Done, false, true),
                    new YApplicationSpecificActionItemCustom((int)CustomActionIds.Abort, Verification.Resources.Resources.Label_Abort, Verification.Resources.Resources.Label_Abort, true, true),
                };
        }

        /// <summary>
        /// Invoke custom action
        /// </summary>
        /// <param name="actionId"></param>
        public override void InvokeCustomAction(int actionId)
        {
            switch (actionId)
            {
                case (int)CustomActionIds.Done:
                    DoDoneAction();
                    break;
                case (int)CustomActionIds.Abort:
                    DoAbortAction();
                    break;
                default:
                    base.InvokeCustomAction(actionId);
                    break;
            }
        }

        /// <summary>
        /// Do done command
        /// </summary>
        private void DoDoneAction()
        {
            // The result is saved only after the test is stopped; if the stop sequence fails, an
            // error is shown and this callback does not run. When no test is running, the callback
            // runs at once.
            FlipPages.AsyncStopLCDTestWorker(() =>
            {
                SaveCurrentResult();
                OnDataSaveAction();
            });
        }

        /// <summary>
        /// Do cancel command
        /// </summary>
        private void DoAbortAction()
        {
            // The confirmation prompt is run through the delegate's BeginInvoke, so it is shown
            // off the calling thread; Finish runs only after OK and a successful stop.
            Action action = () =>
                {
                    if (Context.UIFrame.ShowMessageBox(Resources.Resources.Message_Abort, Resources.Resources.Caption_Abort,
                        MessageBoxButton.OKCancel, MessageBoxImage.Warning) == MessageBoxResult.OK)
                    {
                        FlipPages.AsyncStopLCDTestWorker(() =>
                            {
                                Finish();
                            });
                    }
                };
            action.BeginInvoke(null, null);

        }

        private void SaveCurrentResult()
        {
            this.vfResult.SetLCDTestResult(SelectedCheckResult); 
        }

        private Model.VFResult vfResult
        {
            get
            {
                return Context.VFResult;
            }
        }

        public VerificationResults SelectedCheckResult
        {
            get
            {
                // Blank means nothing has been chosen on this page yet, so the stored result is
                // loaded; if the stored result is also Blank, it is read again on the next get.
                if (selectedCheckResult == VerificationResults.Blank)
                {
                    selectedCheckResult = vfResult.DisplayResult.Result;
                }
                return selectedCheckResult;
            }
            set
            {
                if (selectedCheckResult != value)
                {
                    selectedCheckResult = value;
                    this.RaisePropertyChanged("SelectedCheckResult");
                }
                // Any non-Blank value enables Done, even when it equals the current one; this
                // setter never disables it.
                if(selectedCheckResult != VerificationResults.Blank)
                {
                    EnableDisableButton(CustomActionIds.Done, true);
                    RaiseFunctionChanged();
                }
            }
        }


        public void EnableDisableButton(CustomActionIds actionId, bool enabled)
        {
            // An id missing from specificActions is ignored.
            var item = specificActions.Find(_ => _.ID.Equals((int)actionId));
            if (item != null)
            {
                item.Enabled = enabled;
            }
        }

        public override void OnNext(IWizardPage from)
        {
            base.OnNext(from);
            OnRefreshDoneButton();

        }

        /// <summary>
        /// Enables Done only when VFResult already holds a non-Blank display result, for example
        /// after an earlier visit saved one.
        /// </summary>
        private void OnRefreshDoneButton()
        {
            bool result = false;
            if (vfResult.DisplayResult.Result != VerificationResults.Blank)
            {
                result = true;
            }
            EnableDisableButton(CustomActionIds.Done, result);
            RaiseFunctionChanged();
        }

        public FlipPageViewModel FlipPages
        {
            get
            {
                return flipPages;
            }
        }

        // Define Custom Action IDs
        [Flags]
        public enum CustomActionIds
        {
            /// <summary>
            /// These values are cast to int and matched against the action item IDs, both here and
            /// when specificActions is built.
            /// </summary>
            None = 0,
            Back = 1,
            Next = 2,
            Skip = 3,
            Done = 4,
            Abort = 5
        }

        private DisplayImageInOtherWindowOperation reOpenImageOperation;

        private string GetImageName()
        {
            string imageName = string.Empty;
            // IDs follow FlipPageViewModel: 0 is the idle page and 6 the stopped page, both mapped
            // to LCD.png, while 1 to 5 map to their own test images; any other ID gives an empty
            // name.
            switch (this.FlipPages.SelectedPage.ID)
            {
                case 0:
                    imageName = "LCD.png";
                    break;
                case 1:
                    imageName = "LCD1.png";
                    break;
                case 2:
                    imageName = "LCD2.png";
                    break;
                case 3:
                    imageName = "LCD3.png";
                    break;
                case 4:
                    imageName = "LCD4.png";
                    break;
                case 5:
                    imageName = "LCD5.png";
                    break;
                case 6:
                    imageName = "LCD.png";
                    break;
            }
            return imageName;
        }


        RelayCommand reOpenImageCommand;
        public RelayCommand ReOpenImageCommand
        {
            get
            {
                if (reOpenImageCommand == null)
                {
                    reOpenImageCommand = new RelayCommand(
                      p => this.ReOpenImage(p));
                }
                return reOpenImageCommand;
            }
        }

        /// <summary>
        /// As on the connection page, a new display operation is created per call for the image
        /// chosen by GetImageName.
        /// </summary>
        public void ReOpenImage(object parameter)
        {          
            string originImage = Context.GetConfigFilePath(this.GetImageName());
            this.reOpenImageOperation = new DisplayImageInOtherWindowOperation(originImage);
            this.reOpenImageOperation.ReOpenImageCommand(Context, parameter);          
        }

        #region Implementation of IWizardPage

        public override string Header
        {
            get { return string.Empty; }
        }

        public override string Name
        {
            get { return string.Empty; }
        }

        #endregion
    }
}
