using System;
using System.IO;

namespace Welbetor.IA.SELVATRA.AdvFunc.Datatypes.Utility
{ 
    /// <summary>
    /// Get the full path of file in PC
    /// </summary>
    public static class FilePathUtility
    {
        /// <summary>
        /// Relative path overload: the caller gives the device sub-folder, e.g. "TypeA\Rev2", and
        /// the file is placed inside it under the verification folder.
        /// </summary>
        public static String GetFilePath(String relativePath, String fileName)
        {
            return Path.Combine(GetDeviceFolderPath(relativePath), fileName);
        }

        public static String GetDeviceFolderPath(String relativePat)
        {
            // Formatting with "{0}" leaves the value as it is, so a relative path containing
            // separators gives nested folders.
            return Path.Combine(GetVerificationFolderPath(), String.Format(@"{0}", relativePat));
        }

        /// <summary>
        /// Get full file path in PC for verification data file
        /// </summary>
        public static String GetFilePath(String devType, String devRev, String fileName)
        {
            return Path.Combine(GetDeviceFolderPath(devType, devRev), fileName);
        }

        /// <summary>
        /// Get full folder path in PC for specific device
        /// </summary>
        public static String GetDeviceFolderPath(String devType, String devRev)
        {
            // The path is "<type>\Rev<rev>", e.g. type "0x5D" and rev "3" give
            // "...\VerificationTool_VYSeries\0x5D\Rev3".
            return Path.Combine(GetVerificationFolderPath(), String.Format(@"{0}\Rev{1}", devType, devRev));
        }

        /// <summary>
        /// Get the verification tool folder under the common application data folder
        /// </summary>
        public static String GetVerificationFolderPath()
        {
            // Shared by all users of the machine, so data from one user's checks is visible to the
            // others.
            return Path.Combine(GetProgramDataPath(), String.Format(@"Welbetor\DTMs\VerificationTool_VYSeries"));
        }

        /// <summary>
        /// Get common application data directory
        /// </summary>
        public static String GetProgramDataPath()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
        }
    }
}
