/*
 * Appends plain-text report lines to a file inside a per-device report folder. Start finds that
 * folder by scanning the subfolders of a search path for one whose FM\DeviceInfo.ini DeviceID
 * equals device type plus device ID. It then creates the DTM\Verification directory under it if
 * needed and opens the file for appending. After that, Write adds one line per call, and Stop
 * flushes and closes the file. The folder and the file base name are static, so every instance
 * shares them and the last Start decides them for all.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Welbetor.IA.VerificationTool.Datatypes;

namespace Welbetor.IA.VerificationTool.UI.Model
{
    /// <summary>
    /// Log output to txt file.
    /// </summary>
    public class VerificationToolTxtOutputLogger
    {
        /// <summary>
        /// Log file name.
        /// </summary>
        public static string FileNameBase = null;

        /// <summary>
        /// CreateDictory sets this to the report folder with a trailing backslash, so
        /// GetLogFileName can append the file name directly.
        /// </summary>
        private static string LogFolderPath = "";
        private static string LogFileExtention = ".txt";


        private StreamWriter logFile;           // File writer.
        private FileStream fileStream;          // File stream.

        /// <summary>
        /// Start logger
        /// </summary>
        /// <returns></returns>
        public bool Start(string fileNameBase, string deviceType, string deviceVersion, string deviceID)
        {
            bool isSucceed = false;

            if (CreateDictory(fileNameBase, deviceType, deviceVersion, deviceID))
            {
                try
                {
                    // FileMode.Append creates a missing file and otherwise writes at its end, so
                    // repeated runs with the same base name add to one file. FileShare.ReadWrite
                    // lets others open the file while it is held.
                    this.fileStream =
                        new FileStream(GetLogFileName(), FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
                    this.logFile = new StreamWriter(this.fileStream);
                    // With AutoFlush on, each WriteLine reaches the file at once, so lines already
                    // written are kept even if Stop is never called.
                    logFile.AutoFlush = true;
                    isSucceed = true;
                }
                catch
                {
                    if (this.logFile != null)
                    {
                        this.logFile.Close();
                        logFile = null;
                        fileStream = null;
                    }
                }
            }
            else
            {
                // When no folder could be found or created, the writer is cleared so that Write
                // returns false.
                this.logFile = null;
                this.fileStream = null;
            }

            return isSucceed;
        }

        /// <summary>
        /// Write log
        /// </summary>
        /// <param name="log"></param>
        /// <returns></returns>
        public bool Write(string log)
        {
            bool output = false;
            try
            {
                // Returns false without throwing when Start has not succeeded, after Stop, or when
                // the write itself raises an exception.
                if (logFile != null)
                {
                    logFile.WriteLine(log);
                    output = true;
                }
            }
            catch { }
            return output;
        }

        /// <summary>
        /// Stop logger
        /// </summary>
        public void Stop()
        {
            // A repeated call, or a call after a failed Start, does nothing because logFile is
            // already null.
            if (logFile != null)
            {
                logFile.Flush();
                logFile.Close();
                logFile = null;
            }
        }

        /// <summary>
        /// Create directory
        /// </summary>
        /// <param name="fileNameBase"></param>
        /// <returns></returns>
        private bool CreateDictory(string fileNameBase, string deviceType, string deviceVersion, string deviceID)
        {
            bool isSucceed = false;
            // The base name is stored before the folder lookup, so it changes even when Start then
            // fails.
            FileNameBase = fileNameBase;
            // An empty path means that no device folder matched. In that case nothing is created
            // and the method returns false.
            if (!String.IsNullOrEmpty(GetReportOutputFilePath(deviceType, deviceVersion, deviceID)))
            {
                try
                {
                    LogFolderPath = GetReportOutputFilePath(deviceType, deviceVersion, deviceID) + @"\";
                    if (!Directory.Exists(LogFolderPath))
                    {
                        Directory.CreateDirectory(LogFolderPath);
                    }
                    isSucceed = Directory.Exists(LogFolderPath);
                }
                catch
                {
                }
            }
            return isSucceed;
        }

        /// <summary>
        /// Get report output file path.
        /// </summary>
        /// <param name="deviceType">Device Type.</param>
        /// <param name="deviceVersion">Device Version.</param>
        /// <param name="deviceID">Device ID.</param>
        /// <returns>Return Report output file path with device type, device version and device ID.</returns>
        private string GetReportOutputFilePath(string deviceType, string deviceVersion, string deviceID)
        {
            string deviceFolderPath = string.Empty; // Device folder path.
            string reportFolderPath = string.Empty; // Report folder path.
            string deviceSearchPath = VerificationToolFilePathUtility.GetVeriReportTxtFilePath(deviceType, deviceVersion); // Device search path.

            try
            {
                DirectoryInfo directoryInfo = new DirectoryInfo(deviceSearchPath);
                if (Directory.Exists(deviceSearchPath))
                {
                    // Get device parent folder name.
                    List<DirectoryInfo> deviceParentFolderInfos = (from info in directoryInfo.GetDirectories() select info).ToList();
                    if (deviceParentFolderInfos.Count > 0)
                    {
                        foreach (DirectoryInfo deviceParentFolderInfo in deviceParentFolderInfos)
                        {
                            string deviceParentFolderName = deviceParentFolderInfo.Name;
                            string deviceParentFolderPath = Path.Combine(deviceSearchPath, deviceParentFolderName);

                            // Get device ID from FM\DeviceInfo.ini.
                            string deviceInfoFilePath = Path.Combine(deviceParentFolderPath, @"FM\DeviceInfo.ini");
                            string deviceIDReaded = OperationIniFile.ReadIniData("DeviceInfo", "DeviceID", deviceInfoFilePath);
                            // With a null or empty deviceID no subfolder can match, so the result
                            // is the empty string.
                            if (!string.IsNullOrEmpty(deviceID))
                            {
                                // Example: type "T" and ID "42" match only an ini DeviceID of
                                // exactly "T42". The comparison is ordinal and case-sensitive, and
                                // the first matching subfolder in enumeration order wins.
                                if (string.Equals(deviceIDReaded, deviceType + deviceID))
                                {
                                    // If device ID in FM\DeviceInfo.ini matches device type and device ID.
                                    deviceFolderPath = deviceParentFolderPath;
                                    break;
                                }
                            }
                        }
                    }

                    // Get report path.
                    if (!string.IsNullOrEmpty(deviceFolderPath))
                    {
                        reportFolderPath = Path.Combine(deviceFolderPath, @"DTM\Verification");
                    }
                }
            }
            catch { }

            // Empty when the search path is missing, when nothing matches, or when any exception
            // occurs during the scan.
            return reportFolderPath;
        }

        /// <summary>
        /// Get log file name 
        /// </summary>
        /// <returns></returns>
        private string GetLogFileName()
        {
            // Example: folder "D:\r\X\DTM\Verification\" with base "log1" gives
            // "D:\r\X\DTM\Verification\log1.txt".
            return LogFolderPath + FileNameBase + LogFileExtention;
        }
    }
}
