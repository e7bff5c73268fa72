using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Welbetor.IA.Dyf.Fcw.Common.Utility
{
    /// <summary>
    /// Helper class for system settings.
    /// </summary>
    public class SystemUtil
    {
        /// <summary>
        /// GEOCLASS_NATION
        /// </summary>
        private const int GEOCLASS_NATION = 16;

        /// <summary>
        /// GEOID_JAPAN
        /// </summary>
        private const int GEOID_JAPAN = 122;

        /// <summary>
        /// is Japan
        /// </summary>
        /// <returns>true is Japan</returns>
        public static bool IsJapanCurrentRegion()
        {
            int regionId = -1;

            try
            {
                // GEOCLASS_NATION asks for the nation-level home location of the user, which is
                // separate from the locale.
                regionId = SafeNativeMethods.GetUserGeoID(GEOCLASS_NATION);
            }
            catch (DllNotFoundException)
            {
                return false;
            }
            catch (BadImageFormatException)
            {
                return false;
            }

            return GEOID_JAPAN == regionId;
        }

        /// <summary>
        /// GetCurrentLanguageFormat
        /// </summary>
        /// <returns>GetCurrentLanguageFormat</returns>
        public static int GetCurrentLanguageFormat()
        {
            // -1 stays the result when the call fails, so callers must treat it as an unknown
            // locale.
            int langFormat = -1;

            try
            {
                // Returns the user's default locale ID, which can differ from the UI culture used
                // by ResourceUtil.
                langFormat = SafeNativeMethods.GetUserDefaultLCID();
            }
            catch (Exception)
            {
            }

            return langFormat;
        }

    }

    /// <summary>
    /// SafeNativeMethods.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    internal static class SafeNativeMethods
    {
        /// <summary>
        /// Get User GeoID.
        /// </summary>
        /// <param name="geoClass">The geo class.</param>
        /// <returns>The current user's home location, in a GeoID Value specify geoClass value.</returns>
        [DllImport("kernel32.dll")]
        internal static extern int GetUserGeoID(int geoClass);
        
        /// <summary>
        /// Get User Default LCID.
        /// </summary>
        /// <returns>The locale identifier (LCID) associated.</returns>
        [DllImport("kernel32.dll")]
        internal static extern int GetUserDefaultLCID();
    }
}
