namespace Welbetor.IA.Rcct.Common.Utilities
{
    using System.Runtime.InteropServices;
    using System.Security;

    /// <summary>
    /// Wrapper class for Native DLL Functions
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    internal static class SafeNativeMethods
    {
        #region Kernel32
        /// <summary>
        /// Retrieves the current selection for the calling thread's current locale.
        /// </summary>
        /// <param name="geoId">Pass the one of the GeoId enums.</param>
        /// <returns>One of the GeoID enum value.</returns>
        [DllImport("kernel32.dll", EntryPoint = "GetUserGeoID")]
        internal static extern int GetUserGeoID(int geoId);

        #endregion
    }
}
