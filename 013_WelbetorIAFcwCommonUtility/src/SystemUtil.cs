#region Using Directives
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;
using Microsoft.Win32;
using Welbetor.IA.Fcw.Datatypes;
#endregion  Using Directives

namespace Welbetor.IA.Fcw.Common.Utility
{
    /// <summary>
    /// System Utility.
    /// </summary>
    public static class SystemUtil
    {
        #region Constants

        /// <summary>
        /// Nation geoclass.
        /// </summary>
        private const int GEOCLASS_NATION = 16;

        /// <summary>
        /// Geo ID for Japan.
        /// </summary>
        private const int GEOID_JAPAN = 122;

        /// <summary>
        /// Language code for Japan.
        /// </summary>
        private const int LCID_JAPAN = 1044;

        /// <summary>
        /// Registry key of the FlowNavigator components, under HKEY_LOCAL_MACHINE.
        /// </summary>
        private const string FLOW_NAVIGATOR_SUB_KEY = @"SOFTWARE\WELBETOR\FlowNavigator\";

        #endregion Constants

        #region Methods

        /// <summary>
        /// Checks whether current region is Japan.
        /// </summary>
        /// <returns>true if the current region is Japan; otherwise, false.</returns>
        public static bool IsJapanCurrentRegion()
        {
            //try to get regional info
            int geo = -1;
            // Only missing-DLL and bad-image errors are caught. Any other exception from the
            // native call reaches the caller.
            try
            {
                //kernel32.dll is not present on Windows ME/98. Just catch the exception if dll not present
                geo = SafeNativeMethods.GetUserGeoID(GEOCLASS_NATION);
            }
            catch (DllNotFoundException)
            {
                // If the region cannot be read, the result is "not Japan", so any region-specific
                // behaviour is skipped.
                return false;
            }
            catch (BadImageFormatException) // Ignore this exception.
            {
                return false;
            }

            // A failed lookup leaves geo at -1, which never matches GEOID_JAPAN.
            return GEOID_JAPAN == geo;
        }

        /// <summary>
        /// Get the Current Region Language code.
        /// </summary>
        /// <returns> language code such as 1033, 1034. </returns>
        public static int GetCurrentLanguageFormat()
        {
            //try to get current language code
            int language = -1;
            try
            {
                // Every exception is swallowed, so -1 means the language could not be read.
                // Callers must treat -1 as unknown.
                language = SafeNativeMethods.GetUserDefaultLCID();
            }
            catch (Exception)
            {
            }

            return language;
        }

        /// <summary>
        /// Open File.
        /// </summary>
        /// <param name="path">the file path.</param>
        public static void OpenFile(string path)
        {
            try
            {
                // A missing file is ignored without any error; nothing is opened.
                if (File.Exists(path))
                {
                    // The ShellExecute return value is ignored, so a file with no associated
                    // program fails without notice. Only a missing shell32 is caught here.
                    SafeNativeMethods.ShellExecute(IntPtr.Zero, "open", path, "", "", ShowCommandType.SW_SHOWMAXIMIZED);
                }
            }
            catch (DllNotFoundException)
            {
            }
        }

        /// <summary>
        /// Gets the installed version of a FlowNavigator component, the "version" value of
        /// HKLM\SOFTWARE\WELBETOR\FlowNavigator\componentName.
        /// </summary>
        /// <param name="componentName">Registry sub key of the component, such as "Calculation".</param>
        /// <returns>The version text; empty when the key or the value is missing.</returns>
        public static string GetRegistryVersion(string componentName)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(Path.Combine(FLOW_NAVIGATOR_SUB_KEY, componentName)))
            {
                return key == null ? string.Empty : (key.GetValue("version") as string ?? string.Empty);
            }
        }
        #endregion Methods
    }

    /// <summary>
    /// Safe native methods class.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    internal static class SafeNativeMethods
    {
        /// <summary>
        /// Return user geo id.
        /// </summary>
        /// <param name="geoId">Geo Id identifier.</param>
        /// <returns>User's geo id.</returns>
        [DllImport("kernel32.dll")]
        internal static extern int GetUserGeoID(int geoId);

        /// <summary>
        /// Retrieves the current user default language LCID.
        /// </summary>
        /// <returns> LCID value. </returns>
        [DllImport("kernel32.dll")]
        internal static extern int GetUserDefaultLCID();

        /// <summary>
        /// Executes an operation on a specified file or opens an executable file associated with a specified file.
        /// </summary>
        /// <param name="hwnd">parent window. Note that don't pass handle of a Control here</param>
        /// <param name="lpOperation">verb</param>
        /// <param name="lpFile">specifies the file on which to execute the verb</param>
        /// <param name="lpParameters">only valid for executable files. Else, must be null</param>
        /// <param name="lpDirectory">sets the working directory for the executed action</param>
        /// <param name="nShowCmd">If SW_SHOWNORMAL return value is > 32, else it's the error code</param>
        /// <returns>If greater than 32 error do not occur</returns>
        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        internal static extern IntPtr ShellExecute(IntPtr hwnd, string lpOperation, string lpFile, string lpParameters, string lpDirectory, ShowCommandType nShowCmd);
    }
}
