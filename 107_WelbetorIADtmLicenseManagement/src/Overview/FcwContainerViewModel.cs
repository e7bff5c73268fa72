using Welbetor.IA.Dtm.LicenseManagement.Interface;
using Welbetor.IA.Dtm.LicenseManagement.LicenseValidation;
using Welbetor.IA.Dtm.LicenseManagement.Properties;
using Welbetor.IA.Dtm.LicenseManagement.ResourceValidation;
using Welbetor.IA.Dtm.LicenseManagement.LicenseStorage;

namespace Welbetor.IA.Dtm.LicenseManagement.Overview
{
    /// <summary>
    /// Flow navigator container: error view, licensed screen, or license entry, depending on the
    /// dependency check.
    /// </summary>
    public class FcwContainerViewModel : ContainerViewModel
    {
        public FcwContainerViewModel(IUiLicenseAgent licenseAgent)
            : base(licenseAgent)
        {
        }

        /// <summary>
        /// Set by a wizard whose calculation library is older than it needs; a non-empty text is
        /// shown as the error instead of the wizard.
        /// </summary>
        public string CalculationInterfaceMisMatchMessage { get; set; }

        public override void ValidateAndRedirect()
        {
            Result testingDependencies = HasAllValidDependencies();
            // Errors come first, since HasError is always set together with IsValid false.
            if (testingDependencies.HasError)
            {
                /*
                 * Dependencies are invalid. Simply display error in ui.
                 */ 
                ErrorMessageView errorMessageView = new ErrorMessageView()
                {
                    DataContext = new ErrorMessageViewModel()
                    {
                        Error = testingDependencies.Error
                    }
                };

                ContentControlView = errorMessageView;
            }
            else if (testingDependencies.IsValid)
            {
                /*
                 * Known to be valid, from previous runs. Simply display the main function.
                 */ 
                ContentControlView =  UiLicenseAgent.CreateUIFunction();
            }
            else 
            {
                /*
                 * Validating for the first time, go to license validation.
                 */
                ContentControlView = new ValidateLicenseView();
                // The entry view model gets this container so it can swap in the licensed screen
                // after a good key.
                ContentControlView.DataContext = new ValidateLicenseViewModel(this, UiLicenseAgent);
            }
        }

        /// <summary>
        /// Checks in order: required files, registry versions, then the stored license; each later
        /// step runs only if the earlier ones pass.
        /// </summary>
        public override Result HasAllValidDependencies()
        {
            // Simply assume we're valid until proven wring since we first evaluate paremeter in client then in dtm.
            // It's possible that just because we have the dtm resource that the client's are invalid.
            Result result = new Result();
            result.IsValid = true;
            result.HasError = false;
            result.Error = string.Empty;

            if (FilesValidation.HasRequiredFiles())
            {
                RegistryVersionValidation.Result temp = RegistryVersionValidation.HasUpdatedVersion();
                if(temp.IsValid)
                {
                    if (!string.IsNullOrEmpty(CalculationInterfaceMisMatchMessage))
                    {
                        result.IsValid = false;
                        result.HasError = true;
                        result.Error = CalculationInterfaceMisMatchMessage;
                    }
                    // A missing or rejected stored key is not an error; it only sends the user to
                    // license entry.
                    else if (!KcdHandler.ReadAndValidate())
                        result.IsValid = false;
                }
                else
                {
                    result.IsValid = false;
                    result.HasError = true;
                    result.Error = temp.Error;
                }
            }
            else
            {
                result.IsValid = false;
                result.HasError = true;
                result.Error = Resources.Error_MissingFiles;
            }

            return result;
        }
    }

}
