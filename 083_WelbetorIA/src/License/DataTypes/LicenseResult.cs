namespace Welbetor.IA.License.DataTypes
{
    /// <summary>
    /// The license result base class.
    /// </summary>
    public abstract class LicenseResult
    {
        /// <summary>
        /// The protected constructor means only derived types can create instances; each handler
        /// defines its own result subclass.
        /// </summary>
        protected LicenseResult()
        {
        }
    }
}
