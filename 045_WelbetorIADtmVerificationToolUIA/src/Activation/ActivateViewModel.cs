/*
 * Wizard page that checks activation when entered and advances at once if the product is already
 * activated. Otherwise it shows activation content with a single Active action. That action opens
 * a license agreement dialog, and accepting it validates LicenseKey through the same
 * ActivateOperationModel instance. An accepted key moves the wizard on, and a rejected one closes
 * the tool.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.VerificationTool.Resources;
using Welbetor.IA.VerificationTool.UI.ViewModel;
using Welbetor.IA.WPF.Toolkit.Navigation;

namespace Welbetor.IA.Dtm.VerificationTool.UI.AXG.HART.Activation
{
    public class ActivateViewModel : WizardPageBase
    {
        /// <summary>
        /// Active is the id given to the action item built in OnNext and matched in
        /// InvokeCustomAction.
        /// </summary>
        [Flags]
        public enum CustomActionIds
        {
            None,
            Active = 2,
        }

        public ActivateViewModel(Wizard wizard, int id)
            : base(wizard, id)
        {

        }

        /// <summary>
        /// Only Active is handled here; any other id goes to the base wizard page.
        /// </summary>
        public override void InvokeCustomAction(int actionId)
        {
            switch (actionId)
            {
                case (int)CustomActionIds.Active:
                    this.ShowLicenseAgreementView();
                    break;
                default:
                    base.InvokeCustomAction(actionId);
                    break;
            }
        }
        private void ShowLicenseAgreementView()
        {
            // Dispatcher.Invoke runs the modal dialog on the UI thread and waits for it to close.
            Welbetor.IA.VerificationTool.UI.FunctionContext.Instance.Dispatcher.Invoke(new Action(
                   delegate()
                   {
                       LicenseAgreementView view = new LicenseAgreementView();
                       LicenseAgreementViewModel licenseAgreementViewModel = new LicenseAgreementViewModel(view);
                       view.DataContext = licenseAgreementViewModel;
                       // ShowDialog returns a nullable bool, so only an explicit true starts
                       // activation; false or null leaves the page open with the Active action
                       // still offered.
                       if (view.ShowDialog() == true)
                       {
                           this.OnActivate();
                       }
                   }));
            
        }

        private bool isShowActivateView;
        private ActivateOperationModel activateOperation = new ActivateOperationModel();

        public bool IsShowActivateView
        {
            get
            {
                return isShowActivateView;
            }
            set
            {
                isShowActivateView = value;
                this.RaisePropertyChanged("IsShowActivateView");
            }
        }

        public override void OnNext(IWizardPage from)
        {
            base.OnNext(from);
            // The check reports through a callback; when r is true the page is skipped and none of
            // the activation content is shown.
            activateOperation.OnStartupCheckActivate((r) =>
            {
                this.IsLicenseKeyValidated = r;
                if (r)
                {
                   GoNext();
                   return;
                }

                this.IsShowActivateView = true;
                // The Active action is installed only on the failed-check path, and
                // RaiseFunctionChanged follows so the new action list is announced.
                this.customActions = new List<YApplicationSpecificActionItem>
                    {
                       new YApplicationSpecificActionItemCustom((int)CustomActionIds.Active,Resources.Label_Active,Resources.Label_Active,true,true)
                   };
                this.RaiseFunctionChanged();
            });
        }

        /// <summary>
        /// Starts as true and is overwritten by each check result; its setter raises no change
        /// notification.
        /// </summary>
        private bool isLicenseKeyValidated = true;
        public bool IsLicenseKeyValidated
        {
            get
            {
                return isLicenseKeyValidated;
            }
            set
            {
                isLicenseKeyValidated = value;
            }
        }

        private string licenseKey = "";
        public string LicenseKey
        {
            get
            {
                return licenseKey;
            }
            set
            {
                licenseKey = value;
            }
        }

        private void OnActivate()
        {
            var key = this.LicenseKey;
            // Null, empty and whitespace-only keys are rejected without calling the model; for
            // example "  " trims to empty and only shows the invalid-key message.
            if (String.IsNullOrEmpty(key) || String.IsNullOrEmpty(key.Trim()))
            {
                var action = new Action(() =>
                        {
                            Welbetor.IA.VerificationTool.UI.FunctionContext.Instance.UIFrame.ShowMessageBox(Resources.InvalidLicenseKey, Resources.Caption_Verification_Tool,
                            MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        });
                // BeginInvoke shows the message asynchronously, so OnActivate returns without
                // waiting for it to be dismissed.
                action.BeginInvoke(null, null);

                return;
            }
            activateOperation.CheckActivateState(key, (ret) =>
            {
                this.IsLicenseKeyValidated = ret;
                if (ret)
                {
                    GoNext();
                }
                else
                {
                    var action = new Action(() =>
                        {
                            Welbetor.IA.VerificationTool.UI.FunctionContext.Instance.UIFrame.ShowMessageBox(Resources.ActivationFailed, Resources.Caption_Verification_Tool,
                            MessageBoxButton.OK, MessageBoxImage.Hand);

                            // A rejected key does not leave the user on this page: after the
                            // failure message the frame is asked to close.
                            Welbetor.IA.VerificationTool.UI.FunctionContext.Instance.UIFrame.SendCloseRequest();
                                    
                        });
                    action.BeginInvoke(null, null);
                }
            });
        }
        public override string Name
        {
            get { return string.Empty; }
        }
    }
}
