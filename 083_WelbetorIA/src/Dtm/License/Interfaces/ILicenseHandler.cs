using Welbetor.IA.License.DataTypes;

namespace Welbetor.IA.Dtm.License.Interfaces
{
    /// <summary>
    /// An interface for implementing license handlers.
    /// </summary>
    public interface ILicenseHandler
    {
        /// <summary>
        /// Validates the specified license information.
        /// </summary>
        /// <param name="licenseInfo">The license information.</param>
        /// <returns>License validation result.</returns>
        LicenseResult Validate(LicenseInfo licenseInfo);
    }
}
