using System;
using System.Runtime.InteropServices;
using System.Security;
using Welbetor.IA.Dyf.Fcw.Datatypes;


namespace Welbetor.IA.Dyf.Fcw.UI.Common.Utility
{
    #region Class header
    /// Class		: Welbetor.IA.Dyf.Fcw.UI.Common.Utility.SafeNativeMethods
    /// File		: UI.Common\Utility\SafeNativeMethods.cs
    ///
    /// Version      	Date      	Changed By     	Description
    /// 2.0.0.0      			  	Initial Creation.
    #endregion
    /// <summary>
    /// This class contains the methods which call the unmanged functionalities.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    internal static class SafeNativeMethods
    {
        /// <summary>
        /// Returns Locale dependent information for a system-defined or user-defined location.
        /// Unmanaged Function
        /// </summary>
        /// <param name="geoId">system-defined or user-defined location identifier</param>
        /// <returns>geographical id</returns>
        [DllImport("kernel32.dll")]
        internal static extern int GetUserGeoID(int geoId);

        /// <summary>
        ///  Performs an operation on a specified file. 
        ///  Unmanaged Function
        /// </summary>
        /// <param name="hwnd">a window handle.</param>
        /// <param name="lpOperation">pointer to a null-terminated string, referred to in this case as a verb, 
        /// specifying the action to be performed. ("open")</param>
        /// <param name="lpFile">pointer to a null-terminated string that 
        /// specifies the file or object on which to execute the specified verb.</param>
        /// <param name="lpParameters">pointer to a null-terminated string 
        /// that specifies parameters to be passed to the application</param>
        /// <param name="lpDirectory">pointer to a null-terminated string that specifies the default (working) directory for the action.</param>
        /// <param name="nShowCmd">ShowWindow</param>
        /// <returns>If the function succeeds, it returns a value greater than 32. 
        /// If the function fails, it returns an error value that indicates the cause of the failure.
        /// </returns>
        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        internal static extern IntPtr ShellExecute(
            IntPtr hwnd,
            string lpOperation,
            string lpFile,
           string lpParameters,
            string lpDirectory,
            ShowCommandType nShowCmd);
    }
}
