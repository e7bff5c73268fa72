/*
 * Base for maintenance CSV exports: it builds the file name, asks the user where to save, and
 * writes the file, while subclasses supply the prefix, title line and data body. SaveToCSV opens
 * the file, calls SaveFileHeader and then SaveData, and always closes it. Device information,
 * latch switch and sensor data are written by protected helpers that subclasses call from
 * SaveData. The default name continues numbering from the highest-numbered file already in the
 * output folder. Callers fill the public properties first, and failures are reported as false with
 * ErrorMessage set.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Welbetor.IA.CSVFileLib;
using Welbetor.IA.WPF.Toolkit.MVVM.Extensions;
using Welbetor.IA.SELVATRA.Maintenance.UI.Model;

namespace Welbetor.IA.SELVATRA.Maintenance.UI.Model
{
    public abstract class WaveDataCSVFile
    {
        /// <summary>
        /// This is static and writable, so a change affects every instance's file names and the
        /// search pattern.
        /// </summary>
        public  static string FileExtention = ".csv";
        /// <summary>
        /// Digit count of the file counter. GetMaxExistingFileNumber reads exactly this many
        /// characters after the prefix and underscore, so it must match the six-digit pattern in
        /// FormatNumber.
        /// </summary>
        public static int NumberPartWidth = 6;

        #region Methods that should be implemented in sub class
        public abstract string FilePrefix();

        protected abstract bool SaveFileHeader(CSVFile file);

        protected abstract bool SaveData(CSVFile file);
        #endregion

        #region Common Methods
        public string CreateFileName(int number, DateTime time)
        {
            // Prefix "P" with number 12 gives "P_000012_YYMMDD_HHMMSS.csv", with two digits for
            // each date and time field.
            return string.Format("{0}_{1}_{2}_{3}{4}",
                FilePrefix(),
                FormatNumber(number),
                FormatDate(time),
                FormatTime(time),
                FileExtention);
        }

        private string FormatNumber(int number)
        {
            // Pads to six digits. Larger numbers would print with more digits, which is why
            // GetDefaultFileName caps the number.
            return string.Format("{0:000000}", number);
        }

        private string FormatDate(DateTime date)
        {
            // Only the last two digits of the year are kept.
            return string.Format("{0:00}", date.Year % 100)
                + string.Format("{0:00}", date.Month)
                + string.Format("{0:00}", date.Day);
        }

        private string FormatTime(DateTime time)
        {
            return string.Format("{0:00}", time.Hour)
                + string.Format("{0:00}", time.Minute)
                + string.Format("{0:00}", time.Second);
        }

        public virtual bool SaveToCSV(string fileName)
        {
            // The file is closed in finally whatever happens. If opening fails, neither writer
            // runs.
            CSVFile file = new CSVFile();
            bool result = true;

            try
            {
                result = file.OpenFile(fileName, false);

                if (result)
                {
                    result = SaveFileHeader(file);
                }

                if (result)
                {
                    result = SaveData(file);
                }

                // A false result, whether from opening or from a writer, takes the file's own
                // error message. ErrorMessage is not cleared on success.
                if (!result)
                {
                    ErrorMessage = file.ErrorMessage;
                }
            }
            catch
                (Exception ex)
            {
                ErrorMessage = ex.Message;
                result = false;
            }
            finally
            {
                file.CloseFile();
            }

            return result;
        }

        public string ErrorMessage { get; set; }

        public virtual bool SaveFileDialog(out string fileName)
        {
            fileName = string.Empty;

            // Show SaveFileDialog box
            Microsoft.Win32.SaveFileDialog saveFileDialog = new Microsoft.Win32.SaveFileDialog();
            // Reset clears earlier dialog settings before the defaults below are applied.
            saveFileDialog.Reset();
            saveFileDialog.FileName = GetDefaultFileName();
            saveFileDialog.Filter = Resources.Resources.FileFilter_CSV;
            saveFileDialog.InitialDirectory = GetDefaultOutputFolder();

            // With a running WPF application the dialog is owned by its main window; otherwise it
            // opens without an owner.
            Nullable<bool> dlgResult = true;
            if (System.Windows.Application.Current != null)
            {
                System.Windows.Window mainwindow = System.Windows.Application.Current.MainWindow;
                dlgResult = saveFileDialog.ShowDialog(mainwindow);
            }
            else
            {
                dlgResult = saveFileDialog.ShowDialog();
            }

            if (dlgResult == true)
            {
                fileName = saveFileDialog.FileName;
            }

            // True only when the user confirmed. On cancel or close, fileName stays empty.
            return dlgResult == true;
        }

        protected virtual string GetDefaultOutputFolder()
        {
            // Personal resolves to the user's Documents folder.
            return Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        }

        protected virtual string GetDefaultFileName()
        {
            // With no existing file the maximum is -1, so numbering starts at 0. If the folder
            // holds "..._000041_...", the proposal is 42.
            int fileNbr = GetMaxExistingFileNumber() + 1;

            if (fileNbr < 0)
            {
                fileNbr = 0;
            }

            // Capped at 999999, the largest six-digit value. Once that number exists, every new
            // default name reuses it and differs only in date and time.
            if (fileNbr >= 999999)
            {
                fileNbr = 999999;
            }

            return CreateFileName(fileNbr, DateTime.Now);
        }

        /// <summary>
        /// Returns -1 when no file parses. The file pattern covers any name with this prefix, so a
        /// name that is too short is skipped.
        /// </summary>
        protected int GetMaxExistingFileNumber()
        {
            // The pattern matches the prefix, an underscore, any text, then ".csv".
            string filePrefix = FilePrefix() + "_*" + FileExtention;

            var saveDir = GetDefaultOutputFolder();
            string[] fileNames = Directory.GetFiles(saveDir, filePrefix);
            int FileNbr = -1;

            int length = fileNames.Length;
            for (int i = 0; i < length; i++)
            {
                int numPart;
                // The six characters after the prefix and underscore must parse as an integer. For
                // "P_000041_..." that is "000041", which gives 41. Names that are too short or not
                // numeric are ignored.
                if ((new FileInfo(fileNames[i])).Name.Length >= FilePrefix().Length + 1 + NumberPartWidth
                    && Int32.TryParse((new FileInfo(fileNames[i])).Name.Substring(FilePrefix().Length + 1, NumberPartWidth), out numPart))
                {
                    FileNbr = FileNbr < numPart ? numPart : FileNbr;
                }
            }

            return FileNbr;
        }
        #endregion

        /// <summary>
        /// The outer key is an information name such as "Tag" or "MS code". The inner dictionary
        /// holds one or more values, which are written on consecutive rows.
        /// </summary>
        public Dictionary<String, Dictionary<String, String>> DeviceInformations { get; set; }

        public Boolean IsIntegral { get; set; }

        /// <summary>
        /// For each entry of infolabelDic found in DeviceInformations, writes one row per inner
        /// value. The label appears only on the first row, and later rows start with an empty cell.
        /// A "Tag" with two values gives the label with the first value, then an empty cell with
        /// the second. Keys absent from DeviceInformations write nothing, and the method always
        /// returns true.
        /// </summary>
        private Boolean SaveInfo(Dictionary<String, String> infolabelDic, CSVFile file)
        {
          
            Boolean result = true;

            if (DeviceInformations != null && DeviceInformations.Count > 0)
            {
                foreach (KeyValuePair<String, String> kv in infolabelDic)
                {
                    if (DeviceInformations.ContainsKey(kv.Key))
                    {
                        var deviceInformation = DeviceInformations[kv.Key];
                        int itemcount = deviceInformation.Count;
                        for (int i = 0; i < itemcount; i++)
                        {
                            if (i == 0)
                            {
                                file.WriteCell(kv.Value);
                            }
                            else
                            {
                                file.WriteCell(String.Empty);
                            }

                            // ElementAt follows the inner dictionary's enumeration order. Only the
                            // values are written, not the inner keys.
                            file.WriteCell( string.Format("{0}", deviceInformation.ElementAt(i).Value));
                            file.WriteLineEnd();
                        }
                    }
                }          
            }
            return result;
        }

        protected Boolean SaveDeviceInformation(CSVFile file)
        {
            Boolean result = true;
            file.WriteLineEnd();
            
            // In each pair the key looks up DeviceInformations and the value is the label written.
            // "Long tag" rows therefore carry an empty label cell.
            result = SaveInfo(new Dictionary<String, String>() { { "Tag", "Tag" } }, file);
            result = SaveInfo(new Dictionary<String, String>() { { "Long tag", "" } }, file);

            // Sensor Information
            if (result)
            {
                file.WriteLineEnd();
                file.WriteLine("For Sensor:");
                result = SaveInfo(new Dictionary<String, String>() { { "MS code", "MS Code" }, { "Style code", "Style Code" }, { "Serial No.", "Serial No." } },file);                   
            }

            // Transmitter Information
            if (result && !IsIntegral)
            {
                // Transmitter rows are written only when IsIntegral is false. Their labels repeat
                // the sensor wording and are told apart only by the heading line above.
                file.WriteLineEnd();
                file.WriteLine("For Transmitter:");
                result = SaveInfo(new Dictionary<String, String>() { { "Transmitter MS code", "MS Code" }, { "TransmitterStyle code", "Style Code" }, { "Transmitter Serial No.", "Serial No." } },file);
            }

            return result;
        }

        public LatchSwitchTypes LatchSwitchType { get; set; }

        protected Boolean SaveLatchSwitch(CSVFile file)
        {
            Boolean result = true;
            file.WriteLineEnd();
            file.WriteCell("Latch Switch");
            file.WriteCell(string.Format("{0}", LatchSwitchType.GetLocalizedDescription()));
            file.WriteLineEnd();
            return result;
        }

        public float VortexFrequency { get; set; }

        public bool OutputFlowVelocity { get; set; }

        public float FlowVelocity { get; set; }

        public bool OutputLatchNoiseRatio { get; set; }

        public float LatchNoiseRatio { get; set; }

        public string AlarmNo { get; set; }

        public DateTime DateAndTime { get; set; }

        public string OperationTime { get; set; }

        protected Boolean SaveSensorData(CSVFile file)
        {
            Boolean result = true;
            file.WriteLineEnd();
            file.WriteCell("Vortex Frequency");
            // "g6" keeps at most six significant digits in invariant culture, so 1234.5678 is
            // written as "1234.57".
            file.WriteCell(VortexFrequency.ToString("g6",CultureInfo.InvariantCulture));
            file.WriteCell("Hz");
            file.WriteLineEnd();

            // The velocity and noise-ratio rows appear only when their Output flags are set.
            // Otherwise those values are left out entirely.
            if (OutputFlowVelocity)
            {
                file.WriteCell("Flow Velocity");
                file.WriteCell(FlowVelocity.ToString("g6", CultureInfo.InvariantCulture));
                file.WriteCell("m/s");
                file.WriteLineEnd();
            }

            if (OutputLatchNoiseRatio)
            {
                file.WriteCell("Noise Ratio");
                file.WriteCell(LatchNoiseRatio.ToString("g6", CultureInfo.InvariantCulture));
                file.WriteLineEnd();
            }

            file.WriteCell("Alarm");
            file.WriteCell(string.Format("{0}", AlarmNo));
            file.WriteLineEnd();
            file.WriteCell("Date");
            file.WriteCell(string.Format("{0}", GetFormatedDate(this.DateAndTime)));
            file.WriteLineEnd();
            file.WriteCell("Time");
            file.WriteCell(string.Format("{0}", GetFormatedTime(this.DateAndTime)));
            file.WriteLineEnd();

            file.WriteCell("Operation Time");
            file.WriteCell(string.Format("{0}", this.OperationTime));
            file.WriteLineEnd();
            return result;
        }

        private string GetFormatedTime(DateTime dateTime)
        {
             // "HH" gives a 24-hour clock, so 2:05:09 PM becomes "14:05:09".
             return dateTime.ToString("HH:mm:ss");
        }

        private string GetFormatedDate(DateTime dateTime)
        {
            // Quoted slashes are literal, so the separator is "/" under any culture rather than
            // the culture's own date separator.
            return dateTime.ToString("yyyy'/'MM'/'dd");
        }

    }
}
