/*
 * Holds octave band measurement values for display and writes them out as a two-line CSV file.
 * OctaveBandData carries one band's level plus the overall LAeq, LCeq and LCpeak levels. Each of
 * those four floats has a one-decimal string form, and the float's setter raises the change notice
 * for that string. OctaveBandDataFile keeps a list of these entries and a static list of 29
 * center-frequency labels, built once. Its SaveData override writes a header line from the labels
 * and one data line from the entries. OctaveBandTableData is a simpler row with a center label, a
 * timestamp and a level.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.CSVFileLib;
using QualeNor.Common.WN100.Models;
using QualeNor.Common.WN100.Resources;
using QualeNor.Common.WN100.Common;

namespace QualeNor.OctaveBand.WN100.Models
{
    /// <summary>
    /// One entry for the CSV export. The band value differs from entry to entry, while the
    /// timestamp and the three overall levels are copied into each entry; only the first entry's
    /// copies are written.
    /// </summary>
    public class OctaveBandData:ObservableObject
    {
        /// <summary>
        /// The band center label. It is set without any change notice and is not written by
        /// SaveBandDatas.
        /// </summary>
        private string label = string.Empty;
        private float octaveBandDisplayValue;
        private float laeqTDisplayValue;
        private float lceqTDisplayValue;
        private float lcpeakDisplayValue;

        public string Label
        {
            get { return this.label; }
            set { this.label = value; }
        }

        public string TimeStamp { get; set; }

        public float OctaveBandDisplayValue
        {
            get { return this.octaveBandDisplayValue; }
            set
            {
                this.octaveBandDisplayValue = value;
                // Only the string form is announced, so a binding to OctaveBandDisplayValueStr
                // refreshes while a binding to the float itself gets no notice.
                RaisePropertyChanged("OctaveBandDisplayValueStr");
            }
        }

        public string OctaveBandDisplayValueStr
        {
            // F1 gives exactly one decimal place, using the current culture's decimal separator;
            // for example, 72.0f shows as "72.0".
            get { return this.OctaveBandDisplayValue.ToString("F1"); }
        }

        public float LaeqTDisplayValue
        {
            get { return this.laeqTDisplayValue; }
            set
            {
                this.laeqTDisplayValue = value;
                RaisePropertyChanged("LaeqTDisplayValueStr");
            }
        }

        public string LaeqTDisplayValueStr
        {
            get { return this.LaeqTDisplayValue.ToString("F1"); }
        }

        public float LceqTDisplayValue
        {
            get { return this.lceqTDisplayValue; }
            set
            {
                this.lceqTDisplayValue = value;
                RaisePropertyChanged("LceqTDisplayValueStr");
            }
        }

        public string LceqTDisplayValueStr
        {
            get { return this.LceqTDisplayValue.ToString("F1"); }
        }

        /// <summary>
        /// Like the other setters, this one raises a change notice for its string form.
        /// </summary>
        public float LcpeakDisplayValue
        {
            get { return this.lcpeakDisplayValue; }
            set
            {
                this.lcpeakDisplayValue = value;
                RaisePropertyChanged("LcpeakDisplayValueStr");
            }
        }

        public string LcpeakDisplayValueStr
        {
            get { return this.LcpeakDisplayValue.ToString("F1"); }
        }
    }

    /// <summary>
    /// A CSV file made of one header line and one data line, filled from OctaveBandDatas.
    /// </summary>
    public class OctaveBandDataFile : MeasuredDataCSVFile 
    {
        /// <summary>
        /// Shared by all instances and filled once by the static constructor. Its order sets the
        /// order of the band header columns.
        /// </summary>
        public static List<string> CenterFrequencyList;

        private List<OctaveBandData> octaveBandDatas = new List<OctaveBandData>();

        public List<OctaveBandData> OctaveBandDatas
        {
            get
            {
                // A setter can store null here. The getter then swaps in a new empty list, so
                // callers can always Add to the result.
                if (this.octaveBandDatas == null)
                {
                    this.octaveBandDatas = new List<OctaveBandData>();
                }

                return this.octaveBandDatas;
            }
            set
            {
                this.octaveBandDatas = value;
            }
        }

        /// <summary>
        /// Runs once before the type is first used, so CenterFrequencyList is ready before any
        /// save. The second label is formatted with "F1" so it always shows one decimal place; the
        /// other 28 use default formatting.
        /// </summary>
        static OctaveBandDataFile()
        {
            List<string> list = new List<string>();
            list.Add(SettingsConst.OctaveBandCF01.ToString());
            list.Add(SettingsConst.OctaveBandCF02.ToString("F1"));
            list.Add(SettingsConst.OctaveBandCF03.ToString());
            list.Add(SettingsConst.OctaveBandCF04.ToString());
            list.Add(SettingsConst.OctaveBandCF05.ToString());
            list.Add(SettingsConst.OctaveBandCF06.ToString());
            list.Add(SettingsConst.OctaveBandCF07.ToString());
            list.Add(SettingsConst.OctaveBandCF08.ToString());
            list.Add(SettingsConst.OctaveBandCF09.ToString());
            list.Add(SettingsConst.OctaveBandCF10.ToString());
            list.Add(SettingsConst.OctaveBandCF11.ToString());
            list.Add(SettingsConst.OctaveBandCF12.ToString());
            list.Add(SettingsConst.OctaveBandCF13.ToString());
            list.Add(SettingsConst.OctaveBandCF14.ToString());
            list.Add(SettingsConst.OctaveBandCF15.ToString());
            list.Add(SettingsConst.OctaveBandCF16.ToString());
            list.Add(SettingsConst.OctaveBandCF17.ToString());
            list.Add(SettingsConst.OctaveBandCF18.ToString());
            list.Add(SettingsConst.OctaveBandCF19.ToString());
            list.Add(SettingsConst.OctaveBandCF20.ToString());
            list.Add(SettingsConst.OctaveBandCF21.ToString());
            list.Add(SettingsConst.OctaveBandCF22.ToString());
            list.Add(SettingsConst.OctaveBandCF23.ToString());
            list.Add(SettingsConst.OctaveBandCF24.ToString());
            list.Add(SettingsConst.OctaveBandCF25.ToString());
            list.Add(SettingsConst.OctaveBandCF26.ToString());
            list.Add(SettingsConst.OctaveBandCF27.ToString());
            list.Add(SettingsConst.OctaveBandCF28.ToString());
            list.Add(SettingsConst.OctaveBandCF29.ToString());
            OctaveBandDataFile.CenterFrequencyList = list;

        }

        public override string FilePrefix()
        {
            return DisplayParResource.OctaveBandOutputFileNamePrefix;
        }

        /// <summary>
        /// Hands the whole write to SaveBandDatas and returns its result.
        /// </summary>
        protected override bool SaveData(CSVFile file)
        {
            return this.SaveBandDatas(file);
        }


        /// <summary>
        /// Precondition: OctaveBandDatas holds at least one entry, because the timestamp and the
        /// overall levels are read from index 0; an empty list throws. The data line gets one band
        /// cell per entry, so it lines up with the header only when the entry count equals the 29
        /// center frequencies.
        /// </summary>
        private bool SaveBandDatas(CSVFile file)
        {
            StringBuilder strTitle = new StringBuilder();
            // Each header cell is wrapped in double quotes and followed by the resource separator;
            // the final LCpeak cell has no trailing separator.
            strTitle.Append(
                "\"" + DisplayParResource.MeasurementTimestampDate + "\"" + DisplayParResource.Comma
                + "\"" + DisplayParResource.MeasurementTimestampTime + "\"" + DisplayParResource.Comma);

            foreach (string item in OctaveBandDataFile.CenterFrequencyList)
            {
                // OctaveBandUnitCombination is used as a format string, and its {0} receives the
                // center-frequency label.
                strTitle.Append(string.Format("\"" + DisplayParResource.OctaveBandUnitCombination + "\"" + DisplayParResource.Comma, item));
            }
            strTitle.Append("\"" + DisplayParResource.LAeqTWithUnit + "\"" + DisplayParResource.Comma);
            strTitle.Append("\"" + DisplayParResource.LCeqTWithUnit + "\"" + DisplayParResource.Comma);
            strTitle.Append("\"" + DisplayParResource.LCpeakWithUnit + "\"");
            file.WriteLine(strTitle.ToString());

            StringBuilder strData = new StringBuilder();
            // The stored timestamp has the form yyyy/MM/dd HH:mm:ss. Replacing the space with ","
            // splits it into two quoted cells, matching the separate date and time header columns.
            // The commas in this data line are literal, not the resource separator.
            strData.Append("\"" + this.OctaveBandDatas[0].TimeStamp.ToString().Replace(@" ", @""",""") + "\",");
            foreach (OctaveBandData data in this.OctaveBandDatas)
            {
                // Each value is rounded to one decimal before F1 formatting; for example, 72.46
                // becomes 72.5 and is written as "72.5".
                strData.Append("\"" + Math.Round(data.OctaveBandDisplayValue, 1).ToString("F1") + "\",");
            }
            // The three overall levels come from the first entry only; the copies held in later
            // entries are not written.
            strData.Append("\"" + Math.Round(this.OctaveBandDatas[0].LaeqTDisplayValue, 1).ToString("F1") + "\",");
            strData.Append("\"" + Math.Round(this.OctaveBandDatas[0].LceqTDisplayValue, 1).ToString("F1") + "\",");
            strData.Append("\"" + Math.Round(this.OctaveBandDatas[0].LcpeakDisplayValue, 1).ToString("F1") + "\"");
            file.WriteLine(strData.ToString());
            return true;
        }
    }

    /// <summary>
    /// One table row: the center label and the level, with the reading time kept as a DateTime so
    /// that it can be formatted later.
    /// </summary>
    public class OctaveBandTableData : ObservableObject 
    {
        private string octaveBandCenter=string.Empty;
        public DateTime TimeStamp { set; get; }

        private float soundLevel;
        public float SoundLevel 
        {
            set 
            {
                soundLevel = value;
                RaisePropertyChanged("SoundLevelStr");
            }

            get { return soundLevel; }
        }

        public string SoundLevelStr
        {
            get 
            {
                return SoundLevel.ToString("F1");
            }
        }

        public string OctaveBandCenter
        {
            get
            {
                return this.octaveBandCenter;
            }

            set
            {
                this.octaveBandCenter = value;
            }
        }
    }
}
