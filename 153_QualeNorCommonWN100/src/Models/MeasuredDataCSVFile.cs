/*
 * Base for saving measured data to CSV: subclasses give a file prefix and write rows in SaveData.
 * SaveFileDialog proposes a timestamped name in the default folder, and SaveToCSV opens the chosen
 * file, calls SaveData and closes the file, leaving a failure reason in ErrorMessage.
 */
using QualeNor.Common.WN100.Common;
using QualeNor.Common.WN100.Resources;
using System;
using System.IO;
using System.Windows.Forms;
using Welbetor.IA.CSVFileLib;

namespace QualeNor.Common.WN100.Models
{
    public abstract class MeasuredDataCSVFile
    {
        /// <summary>
        /// Public static, so a change applies to every subclass.
        /// </summary>
        public static string FileExtention = SettingsConst.FileExtention;
        public static int NumberPartWidth = SettingsConst.NumberPartWidth;

        /// <summary>
        /// Set only when SaveToCSV fails; earlier text stays until the next failure.
        /// </summary>
        public string ErrorMessage { get; set; }


        public abstract string FilePrefix();
        protected abstract bool SaveData(CSVFile file);

        public string CreateFileName(DateTime time)
        {
            // Prefix, then yyyyMMdd, then HHmmss, then the extension; a time of 9:05:03
            // contributes 090503.
            return string.Format("{0}{1}{2}{3}",
                FilePrefix(), FormatDate(time), FormatTime(time), FileExtention);
        }

        public virtual bool SaveFileDialog(out string fileName)
        {
            fileName = string.Empty;
            SaveFileDialog strSaveCsvDialog = new SaveFileDialog();
            strSaveCsvDialog.Reset();
            // Building the default folder creates it on disk when it is missing.
            strSaveCsvDialog.FileName = Path.Combine(GetDefaultOutputFolder(), GetDefaultFileName());
            strSaveCsvDialog.Filter = DisplayParResource.FileFilterCSV;
            strSaveCsvDialog.RestoreDirectory = false;
            DialogResult result = strSaveCsvDialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                fileName = strSaveCsvDialog.FileName;
            }

            // fileName stays empty unless the user confirmed with OK.
            return result == DialogResult.OK;
        }

        public virtual bool SaveToCSV(string fileName)
        {
            CSVFile CsvFile = new CSVFile();
            // If an exception is thrown, the returned result is false.
            bool result = true;
            try
            {
                result = CsvFile.OpenFile(fileName, false);
                if (result)
                {
                    result = SaveData(CsvFile);
                }
                // Covers both a failed open and a failed SaveData, taking the CSV library's
                // message.
                if (!result)
                {
                    ErrorMessage = CsvFile.ErrorMessage;
                }
            }
            catch (Exception ee)
            {
                ErrorMessage = ee.Message;
                result = false;
            }
            finally
            {
                // Runs on every path, including after a failed open.
                CsvFile.CloseFile();
            }
            return result;
        }

        protected virtual string GetDefaultFileName()
        {
            // Uses the current local time.
            return CreateFileName(System.DateTime.Now);
        }

        protected virtual string GetDefaultOutputFolder()
        {
            if (!(new DirectoryInfo(SettingsConst.DefaultDirctory)).Exists)
            {
                Directory.CreateDirectory(SettingsConst.DefaultDirctory);
            }
            return SettingsConst.DefaultDirctory;
        }

        private string FormatDate(DateTime date)
        {
            // Zero-padded to four and two digits so names sort by time.
            return string.Format("{0:0000}", date.Year)
                   + string.Format("{0:00}", date.Month)
                   + string.Format("{0:00}", date.Day);
        }

        private string FormatTime(DateTime time)
        {
            return string.Format("{0:00}", time.Hour)
                   + string.Format("{0:00}", time.Minute)
                   + string.Format("{0:00}", time.Second);
        }
    }
}
