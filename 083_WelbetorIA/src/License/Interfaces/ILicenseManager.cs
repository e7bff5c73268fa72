using Welbetor.IA.License.DataTypes;

namespace Welbetor.IA.License.Interfaces
{
    /// <summary>
    /// A generic interface for managing licenses.
    /// </summary>
    public interface ILicenseManager
    {
        /// <summary>
        /// Validates the specified license information.
        /// </summary>
        /// <param name="licenseInfo">The license information.</param>
        /// <returns>License validation result.</returns>
        LicenseResult Validate(LicenseInfo licenseInfo);
    }
}
