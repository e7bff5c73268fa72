using System.IO;
using System.Reflection;

namespace Welbetor.IA.Dtm.Rcct4.AdvFunc.FF.Functions.Controllers
{
    /// <summary>
    /// Device path utility.
    /// </summary>
    internal static class DevicePathUtility 
    {

        /// <summary>
        /// Gets the asembly dir.
        /// </summary>
        /// <returns>The asembly dir.</returns>
        public static string GetAssemblyDir()
        {
            // Every device folder resolves relative to the folder holding this assembly, not the
            // host's working directory.
            return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        }

        /// <summary>
        /// Gets the vendor dir.
        /// </summary>
        /// <returns>The vendor dir.</returns>
        /// <param name="vendor">Vendor.</param>
        public static string GetVendorDir(string vendor)
        {
            return Path.Combine(GetAssemblyDir(), vendor);
        }

        /// <summary>
        /// Gets the device dir.
        /// </summary>
        /// <returns>The device dir.</returns>
        /// <param name="vendor">Vendor.</param>
        /// <param name="model">Model.</param>
        public static string GetDeviceDir(string vendor, string model)
        {
            // The layout is assembly dir, then vendor, then model, for example
            // <assemblyDir>\594543\0013.
            return Path.Combine(GetVendorDir(vendor), model);
        }

        /// <summary>
        /// Gets the device revision dir.
        /// </summary>
        /// <returns>The device revision dir.</returns>
        /// <param name="vendor">Vendor.</param>
        /// <param name="model">Model.</param>
        /// <param name="revision">Revision.</param>
        public static string GetDeviceRevisionDir(string vendor, string model, string revision)
        {
            // Adds one more level for the revision, as used by controllers whose view assembly
            // differs per revision.
            return Path.Combine(GetDeviceDir(vendor, model), revision);
        }

        /// <summary>
        /// Gets the welbetor code.
        /// </summary>
        /// <returns>The welbetor code.</returns>
        public static string GetWelbetorCode()
        {
            // This must stay equal to the text form of MANUFACTURER_ID, because IsSupport checks
            // the numeric id and the vendor folder is named by this string.
            return "594543";
        }
    }
}
