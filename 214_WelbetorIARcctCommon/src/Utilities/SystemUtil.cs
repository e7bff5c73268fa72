using System;

namespace Welbetor.IA.Rcct.Common.Utilities
{
    /// <summary>
    /// Provides methods for handling queries about the system region, language, and culture settings.
    /// </summary>
    public static class SystemUtil
    {
        #region Private members

        /// <summary>
        /// GEOCLASS_NATION and GEOID_JAPAN are the Win32 geo class and nation id values passed to
        /// and compared against GetUserGeoID.
        /// </summary>
        private const int GEOCLASS_NATION = 16;
        private const int GEOID_JAPAN = 122;
        private const int LCID_JAPAN = 1044; // 0x00000414
        #endregion

        #region Public members

        /// <summary>
        /// Check whether the operating system is region Japan .
        /// </summary>
        /// <returns> True if is Japan.</returns>
        public static bool IsJapanCurrentRegion()
        {
            int id = -1;

            try 
            {
               // A missing or wrong-architecture native library counts as not Japan. Other
               // exceptions propagate.
               id = SafeNativeMethods.GetUserGeoID(GEOCLASS_NATION);
            } 
            catch (DllNotFoundException)
            {
               return false;
            }
            catch (BadImageFormatException)
            {
               return false;
            }

            return GEOID_JAPAN == id;
        }

        #endregion
    }
}
