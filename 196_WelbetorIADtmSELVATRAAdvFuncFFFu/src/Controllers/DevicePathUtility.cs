namespace Welbetor.IA.Dtm.SELVATRA.AdvFunc.FF.Functions.Controllers
{
    using System.IO;
    using System.Reflection;

    /// <summary>
    /// Device folders sit under the assembly folder, nested as vendor, model, then revision.
    /// </summary>
    internal static class DevicePathUtility
    {
        /// <summary>
        /// Gets the path to the assembly folder.
        /// </summary>
        public static string GetAssemblyDir()
        {
            // Depends on the executing assembly's location, so the folders move with the deployed
            // DLL.
            return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        }
        
        /// <summary>
        /// Gets the vendor dir.
        /// </summary>
        /// <param name="vendor">The vendor.</param>
        public static string GetVendorDir(string vendor)
        {
            return Path.Combine(GetAssemblyDir(), vendor);
        }

        /// <summary>
        /// Gets the path to to device folder.
        /// </summary>
        /// <param name="vendor">The vendor.</param>
        /// <param name="model">The model.</param>
        public static string GetDeviceDir(string vendor, string model)
        {
            return Path.Combine(GetVendorDir(vendor), model);
        }

        /// <summary>
        /// Gets the path to revision folder.
        /// </summary>
        /// <param name="vendor">The vendor.</param>
        /// <param name="model">The model.</param>
        /// <param name="revision">The revision.</param>
        public static string GetDeviceRevisionDir(string vendor, string model, string revision)
        {
            return Path.Combine(GetDeviceDir(vendor, model), revision);
        }
        
        /// <summary>
        /// Gets the welbetor code.
        /// </summary>
        public static string GetWelbetorCode()
        {
            // Used as the vendor folder name under the assembly folder.
            return "594543";
        }
    }
}
