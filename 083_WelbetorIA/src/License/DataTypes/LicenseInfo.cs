namespace Welbetor.IA.License.DataTypes
{
    /// <summary>
    /// The license information base class.
    /// </summary>
    public abstract class LicenseInfo
    {
        /// <summary>
        /// The protected constructor means only derived types can create instances; concrete
        /// licence data subclasses this.
        /// </summary>
        protected LicenseInfo()
        {
        }
    }
}
