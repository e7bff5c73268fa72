/*
 * Wizard page that decides whether the tool may proceed past activation. OnNext runs a license
 * check unless the context is offline with results from a dataset, which advances at once. When
 * the stored license fails, the page shows its activation view and offers one Activate action.
 * That action opens the license agreement dialog and, once it is accepted, checks the typed
 * LicenseKey. Success calls GoNext, while a failed typed key shows an error and asks the UI frame
 * to close.
 */
using System.Collections.Generic;
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.SELVATRA.AdvFunc.Datatypes.Utility;
using Welbetor.IA.SELVATRA.Verification.UI.Utility;
using Welbetor.IA.SELVATRA.Verification.Datatypes;
using Welbetor.IA.SELVATRA.Verification.UI.ViewModel;
using System;
using System.Windows;
using Welbetor.IA.SELVATRA.Verification.Resources;

namespace Welbetor.IA.SELVATRA.Verification.UI.Activation
{
    public class ActivateViewModel : WizardPageBase
    {
        /// <summary>
        /// custom action identifier of application specific actions.
        /// </summary>
        [Flags]
        public enum CustomActionIds
        {
            None = 0x00,
            /// <summary>
            /// Value 0x02 is the id passed to InvokeCustomAction by the Activate action built in
            /// CheckVerification.
            /// </summary>
            Active = 0x02,
        }

        /// <summary>
        /// show ActivateView flag.
        /// </summary>
        private bool isShowActivateView;
        private ActivateOperationModel activateOperation;
        private bool isLicenseKeyValidated = true;
        /// <summary>
        /// Holds the key typed for activation; an empty or whitespace value blocks the agreement
        /// dialog.
        /// </summary>
        private string licenseKey = "";

        public ActivateViewModel(Wizard wizard, int id)
            : base(wizard, id)
        {
        }

        /// <summary>
        /// Only the Active id, 2, is handled here; any other id goes to the base page.
        /// </summary>
        public override void InvokeCustomAction(int actionId)
        {
            if (actionId == (int)CustomActionIds.Active)
            {
                // active
                ShowLicenseAgreementView();
            }
            else
            {
                base.InvokeCustomAction(actionId);
            }
        }

        private void ShowLicenseAgreementView()
        {
            this.Context.Dispatcher.Invoke(new Action(() =>
            {
                LicenseAgreementView dlg = new LicenseAgreementView(Context.GetLicenseAgreementFilePath(Context.GetLicenseName()));
                LicenseAgreementViewModel licenseViewModel = new LicenseAgreementViewModel(dlg);
                dlg.DataContext = licenseViewModel;
                var license = this.LicenseKey;

                // A blank key is rejected before the agreement is shown, and the message box is
                // raised through BeginInvoke so this dispatcher call does not wait for it.
                if (string.IsNullOrEmpty(license) || string.IsNullOrEmpty(license.Trim()))
                {
                    //license agreement is invalid.
                    new Action(() =>
                    {
                        this.Context.UIFrame.ShowMessageBox(Resources.Resources.InvalidLicenseKey, Resources.Resources.Caption_Verification_Tool, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    }).BeginInvoke(null, null);
                }
                else
                {
                    // Only an explicit true from the dialog, set by its OK command, starts
                    // activation; false or null leaves the page as it is.
                    var result = Context.ShowDialog(dlg);
                    if (result == true)
                    {
                        OnActivate();
                    }
                }
            }), new object[] { });
        }

        #region Public Property Memender

        /// <summary>
        /// Flag of is showing the ActivateView.
        /// </summary>
        public bool IsShowActivateView
        {
            get
            {
                return this.isShowActivateView;
            }

            set
            {
                this.isShowActivateView = value;
                this.RaisePropertyChanged("IsShowActivateView");
            }
        }

        #endregion

        #region Override WizardPageBase Method
        public override void OnNext(IWizardPage from)
        {
            base.OnNext(from);
            if (Context.IsOnlineState)
            {
                DoOnlineActivateCheck();
            }
            else 
            {
                DoOfflineActivateCheck();
            }
        }
        #endregion

        private void DoOfflineActivateCheck()
        {
            // When results come from a dataset the check is skipped and the page advances;
            // otherwise the online check runs.
            if (Context.IsResultFromDataset)
            {
                GoNext();
            }
            else
            {
                DoOnlineActivateCheck();
            }
        }

        private void CheckVerification()
        {
            // Uses the stored license; a failure replaces the page's actions with a single
            // Activate item and then calls RaiseFunctionChanged.
            this.activateOperation = new ActivateOperationModel(Context);
            this.activateOperation.OnStartupCheckActivate((r) =>
            {
                this.IsLicenseKeyValidated = r;
                if (r)
                {
                    GoNext();
                }
                else 
                {
                    this.IsShowActivateView = true;
                    // The item's id is CustomActionIds.Active, so choosing it reaches
                    // InvokeCustomAction and the license dialog.
                    specificActions = new List<YApplicationSpecificActionItemCustom>() 
                       { 
                           new YApplicationSpecificActionItemCustom((int)CustomActionIds.Active,Resources.Resources.Label_Activate,Resources.Resources.Label_Activate,true, true)
                       };
                    this.RaiseFunctionChanged();
                }
            });
        }

        private void DoOnlineActivateCheck()
        {
            // Busy state is set before the check starts and cleared once CheckVerification
            // returns.
            Context.StartUIBusy();
            Context.IsBusy = true;
            CheckVerification();
            Context.EndUIBusy();
            Context.IsBusy = false;
        }

        #region License Methods
        /// <summary>
        /// Written by both check callbacks; the setter raises no property-change notification.
        /// </summary>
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

        public string LicenseKey
        {
            get
            {
                return licenseKey;
            }
            set {
                licenseKey = value;
            }
        }

        private void OnActivate() 
        {
            // Checks the typed key, not the stored one; a success also saves it to the registry
            // through CheckActivateState.
            this.activateOperation = new ActivateOperationModel(Context);
            string license = this.LicenseKey;
            this.activateOperation.CheckActivateState(license, (r) =>
             {
                 this.IsLicenseKeyValidated = r;
                 if (r)
                 {
                     GoNext();
                 }
                 else
                 {
                     //license agreement is invalid.
                     new Action(() =>
                     {
                         // On failure the error is shown and the UI frame is asked to close, both
                         // inside a BeginInvoke delegate.
                         this.Context.UIFrame.ShowMessageBox(Resources.Resources.ActivationFailed, Resources.Resources.Caption_Verification_Tool, MessageBoxButton.OK, MessageBoxImage.Hand);
                         this.Context.UIFrame.SendCloseRequest();
                     }).BeginInvoke(null, null);

                 }
             });
        }
        #endregion

        #region Public Property Updater
        public override string Name
        {
            get { return string.Empty; }
        }
        
        public override string Header
        {
            get { return string.Empty; }
        } 
        #endregion
    }
}
