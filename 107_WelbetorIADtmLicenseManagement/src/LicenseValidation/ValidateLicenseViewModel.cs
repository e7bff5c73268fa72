/*
 * Drives the license key entry screen. The view binds LicenseKey and Error and fires
 * SubmitCommand, which runs ValidateKey. A key that passes KcdHandler validation is stored in the
 * registry, and the parent container then swaps its content to the UI created by the license
 * agent. Otherwise an error text from the resources is shown. The parent and the agent are fixed
 * at construction, and both are required.
 */
using System;
using System.Windows.Input;
using Welbetor.IA.Dtm.LicenseManagement.CommonDatatypes;
using Welbetor.IA.Dtm.LicenseManagement.LicenseStorage;
using Welbetor.IA.Dtm.LicenseManagement.Interface;
using Welbetor.IA.Dtm.LicenseManagement.Overview;
using Welbetor.IA.Dtm.LicenseManagement.Properties;

namespace Welbetor.IA.Dtm.LicenseManagement.LicenseValidation
{
    public class ValidateLicenseViewModel : ViewModelBase
    {
        private ContainerViewModel parent;
        private ICommand submitCommand;
        private IUiLicenseAgent licenseAgent;

        private string licenseKey;
        public string LicenseKey
        {
            get { return licenseKey; }
            set 
            {
                licenseKey = value;
                OnPropertyChanged("LicenseKey");
            }
        }

        private string error;
        public string Error
        {
            get { return error; }
            set 
            {
                error = value;
                OnPropertyChanged("Error");
            }
        }

        public ICommand SubmitCommand
        {
            get
            {
                if (submitCommand == null)
                {
                    // Created on first access; the command parameter is ignored, because
                    // ValidateKey reads the bound licenseKey field instead.
                    submitCommand = new RelayCommand((k) => ValidateKey(k));
                }
                return submitCommand;
            }
        }

        public ValidateLicenseViewModel(ContainerViewModel parent, IUiLicenseAgent licenseAgent)
        {
            if (parent == null)
                throw new ArgumentNullException("parent");

            if (licenseAgent == null)
                throw new ArgumentNullException("licenseAgent");

            this.parent = parent;
            this.licenseAgent = licenseAgent;
        }

        public void ValidateKey(object obj)
        {
            if (string.IsNullOrEmpty(licenseKey))
            {
                Error = Resources.Error_LicenseKey_PleaseSpecify;
            }
            else
            {
                try
                {
                    // Validation runs before the write, so an invalid key never reaches the
                    // registry. Writing under HKEY_LOCAL_MACHINE can throw
                    // UnauthorizedAccessException without elevated rights, and the catch below
                    // handles that case.
                    if (KcdHandler.Validate(LicenseKey))
                    {
                        KcdHandler.Write(LicenseKey);

                        parent.ContentControlView = licenseAgent.CreateUIFunction();
                    }
                    else
                    {
                        Error = Resources.Error_LicenseKey_Invalid;                    
                    }
                }
                catch (UnauthorizedAccessException)
                {
                    Error = Resources.Error_AdministratorMode;
                }
            }
        }
    }
}
