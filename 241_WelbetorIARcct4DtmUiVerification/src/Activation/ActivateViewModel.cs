using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

using Fdt.Dtm;


using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel;

using Welbetor.IA.Rcct.Dtm.Message.Verification.Request;
using Welbetor.IA.Rcct.Dtm.Message;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Response;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties;
using Welbetor.IA.Rcct.Common.Utilities;
using Welbetor.IA.Rcct.Common.Util;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel;

#if !RELEASE
#endif

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.Activation
{
    #region ActivateViewModel
    public class ActivateViewModel : WizardPageBase
    {
        #region Constructor
        public ActivateViewModel(Welbetor.IA.WPF.Toolkit.Navigation.Wizard wizard, int id)
            : base(wizard, id)
        {
        }

        public override void InvokeWizardAction(int actionId)
        {
            switch (actionId)
            {
                case (int)WizardActionId.Active:
                    ShowLicenseAgreementView();
                    break;
                default:
                    base.InvokeWizardAction(actionId);
                    break;
            }
        }

        private void ShowLicenseAgreementView()
        {
            FunctionContext.Dispatcher.Invoke(new Action(()
                =>
                {
                    LicenseAgreementView licenseAgreementView = new LicenseAgreementView();
                    LicenseAgreementViewModel viewModel = new LicenseAgreementViewModel(licenseAgreementView);
                    licenseAgreementView.DataContext = viewModel;
                    bool? result = FunctionContext.ShowDialog(licenseAgreementView);

                    if (result ?? false)
                    {
                        this.OnActivate();
                    }
                }));
        }


        #endregion

        #region Property
        private bool isShowActivateView = false;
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
        #endregion

        #region override WizardPageBase
        public override void OnNext(IWizardPage from)
        {
            #region Change
            base.OnNext(from);

            this.OnStartupCheckActivate();           

            #endregion
        }

        private void OnStartupCheckActivate()
        {
            string license = RegistryUtilility.RetrieveRcctLicense();

            if (!string.IsNullOrEmpty(license) && !string.IsNullOrEmpty(license.Trim()))
            {
                this.ProcessMessage(new ActivateDtmRequestMessage(this.invokeId, license), OnStartupCheckActivateCompleted);
            }
            else
            {
                IsShowActivateView = true;

                wizardActions = new List<WizardActionItem>()
                {  
                    new WizardActionItem((int)WizardActionId.Active,Resources.Label_Active, Resources.Label_Active,true, true,ActionItemPostion.Right),
                };

                this.RaiseFunctionChanged();
            }          
        }

        private void OnStartupCheckActivateCompleted(DtmResponseMessage responseMessage)
        {
            if (responseMessage != null && responseMessage is ActivateDtmResponseMessage)
            {
                ActivateDtmResponseMessage msg = responseMessage as ActivateDtmResponseMessage;

                if (msg.IsActivated)
                {
                    GoNext();
                }
                else
                {
                    IsShowActivateView = true;

                    wizardActions = new List<WizardActionItem>()
                    {  
                        new WizardActionItem((int)WizardActionId.Active,Resources.Label_Active, Resources.Label_Active,true, true,ActionItemPostion.Right),
                    };

                    this.RaiseFunctionChanged();
                }
            }
            else
            {
                FunctionContext.EndBusy();
                FunctionContext.FrameUi.ShowMessageBox(
                    Resources.VerificationReportGenerationError, 
                    Resources.Rotamass,
                    MessageBoxButton.OK, MessageBoxImage.Hand);

                this.GoBack();
            }
        }

        #endregion
        
        #region Property
        private bool isLicenseKeyValidated = true;
        public bool IsLicenseKeyValidated
        {
            get { return isLicenseKeyValidated; }
            set
            {
                isLicenseKeyValidated = value;
            }
        }

        private string licenseKey = "";
        public string LicenseKey
        {
            get { return licenseKey; }
            set
            {
                licenseKey = value;
            }
        }
        #endregion

        #region Activate
        private void OnActivate()
        {      
            string license = this.LicenseKey;

            if (string.IsNullOrEmpty(license)|| string.IsNullOrEmpty(license.Trim()))
            {
                Action action = () =>
                {
                    FunctionContext.FrameUi.ShowMessageBox(
                    Resources.InvalidLicenseKey, 
                    Resources.Rotamass,
                    MessageBoxButton.OK, MessageBoxImage.Hand);
                };

                action.BeginInvoke(null,null);
            }
            else
            {
                this.CheckActivateState();
            }
        }

        public void CheckActivateState()
        {
            FunctionContext.StartBusy();

            this.ProcessMessage(new ActivateDtmRequestMessage(this.invokeId, this.LicenseKey), OnCheckActivateStateCompleted);
        }

        private void OnCheckActivateStateCompleted(DtmResponseMessage responseMessage)
        {
            FunctionContext.EndBusy();

            if (responseMessage != null && responseMessage is ActivateDtmResponseMessage)
            {
                ActivateDtmResponseMessage msg = responseMessage as ActivateDtmResponseMessage;

                if (msg.IsActivated)
                {
                    try
                    {
                        RegistryUtilility.WriteRcctLicenseKey(LicenseKey);
                        RegistryUtilility.WriteRcctVersion("1.0.0.0");

                        GoNext();
                    }
                    catch (Exception)
                    {
                        FunctionContext.FrameUi.ShowMessageBox(
                            Resources.InvalidLicenseKey,
                             Resources.Rotamass,
                            MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                }
                else
                {
                    FunctionContext.FrameUi.ShowMessageBox(
                        Resources.InvalidLicenseKey,
                         Resources.Rotamass,
                        MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
            else
            {
                FunctionContext.FrameUi.ShowMessageBox(
                    Resources.InvalidLicenseKey,
                     Resources.Rotamass,
                    MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        #endregion

        #region Overrides
        public override string Name
        {
            get { return string.Empty; }
        }

        public override string Header
        {
            get
            {
                return string.Empty;
            }
        }
        #endregion
    }
    #endregion
}
