using System;
using System.IO;

namespace Welbetor.IA.VerificationTool.Datatypes
{
    /// <summary>
    /// RS4 folder file Utility Method
    /// </summary>
    public static class VerificationToolFilePathUtility
    {
        /// <summary>
        /// Gets the file path.
        /// </summary>
        /// <param name="devType">Type of the device.</param>
        /// <param name="devRev">The device rev.</param>
        /// <param name="fileName">Name of the file.</param>
        /// <returns></returns>
        public static String GetFilePath(String devType, String devRev, String fileName)
        {
            // Result is
            // ProgramData\Welbetor\DTMs\VerificationTool\{devType}\Rev{devRev}\{fileName}.
            return Path.Combine(GetDeviceFolderPath(devType, devRev), fileName);
        }

        /// <summary>
        /// Gets the device folder path.
        /// </summary>
        /// <param name="devType">Type of the device.</param>
        /// <param name="devRev">The dev rev.</param>
        /// <returns></returns>
        public static String GetDeviceFolderPath(String devType, String devRev)
        {
            // For devType "X" and devRev "2" the folder ends in X\Rev2; the folder is not created
            // here.
            return Path.Combine(GetVerificationToolFolderPath(), String.Format(@"{0}\Rev{1}", devType, devRev));
        }

        /// <summary>
        /// Gets the folder searched for the verification report text of a device type and
        /// revision: its device folder, whose subfolders hold one device each.
        /// </summary>
        public static String GetVeriReportTxtFilePath(String devType, String devRev)
        {
            return GetDeviceFolderPath(devType, devRev);
        }

        /// <summary>
        /// Gets the verification tool folder under the ProgramData folder.
        /// </summary>
        /// <returns></returns>
        public static String GetVerificationToolFolderPath()
        {

            // The trace log also writes into this folder, so it must exist before the logger
            // rotates files.
            return Path.Combine(GetProgramDataPath(), String.Format(@"Welbetor\DTMs\VerificationTool"));
        }

        /// <summary>
        /// Method that returns the C:/ProgramData; usage is the same as Environment.GetFolderPath()
        /// </summary>
        /// <returns></returns>
        public static String GetProgramDataPath()
        {
            // CommonApplicationData is shared by all users of the machine, usually C:\ProgramData.
            return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
        }
    }
}
