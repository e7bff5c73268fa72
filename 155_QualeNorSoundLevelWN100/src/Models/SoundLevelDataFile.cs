/*
 * Writes sound level measurements to a CSV file. The base class calls SaveData with an open file,
 * which writes one quoted header row and then one quoted row per entry in SoundLevelDataList.
 * FilePrefix supplies the output file name prefix from resources.
 */
using System.Collections.Generic;
using QualeNor.Common.WN100.Models;
using QualeNor.Common.WN100.Resources;
using Welbetor.IA.CSVFileLib;

namespace QualeNor.SoundLevel.WN100.Models
{
    public class SoundLevelDataFile : MeasuredDataCSVFile
    {
        private List<SoundLevelData> soundLevelDataList;

        /// <summary>
        /// Creates an empty list on first read, so the save loop never gets null, even after the
        /// setter assigns null.
        /// </summary>
        public List<SoundLevelData> SoundLevelDataList
        {
            get
            {
                if (soundLevelDataList == null)
                {
                    soundLevelDataList = new List<SoundLevelData>();
                }
                return soundLevelDataList;
            }
            set { soundLevelDataList = value; }
        }

        public override string FilePrefix()
        {
            return DisplayParResource.SoundLevelOutputFileNamePrefix;
        }

        protected override bool SaveData(CSVFile file)
        {
            return SaveSoundLevelDatas(file);
        }

        private bool SaveSoundLevelDatas(CSVFile file)
        {
            bool isSucceed = true;
            string header = "\"" + DisplayParResource.MeasurementTimestampDate + "\"" + DisplayParResource.Comma
                + "\"" + DisplayParResource.MeasurementTimestampTime + "\"" + DisplayParResource.Comma;
            header += "\"" + DisplayParResource.LAeqTWithUnit + "\"" + DisplayParResource.Comma;
            header += "\"" + DisplayParResource.LCeqTWithUnit + "\"" + DisplayParResource.Comma;
            header += "\"" + DisplayParResource.LCpeakWithUnit + "\"";
            file.WriteLine(header);

            foreach (var data in SoundLevelDataList)
            {
                string dataLine = string.Empty;
                // Replacing the space splits the timestamp into separate date and time cells,
                // matching the first two header columns. For example, "d t" becomes "d","t".
                dataLine += "\"" + data.TimeStamp.Replace(" ", "\",\"") + "\",";
                // Rounds to one decimal and formats with F1, so 63.46 is written as "63.5" and 70
                // as "70.0".
                dataLine += "\"" + System.Math.Round(data.LaeqTDisplayValue, 1).ToString("F1") + "\",";
                dataLine += "\"" + System.Math.Round(data.LceqTDisplayValue, 1).ToString("F1") + "\",";
                dataLine += "\"" + System.Math.Round(data.LcpeakDisplayValue, 1).ToString("F1") + "\"";
                file.WriteLine(dataLine);
            }
            return isSucceed;
        }
    }
}
