namespace Welbetor.IA.Dyf.Fcw.UI.Common.Utility
{
    using System;
    using System.IO;
    using Welbetor.IA.Dyf.Fcw.Datatypes;

    /// <summary>
    /// the class of the platform service. Fcw use when creating project.
    /// </summary>
    public class SystemUtil
    {
        private const int GEOCLASS_NATION = 16;
        private const int GEOID_JAPAN = 122;

        /// <summary>
        /// Judge current region is jap.
        /// </summary>
        /// <returns>True: jap,false :other.</returns>
        public static bool IsJapanCurrentRegion()
        {
            // Keeps -1 when the native call throws one of the caught exceptions below.
            int geoId = -1;
            try
            {
                geoId = SafeNativeMethods.GetUserGeoID(GEOCLASS_NATION);
            }
            catch (DllNotFoundException)
            {
                return false;
            }
            catch (BadImageFormatException)
            {
                return false;
            }

            // The returned id is compared with GEOID_JAPAN; any other value gives false.
            return GEOID_JAPAN == geoId;
        }

        /// <summary>
        /// Open file.
        /// </summary>
        /// <param name="path">path.</param>
        public static void OpenFile(string path)
        {
            try
            {
                // A path that does not exist is ignored silently.
                if (File.Exists(path))
                {
                    // The file opens maximized with its shell "open" verb, and the ShellExecute
                    // return code is not checked.
                    SafeNativeMethods.ShellExecute(IntPtr.Zero, "open", path, string.Empty, string.Empty, ShowCommandType.SW_SHOWMAXIMIZED);
                }
            }
            catch (DllNotFoundException)
            {
                throw;
            }
        }
    }
}
