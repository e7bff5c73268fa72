using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Welbetor.IA.Ofc.Common.Utility
{
    /// <summary>
    /// Provides utility for system
    /// </summary>
    public static class SystemUtil
    {
        #region Fields

        /// <summary>
        /// The constant of GeoClass.GEOCLASS_NATION
        /// </summary>
        private const int GEOCLASS_NATION = 16;

        /// <summary>
        /// The constant of GeoID.Japan
        /// </summary>
        private const int GEOID_JAPAN = 122;

        /// <summary>
        /// The constant of Japanese LCID
        /// </summary>
        public const int LCID_JAPAN = 0x0411;

        #endregion

        #region Method

        /// <summary>
        /// Determine current region is Japan.
        /// </summary>
        /// <returns>Current region is Japan then return true.</returns>
        public static bool IsJapanCurrentRegion()
        {
            // Japan value is 122 ("122" represents Japan in Geographical Position table)
            int regionId = -1;
            try
            {
                // GEOCLASS_NATION asks for the nation-level location instead of a region such as a
                // province or state.
                regionId = SafeNativeMethods.GetUserGeoID(GEOCLASS_NATION);
            }
            catch (DllNotFoundException)
            {
                // Windows XPではkernel32.dll経由で取得できないため、DLLが見つからないと例外が発生する。
                return false;
            }
            catch (BadImageFormatException)
            {
                // x64 OSにてWin32エントリポイントをP/Invoke経由で取得しようとすると、Win32例外が発生する。
                return false;
            }
            // Any other nation, or a failed call, gives false.
            return GEOID_JAPAN == regionId;
        }
        
        /// <summary>
        /// Get current user language format.
        /// </summary>
        /// <returns>current user language format</returns>
        public static int GetCurrentLanguageFormat()
        {
            // -1 is kept as the result when the native call throws, so callers should compare
            // against LCID_JAPAN and not expect a valid LCID.
            int langType = -1;
            try
            {
                // The LCID comes from the user's format settings, which can differ from the
                // display language and from the GeoID checked in IsJapanCurrentRegion.
                langType = SafeNativeMethods.GetUserDefaultLCID();
            }
            catch (Exception)
            {
            }

            return langType;
        }
        #endregion
    }

    /// <summary>
    /// The class is the access the native win32API is performed safely.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    internal static class SafeNativeMethods
    {
        /// <summary>
        /// Obtains the location identifier for the current user.
        /// </summary>
        /// <param name="geoId">Specifies a value indicating the type of geographical identifier to retrieve.</param>
        /// <returns>The return value identifies a geographical location.</returns>
        [DllImport("kernel32.dll", EntryPoint = "GetUserGeoID")]
        internal static extern int GetUserGeoID(int geoId);

        /// <summary>
        /// Get current user language format.
        /// </summary>
        /// <returns>current user language format</returns>
        [DllImport("kernel32.dll", EntryPoint = "GetUserDefaultLCID")]
        internal static extern int GetUserDefaultLCID();
    }
}
