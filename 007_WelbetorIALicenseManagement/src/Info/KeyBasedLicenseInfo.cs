/*
 * Carries a serial string as license input, so the key-based handler can recognise it by its type
 * and hand the serial to native decoding.
 */
namespace Welbetor.IA.License.Management.Info
{
    using Welbetor.IA.License.DataTypes;

    public class KeyBasedLicenseInfo : LicenseInfo
    {
        private string serial;
        public string Serial
        {
            get
            {
                return this.serial;
            }

            private set
            {
                this.serial = value;
            }
        }
        public KeyBasedLicenseInfo(string info)
        {
            this.Serial = info;
        }
    }
}
