namespace Welbetor.IA.SELVATRA.Maintenance.UI.Model
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using Welbetor.IA.CSVFileLib;
    using Welbetor.IA.WPF.Toolkit.MVVM.Extensions;
    using Welbetor.IA.SELVATRA.AdvFunc.Datatypes;

    /// <summary>
    /// Class VortexSensorPrognosisDataFile.
    /// </summary>
    /// <seealso cref="Welbetor.IA.YEW.Maintenance.UI.Model.WaveDataCSVFile" />
    public class VortexSensorPrognosisDataFile : WaveDataCSVFile
    {
        /// <summary>
        /// The file header
        /// </summary>
        public readonly string FILE_HEADER = Resources.Resources.CSV_File_Title_Sensor_Prognosis;

        /// <summary>
        /// Gets or sets the type of the prognosis select.
        /// </summary>
        /// <value>The type of the prognosis select.</value>
        public PrognosisSelectTypes PrognosisSelectType { get; set; }

        /// <summary>
        /// Gets or sets the type of the prognosis.
        /// </summary>
        /// <value>The type of the prognosis.</value>
        public PrognosisTypeTypes PrognosisType { get; set; }

        /// <summary>
        /// Gets or sets the prognosis level value.
        /// </summary>
        /// <value>The prognosis level value.</value>
        public float PrognosisLevelValue { get; set; }

        /// <summary>
        /// Gets or sets the prognosis alarm time value.
        /// </summary>
        /// <value>The prognosis alarm time value.</value>
        public uint PrognosisAlarmTimeValue { get; set; }

        /// <summary>
        /// Gets or sets the prognosis period value.
        /// </summary>
        /// <value>The prognosis period value.</value>
        public uint PrognosisPeriodValue { get; set; }

        /// <summary>
        /// Gets or sets the prognosis start time.
        /// </summary>
        /// <value>The prognosis start time.</value>
        public DateTime PrognosisStartTime { get; set; }

        /// <summary>
        /// Gets or sets the prognosis stop time.
        /// </summary>
        /// <value>The prognosis stop time.</value>
        public DateTime PrognosisStopTime { get; set; }

        /// <summary>
        /// Gets or sets the prognosis result.
        /// </summary>
        /// <value>The prognosis result.</value>
        public uint PrognosisResult { get; set; }

        /// <summary>
        /// Gets or sets the prognosis estimate time.
        /// </summary>
        /// <value>The prognosis estimate time.</value>
        public uint PrognosisEstimateTime { get; set; }

        /// <summary>
        /// Gets or sets the signal a logging data coef.
        /// </summary>
        /// <value>The signal a logging data coef.</value>
        public float signalALoggingDataCoef
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the signal a loggind datas.
        /// </summary>
        /// <value>The signal a loggind datas.</value>
        public List<uint> signalALoggindDatas
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the signal B logging data coef.
        /// </summary>
        /// <value>The signal B logging data coef.</value>
        public float signalBLoggingDataCoef
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the signal B loggind datas.
        /// </summary>
        /// <value>The signal B loggind datas.</value>
        public List<uint> signalBLoggindDatas
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the signal C logging data coef.
        /// </summary>
        /// <value>The signal C logging data coef.</value>
        public float signalCLoggingDataCoef
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the signal C loggind datas.
        /// </summary>
        /// <value>The signal C loggind datas.</value>
        public List<uint> signalCLoggindDatas
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the x1 logging data coef.
        /// </summary>
        /// <value>The x1 logging data coef.</value>
        public float x1LoggingDataCoef
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the x1 loggind datas.
        /// </summary>
        /// <value>The x1 loggind datas.</value>
        public List<uint> x1LoggindDatas
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the x2 logging data coef.
        /// </summary>
        /// <value>The x2 logging data coef.</value>
        public float x2LoggingDataCoef
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the x2 loggind datas.
        /// </summary>
        /// <value>The x2 loggind datas.</value>
        public List<uint> x2LoggindDatas
        {
            get;
            set;
        }

        /// <summary>
        /// File prefix
        /// </summary>
        /// <returns>string</returns>
        public override string FilePrefix()
        {
            // The prefix is taken from resources and marks files of this report type.
            return Resources.Resources.CSV_File_FilePrefix_SP;
        }

        /// <summary>
        /// Saves the file header.
        /// </summary>
        /// <param name="file">The file.</param>
        /// <returns>Indicates whether successfully save file&nbsp;<see cref="bool" />.</returns>
        protected override bool SaveFileHeader(CSVFile file)
        {
            // The title comes from resources, so its text follows the UI language and is not a
            // fixed marker.
            file.WriteLine(this.FILE_HEADER);
            return true;
        }

        /// <summary>
        /// Saves the data.
        /// </summary>
        /// <param name="file">The file.</param>
        /// <returns>Indicates whether successfully save data or not&nbsp;<see cref="bool" />.</returns>
        protected override bool SaveData(CSVFile file)
        {
            // Sections are written in a fixed order: device details, forecast settings and result,
            // then the traces. A later section is skipped once an earlier one reports failure.
            bool result = this.SaveDeviceInformation(file);
            if (result)
            {
                result = this.SaveSensorLoggingDataInfo(file);
            }

            if (result)
            {
                result = this.SaveSensorLoggingData(file);
            }

            return result;
        }

        /// <summary>
        /// Saves the sensor logging data information.
        /// </summary>
        /// <param name="file">The file.</param>
        /// <returns>Indicates whether successfully save information&nbsp;<see cref="bool" />.</returns>
        protected bool SaveSensorLoggingDataInfo(CSVFile file)
        {
            bool result = true;

            // Write data file blank line
            file.WriteLineEnd();

            // Prognosis Select Type
            result = this.SaveProgonisisSelect(file);

            // Prognosis Type
            result = this.SaveProgonisisType(file);

            // 	Level
            file.WriteCell("Level");
            // Invariant culture keeps the decimal point as "." so the value cannot be split into
            // two cells by a culture that uses a comma as decimal separator.
            file.WriteCell(this.PrognosisLevelValue.ToString("F2", CultureInfo.InvariantCulture));
            file.WriteLineEnd();

            // 	Alarm Time
            file.WriteCell("Alarm Time");
            file.WriteCell(this.PrognosisAlarmTimeValue.ToString(CultureInfo.InvariantCulture));
            file.WriteLineEnd();

            // 	Period
            file.WriteCell("Period");
            file.WriteCell(this.PrognosisPeriodValue.ToString(CultureInfo.InvariantCulture));
            file.WriteLineEnd();

            // The blank row separates the forecast settings from the dates and result.
            file.WriteLineEnd();

            // 	Start Date
            file.WriteCell("Start Date");
            // The "d" format in invariant culture writes the date as MM/dd/yyyy and drops the time
            // of day.
            file.WriteCell(this.PrognosisStartTime.ToString("d", CultureInfo.InvariantCulture));
            file.WriteLineEnd();

            // 	Stop Date
            file.WriteCell("Stop Date");
            file.WriteCell(this.PrognosisStopTime.ToString("d", CultureInfo.InvariantCulture));
            file.WriteLineEnd();

            // 	Result
            file.WriteCell("Result");
            // The raw result code is shown as localized text rather than a number.
            file.WriteCell(this.GetPrognosisResultDisplayValue(this.PrognosisResult));
            file.WriteLineEnd();

            // 	Estimate Time
            file.WriteCell("Estimate Time");
            file.WriteCell(this.PrognosisEstimateTime.ToString(CultureInfo.InvariantCulture));
            file.WriteLineEnd();

            return result;
        }

        /// <summary>
        /// Gets the prognosis result display value.
        /// </summary>
        /// <param name="result">The result.</param>
        /// <returns>string.</returns>
        private string GetPrognosisResultDisplayValue(uint result)
        {
            string value = string.Empty;
            if (result == (uint)PrognosisResultTypes.PRGU_RESULT_UNKNOWN)
            {
                value = Resources.Resources.PrognosisResultType_Unknown;
            }
            else if (result == (uint)PrognosisResultTypes.PRGU_RESULT_PASS)
            {
                value = Resources.Resources.PrognosisResultType_Pass;
            }
            else if (result == (uint)PrognosisResultTypes.PRGU_RESULT_FAILURE)
            {
                value = Resources.Resources.PrognosisResultType_Failure;
            }
            else
            {
                // Any code outside the three known values is shown as unknown, so the export never
                // fails on an unexpected result.
                value = Resources.Resources.PrognosisResultType_Unknown;
            }

            return value;
        }

        /// <summary>
        /// Saves the progonisis.
        /// </summary>
        /// <param name="file">The file.</param>
        /// <returns>bool.</returns>
        private bool SaveProgonisisSelect(CSVFile file)
        {
            bool result = true;

            file.WriteCell("Select");
            // The enum is written as its localized description, so the cell text depends on the UI
            // language and is not the enum name.
            file.WriteCell(string.Format("{0}", this.PrognosisSelectType.GetLocalizedDescription()));

            file.WriteLineEnd();

            return result;
        }

        /// <summary>
        /// Saves the progonisis.
        /// </summary>
        /// <param name="file">The file.</param>
        /// <returns>bool.</returns>
        private bool SaveProgonisisType(CSVFile file)
        {
            bool result = true;

            file.WriteCell("Type");
            // As with the select row, the text is the localized description rather than the enum
            // name.
            file.WriteCell(string.Format("{0}", this.PrognosisType.GetLocalizedDescription()));

            file.WriteLineEnd();

            return result;
        }

        /// <summary>
        /// Saves the sensor logging data.
        /// </summary>
        /// <param name="file">The file.</param>
        /// <returns>Indicates whether successfully save data&nbsp;<see cref="bool" />.</returns>
        private bool SaveSensorLoggingData(CSVFile file)
        {
            bool result = true;

            // A blank row separates the settings block from the trace table.
            file.WriteLineEnd();

            // The header column order is point, X1, X2, Signal A, Signal B, Signal C and must
            // match the order of the cells in each data row below; the data rows use a literal
            // comma, so the separator resource has to be a comma for the columns to line up.
            string line = Resources.Resources.CSV_Prognosis_Data_Point + Resources.Resources.CSV_Separator +
                          Resources.Resources.PrognosisSelectTypes_X1 + Resources.Resources.CSV_Separator +
                          Resources.Resources.PrognosisSelectTypes_X2 + Resources.Resources.CSV_Separator +
                          Resources.Resources.PrognosisSelectTypes_Signal_A + Resources.Resources.CSV_Separator +
                          Resources.Resources.PrognosisSelectTypes_Signal_B + Resources.Resources.CSV_Separator +
                          Resources.Resources.PrognosisSelectTypes_Signal_C;
            file.WriteLine(line);

            bool isAData = false;
            bool isBData = false;
            bool isCData = false;
            bool isX1Data = false;
            bool isX2Data = false;
            // A trace is written only when it has exactly 160 samples; a null list or any other
            // count leaves that column empty in every row rather than failing, so a short trace
            // never raises an index error.
            if (this.signalALoggindDatas != null && this.signalALoggindDatas.Count == 160)
            {
                isAData = true;
            }

            if (this.signalBLoggindDatas != null && this.signalBLoggindDatas.Count == 160)
            {
                isBData = true;
            }

            if (this.signalCLoggindDatas != null && this.signalCLoggindDatas.Count == 160)
            {
                isCData = true;
            }

            if (this.x1LoggindDatas != null && this.x1LoggindDatas.Count == 160)
            {
                isX1Data = true;
            }

            if (this.x2LoggindDatas != null && this.x2LoggindDatas.Count == 160)
            {
                isX2Data = true;
            }

            // Any exception while writing rows is swallowed and the method still returns true, so
            // a partial table can be reported as saved.
            try
            {
                // The first data row repeats index 0 under point -160; the loop then writes
                // indices 0..159 again as points -159..0, so index 0 appears twice and the file
                // holds 161 data rows. Changing either offset shifts every point label against its
                // value.
                file.WriteLine(
                    string.Format(
                        "{0},{1},{2},{3},{4},{5}",
                        -160,
                        isX1Data ? (this.x1LoggingDataCoef * this.x1LoggindDatas[0]).ToString("F2", CultureInfo.InvariantCulture) : string.Empty,
                        isX2Data ? (this.x2LoggingDataCoef * this.x2LoggindDatas[0]).ToString("F2", CultureInfo.InvariantCulture) : string.Empty,
                        isAData ? (this.signalALoggingDataCoef * this.signalALoggindDatas[0]).ToString("F2", CultureInfo.InvariantCulture) : string.Empty,
                        isBData ? (this.signalBLoggingDataCoef * this.signalBLoggindDatas[0]).ToString("F2", CultureInfo.InvariantCulture) : string.Empty,
                        isCData ? (this.signalCLoggingDataCoef * this.signalCLoggindDatas[0]).ToString("F2", CultureInfo.InvariantCulture) : string.Empty));

                // Each trace holds 160 raw samples; point labels run from -159 for index 0 up to 0
                // for index 159, so the newest sample is assumed to sit at point 0. Example: i =
                // 10 is written as point -149.
                for (int i = 0; i < 160; i++)
                {
                    file.WriteLine(
                        string.Format(
                            "{0},{1},{2},{3},{4},{5}",
                            -160 + i + 1,
                            isX1Data ? (this.x1LoggingDataCoef * this.x1LoggindDatas[i]).ToString("F2", CultureInfo.InvariantCulture) : string.Empty,
                            isX2Data ? (this.x2LoggingDataCoef * this.x2LoggindDatas[i]).ToString("F2", CultureInfo.InvariantCulture) : string.Empty,
                            isAData ? (this.signalALoggingDataCoef * this.signalALoggindDatas[i]).ToString("F2", CultureInfo.InvariantCulture) : string.Empty,
                            isBData ? (this.signalBLoggingDataCoef * this.signalBLoggindDatas[i]).ToString("F2", CultureInfo.InvariantCulture) : string.Empty,
                            isCData ? (this.signalCLoggingDataCoef * this.signalCLoggindDatas[i]).ToString("F2", CultureInfo.InvariantCulture) : string.Empty));
                }
            }
            catch (Exception)
            {
            }

            return result;
        }
    }
}
