/*
 * Appends one comma-separated line per call to a fixed log file under the common application data
 * folder, recording a tag's flow inputs and flow-coefficient results. WriteFlowCoefficientLog
 * builds the path and creates the folder, then calls CheckFileSize before opening the writer, so
 * an oversized log is moved to a single backup file before the new line goes in. Any exception
 * during the write is swallowed and reported as -1.
 */
using System;
using System.IO;

namespace Welbetor.IA.Ofc.UI.Common.Utility
{
    /// <summary>
    /// Writes the logs into file.
    /// </summary>
    public static class ModLog
    {

         /// <summary>
        /// Writes the flow coefficient log.
        /// </summary>
        /// <param name="tagInfo">The tag info.</param>
        /// <param name="flowRate">The flow rate.</param>
        /// <param name="flowRateUnit">The flow rate unit.</param>
        /// <param name="differentPressure">The different pressure.</param>
        /// <param name="differentPressureUnit">The different pressure unit.</param>
        /// <param name="staticPressure">The static pressure.</param>
        /// <param name="staticPressureUnit">The static pressure unit.</param>
        /// <param name="externalTemperature">The external temperature.</param>
        /// <param name="externalTemperatureUnit">The external temperature unit.</param>
        /// <param name="dischargeCofficient">The discharge cofficient.</param>
        /// <param name="gasExpansionFactor">The gas expansion factor.</param>
        /// <param name="reynoldsNumber">The reynolds number.</param>
        /// <param name="density">The density.</param>
        /// <param name="densityUnit">The density unit.</param>
        /// <param name="viscosity">The viscosity.</param>
        /// <param name="viscosityUnit">The viscosity unit.</param>
        /// <returns>0 on success; -1 on failure.</returns>
        public static int WriteFlowCoefficientLog(string tagInfo, object flowRate, string flowRateUnit, object differentPressure,
            string differentPressureUnit, object staticPressure, string staticPressureUnit,
            object externalTemperature, string externalTemperatureUnit, object dischargeCofficient,
            object gasExpansionFactor, object reynoldsNumber, object density, string densityUnit, object viscosity, string viscosityUnit)
        {

            int result = 0;

            try
            {
                // Uses the non-short-circuit & so every value's ToString runs; a null value
                // argument throws here, which the catch turns into -1 with nothing written. The
                // unit strings are not checked.
                bool hasValue = !string.IsNullOrEmpty( flowRate.ToString())
                        & !string.IsNullOrEmpty( differentPressure.ToString())
                        & !string.IsNullOrEmpty( staticPressure.ToString())
                        & !string.IsNullOrEmpty( externalTemperature.ToString())
                        & !string.IsNullOrEmpty( dischargeCofficient.ToString())
                        & !string.IsNullOrEmpty( gasExpansionFactor.ToString())
                        & !string.IsNullOrEmpty( reynoldsNumber.ToString())
                        & !string.IsNullOrEmpty( density.ToString())
                        & !string.IsNullOrEmpty( viscosity.ToString());

                string commonAppPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                string appDataPath = Path.Combine(commonAppPath, @"Welbetor\DTMs\FlowNavigator\Logs");
                string logPath = Path.Combine(appDataPath, "FlowCoeff.log");

                // Does nothing if the folder already exists, so calling it on every write is
                // harmless.
                Directory.CreateDirectory(appDataPath);

                // Must run before the StreamWriter opens the file, because rotation deletes the
                // log and an open writer would still be holding it.
                CheckFileSize(logPath);

                // Opens in append mode, creating the file if rotation just removed it or it never
                // existed.
                using (StreamWriter sw = new StreamWriter(logPath, true))
                {
                    // The separators are quoted literals, so the current culture cannot change
                    // them and rows keep one timestamp layout.
                    string insertDateTime = DateTime.Now.ToString("yyyy'-'MM'-'dd HH':'mm':'ss",
                        System.Globalization.CultureInfo.CurrentCulture);

                    if (hasValue)
                    {
                        // Labels, the timestamp and the tag are quoted, while numeric values are
                        // written unquoted, as their ToString output, each after its label.
                        sw.WriteLine("\"{0}\", \"Tag name\",\"{1}\",\"Flow ({2})\",{3},\"DP ({4})\",{5},\"SP ({6})\",{7}," +
                            "\"ET ({8})\",{9},\"Discharge coefficient \",{10},\"Expansion factor \",{11},\"Reynold number \",{12}," +
                            "\"Density data ({13})\",{14},\"Viscosity data ({15})\",{16},\"OK\"",
                            insertDateTime, tagInfo,
                            flowRateUnit, flowRate,
                            differentPressureUnit, differentPressure,
                            staticPressureUnit, staticPressure,
                            externalTemperatureUnit, externalTemperature,
                            dischargeCofficient,
                            gasExpansionFactor,
                            reynoldsNumber,
                            densityUnit, density,
                            viscosityUnit, viscosity
                            );
                    }
                    else
                    {
                        // The error row keeps the tag and units but writes 0 for every value and
                        // ends with "Error" instead of "OK"; the tag is not quoted here.
                        sw.WriteLine("\"{0}\",\"Tag name\",{1},\"Flow ({2})\",0,\"DP ({3})\",0,\"SP ({4})\",0,\"ET ({5})\",0," +
                            "\"Discharge coefficient\",0,\"Expansion factor\",0,\"Reynold number\",0,\"Density data ({6})\",0,\"Viscosity data ({7})\",0,\"Error\"",
                            insertDateTime, tagInfo, flowRateUnit,
                            differentPressureUnit,
                            staticPressureUnit,
                            externalTemperatureUnit,
                            densityUnit,
                            viscosityUnit
                            );
                    }
                }
            }
            catch
            {
                // Covers any failure, whether a null argument, an I/O error or a failed format.
                result = -1;
            }

            return result;
        }

        public static void CheckFileSize(string filePath)
        {
            // A missing log means there is nothing to rotate, so the first write simply creates
            // it.
            if (File.Exists(filePath))
            {
                //to copy file path
                string appendix = "FlowCoeff1.log";

                // Errors in rotation are swallowed, so the caller then appends to the existing log
                // unrotated.
                try
                {
                    // Size is taken in whole KB by integer division, so the check rotates only
                    // above 1024 KB: 1,100,000 bytes gives 1074 and rotates, while 1,049,000 bytes
                    // gives 1024 and does not.
                    FileInfo fileInfo = new FileInfo(filePath);

                    //calculate file size, KB.
                    int fileSize = (int)fileInfo.Length / (1024);

                    if (fileSize > 1024)
                    {
                        //copy file name and path
                        string copyFilePath = Path.Combine(Path.GetDirectoryName(filePath), appendix);

                        // Only one backup generation is kept; an older backup is discarded each
                        // time the log rotates.
                        if (File.Exists(copyFilePath))
                        {
                            File.Delete(copyFilePath);
                        }

                        File.Copy(filePath, copyFilePath, true);
                        // Removing the log makes the following append start a fresh file.
                        File.Delete(filePath);
                    }
                }
                catch
                {

                }
            }
        }
    }
}
