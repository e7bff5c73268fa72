/*
 * Drives an activation wizard page: on entering the page it sends the license key stored in the
 * registry to the DTM and moves on if the DTM reports it activated. Otherwise it shows the
 * activation view and replaces the page's actions with a single Active action. Choosing Active
 * opens the license agreement dialog. Accepting it sends the LicenseKey entered on the page; on
 * success the key and a version string are written to the registry before going to the next page.
 * A missing or wrong reply to the startup check shows an error, ends the busy state and goes back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties;
using Welbetor.IA.WPF.Toolkit.Navigation;
using Fdt.Dtm;
using Welbetor.IA.Rcct.Dtm.Message;
using Fdt.Dtm.MarshalByRefObjects;
using Welbetor.IA.Rcct.Common.Utilities;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Request;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Response;
using Microsoft.Win32;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Activation
{
    /// <summary>
    /// Interaction logic for ActivateView.xaml
    /// </summary>
    public partial class ActivateView : UserControl
    {
        public ActivateView()
        {            
            InitializeComponent();            
        }
    }

    /// <summary>
    /// Page view model; IsShowActivateView and LicenseKey are the state shared by the startup
    /// check, the dialog path and the activation request.
    /// </summary>
    public class ActivateViewModel : WizardPageBase
    {
        public ActivateViewModel(Wizard wizard, int id)
            : base(wizard, id)
        {
           
        }

        #region WIZARD
        public override void InvokeWizardAction(int actionId)
        {
            // Action ids arrive as int and are cast to WizardActionId; only Active is handled
            // here, and every other id falls through to the base page.
            switch ((WizardActionId)actionId)
            {
                case WizardActionId.Active:
                    this.ShowLicenseAgreementView();
                    break;
                default:
                    base.InvokeWizardAction(actionId);
                    break;
            }
        }
        #endregion

        #region SHOW ACTIVATE VIEW

        private void ShowLicenseAgreementView()
        {
            // The dialog is built and shown inside Dispatcher.Invoke so the window is created on
            // the dispatcher's thread; Invoke waits until the delegate, including the dialog call,
            // returns.
            FunctionContext.Dispatcher.Invoke(new Action(
                    () =>
                    {
                        LicenseAgreementView actView = new LicenseAgreementView();
                        LicenseAgreementViewModel actVM = new LicenseAgreementViewModel(actView);
                        actView.DataContext = actVM;

                        bool? result = FunctionContext.ShowDialog(actView);

                        // Only an explicit true starts activation; false and null both leave the
                        // page as it is.
                        if (result == true)
                        {
                            this.OnActivate();
                        }
                        else
                        {
                            //do nothing.
                        }
                    }));
            
        }
        #endregion

        bool isShowActivateView = false;
        public bool IsShowActivateView
        {
            get { return isShowActivateView; }
            set {
                isShowActivateView = value;
                this.RaisePropertyChanged("IsShowActivateView");
            }
        }

        public override void OnNext(IWizardPage from)
        {         
            base.OnNext(from);

            // The startup check runs in both the online and the offline state, after the base
            // page's OnNext.
            if (FunctionContext.IsOnlineState)
            {                
                this.OnStartupCheckActivate();
            }
            else
            {                
                this.OnStartupCheckActivate();
            }
        }

        /// <summary>
        /// Reads the stored key; a key that is null, empty or only whitespace, such as "  ", counts
        /// as missing and shows the activation view at once without a DTM request.
        /// </summary>
        private void OnStartupCheckActivate()
        {
            // Retrieve license key.
            string licenseKey = RegistryUtilility.RetrieveRcctLicense();            

            // Register license key.                   
            if (!string.IsNullOrEmpty(licenseKey) && !string.IsNullOrEmpty(licenseKey.Trim()))
            {              
                // The reply arrives at OnStartupCheckActivateCompleted; invokeId is inherited,
                // since this class does not declare it.
                this.ProcessMessage(new ActivateDtmRequestMessage(this.invokeId, licenseKey), OnStartupCheckActivateCompleted);
            }            
            else
            {                
                this.IsShowActivateView = true;

                // Replaces the action list with one Active action on the right;
                // RaiseFunctionChanged comes after the assignment so the change is signalled once
                // the new list is in place.
                wizardActions = new List<WizardActionItem>()
                {
                    new WizardActionItem((int)WizardActionId.Active,Properties.Resources.Label_Active, Properties.Resources.Label_Active, true, true, ActionItemPostion.Right),
                };

                this.RaiseFunctionChanged();
            }
        }

        private void OnStartupCheckActivateCompleted(DtmResponseMessage responseMessage)
        {
            // Any reply that is null or not an ActivateDtmResponseMessage is treated as a failure
            // of the check, not as an unactivated key.
            if (responseMessage != null && responseMessage is ActivateDtmResponseMessage)
            {
                ActivateDtmResponseMessage response = responseMessage as ActivateDtmResponseMessage;
                if (response.IsActivated == true)
                {                    
                    this.GoNext();
                }
                else
                {                    
                    this.IsShowActivateView = true;

                    // Same action list as the missing-key path in OnStartupCheckActivate, so both
                    // paths leave the page in the same state.
                    wizardActions = new List<WizardActionItem>()
                    {
                        new WizardActionItem((int)WizardActionId.Active, Properties.Resources.Label_Active, Properties.Resources.Label_Active, true, true, ActionItemPostion.Right),
                    };

                    this.RaiseFunctionChanged();
                }
            }
            else
            {
                // Busy state is ended before the modal message box, then the wizard returns to the
                // previous page.
                FunctionContext.EndBusy();
                FunctionContext.FrameUi.ShowMessageBox(Properties.Resources.VerificationReportGenerationError, Properties.Resources.Rotamass, MessageBoxButton.OK, MessageBoxImage.Hand);  
                this.GoBack();
            }
        }

        #region ACTIVATION
        /// <summary>
        /// Plain flag with no change notification; starts true.
        /// </summary>
        bool isLicenseKeyValidated = true;

        public bool IsLicenseKeyValidated
        {
            get { return isLicenseKeyValidated; }
            set { isLicenseKeyValidated = value; }
        }

        /// <summary>
        /// Key sent by CheckActivateState and written to the registry on success; setting it raises
        /// no PropertyChanged, and it starts as an empty string.
        /// </summary>
        string licenseKey = "";

        public string LicenseKey
        {
            get { return licenseKey; }
            set { licenseKey = value; }
        }
        
        /// <summary>
        /// Active.
        /// </summary>
        private void OnActivate()
        {
            // Reads the property, so whitespace-only input is rejected here before any busy state
            // or DTM request.
            string licenseKey = this.LicenseKey;
            if (string.IsNullOrEmpty(licenseKey) || string.IsNullOrEmpty(licenseKey.Trim()))
            {
                // display error message.
                Action action = new Action(
                    () =>
                    {
                        FunctionContext.FrameUi.ShowMessageBox(Properties.Resources.InvalidLicenseKey, Properties.Resources.Rotamass, MessageBoxButton.OK, MessageBoxImage.Hand);                        
                    } );
                // Delegate BeginInvoke runs the message box asynchronously on a thread-pool
                // thread, so OnActivate returns without waiting for it.
                action.BeginInvoke(null, null);                           
            }
            else
            {
                //check license key.
                this.CheckActivateState();
            }
        }

        /// <summary>
        /// Public entry that starts the busy state and sends LicenseKey;
        /// OnCheckActivateStateCompleted ends the busy state on every path.
        /// </summary>
        public void CheckActivateState()
        {
            // set busy state.
            FunctionContext.StartBusy();

            this.ProcessMessage(new ActivateDtmRequestMessage(this.invokeId, this.LicenseKey), OnCheckActivateStateCompleted);
        }

        
        private void OnCheckActivateStateCompleted(DtmResponseMessage responseMessage)
        {
            // Ends busy first so each message box below appears with the busy state already
            // cleared.
            FunctionContext.EndBusy();

            if (responseMessage != null && responseMessage is ActivateDtmResponseMessage)
            {
                ActivateDtmResponseMessage response = responseMessage as ActivateDtmResponseMessage;
                if (response.IsActivated == true)
                {
                    // Key and version are written only after the DTM confirms activation, then the
                    // page advances; an exception from either write or from GoNext shows the
                    // invalid-key message and leaves the page where it is.
                    try
                    {
                        RegistryUtilility.WriteRcctLicenseKey(this.LicenseKey);
                        RegistryUtilility.WriteRcctVersion("1.0.0.0");

                        this.GoNext();               
                    }
                    catch (Exception ex)
                    {
                        FunctionContext.FrameUi.ShowMessageBox(Properties.Resources.InvalidLicenseKey, Properties.Resources.Rotamass, MessageBoxButton.OK, MessageBoxImage.Hand);
                    }                        
                }
                else
                {
                    // A refused key and a missing or wrong reply give the same invalid-key message
                    // and keep the page open for another attempt.
                    FunctionContext.FrameUi.ShowMessageBox(Properties.Resources.InvalidLicenseKey, Properties.Resources.Rotamass, MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
            else
            {
                FunctionContext.FrameUi.ShowMessageBox(Properties.Resources.InvalidLicenseKey, Properties.Resources.Rotamass, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }
        #endregion

        #region WIZARD PAGE BASE

        /// <summary>
        /// The page reports an empty string as its name.
        /// </summary>
        public override string Name
        {
            get { return string.Empty;}
        }
        #endregion
    }
    
}
