/*
 * Fronts license validation by asking the creator for a handler once at construction and
 * forwarding every Validate call to it unchanged, including a null result.
 */
namespace Welbetor.IA.License.Management
{
    using Welbetor.IA.License.Interfaces;
    using Welbetor.IA.Dtm.License.Interfaces;
    using Welbetor.IA.License.DataTypes;
    using LicenseHandlers;

    public class LicenseManager : ILicenseManager
    {
        private LicenseHandler licenseHandler;
        public LicenseManager(LicenseHandlerCreator licenseHandlerCreator)
        {
            // The creator must be non-null, and the handler fetched here is never replaced.
            this.licenseHandler = licenseHandlerCreator.LoadLicenseHandler();
         }
        public LicenseResult Validate(LicenseInfo licenseInfo)
        {
            return this.licenseHandler.Validate(licenseInfo);
        }


    }
}
