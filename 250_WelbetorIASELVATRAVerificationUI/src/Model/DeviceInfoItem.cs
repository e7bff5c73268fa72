/*
 * Holds one named device-information value as a pair of plain strings that stay writable after
 * construction.
 */
namespace Welbetor.IA.SELVATRA.Verification.UI.Report.Model
{
    /// <summary>
    /// class for device Infomation tiem
    /// </summary>
    public class DeviceInfoItem
    {
        private string value;
        public string Value
        {
            get { return value; }
            set { this.value = value; }
        }
        private string name;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        /// <summary>
        /// Stores both arguments as given, so null or empty strings are accepted unchanged.
        /// </summary>
        public DeviceInfoItem(string name, string value)
        {
            Name = name;
            Value = value;
        }
    }
}
