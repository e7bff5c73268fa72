/*
 * Base of a chain of responsibility: each handler holds an optional successor, fixed at
 * construction, to which a concrete Validate can defer input it does not recognise.
 */
namespace Welbetor.IA.License.Management.LicenseHandlers
{
    using Welbetor.IA.Dtm.License.Interfaces;
    using Welbetor.IA.License.DataTypes;

    public abstract class LicenseHandler : ILicenseHandler
    {
        private LicenseHandler successor;
        public LicenseHandler Successor
        {
            get
            {
                return this.successor;
            }

            private set
            {
                this.successor = value;
            }
        }
        public LicenseHandler(LicenseHandler successor)
        {
            this.Successor = successor;
        }
        /// <summary>
        /// Subclasses decide whether to handle or forward; the chain ends where Successor is null.
        /// </summary>
        public abstract LicenseResult Validate(LicenseInfo licenseInfo);

    }
}
