/*
 * Writes frequency-analyzer results to a CSV file through the WaveDataCSVFile save path. The base
 * class opens the file and calls SaveFileHeader and then SaveData. SaveData writes device
 * information, latch switch, wave settings, sensor data, four latched band values and a per-band
 * signal table, in that order. Callers fill the properties before saving, and each section is
 * written from whatever they hold at that moment.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using Welbetor.IA.CSVFileLib;
using Welbetor.IA.WPF.Toolkit.MVVM.Extensions;
using Welbetor.IA.SELVATRA.Maintenance.Datatypes;

namespace Welbetor.IA.SELVATRA.Maintenance.UI.Model
{
    public class FrequencyAnalyzerDataFile : WaveDataCSVFile
    {
        public readonly string FILE_HEADER = Resources.Resources.CSV_File_Title_Frequency_Analyzer;
     
        public List<SignalStrenthData> SignalStrenthData { get; set; }

        public BandData MaxBand { get; set; }

        public BandData NRcalBand_1 { get; set; }

        public BandData NRcalBand_2 { get; set; }

        public float SignalLevel { get; set; }

        public NoiseBalanceModes NoiseBalanceMode { get; set; }

        public float NoiseRatio { get; set; }

        public override string FilePrefix()
        {
            return Resources.Resources.CSV_File_FilePrefix_FA;
        }

        protected override bool SaveFileHeader(CSVFile file)
        {
            file.WriteLine(FILE_HEADER);
            return true;
        }

        /// <summary>
        /// Each section runs only while the previous ones returned true. The first false stops the
        /// chain and is returned, and the base class then copies the file's error message.
        /// </summary>
        protected override bool SaveData(CSVFile file)
        {
            bool result = SaveDeviceInformation(file);

            if (result)
            {
                result = SaveLatchSwitch(file);
            }

            if (result)
            {
                result = SaveWaveSetting(file);
            }

            if (result)
            {
                result = SaveSensorData(file);
            }
 
            if (result)
            {
                result = SaveBandData(file);
            }
         
            if (result)
            {
                result = SaveBasicBandData(file);
            }
            return result;
        }

        private bool SaveWaveSetting(CSVFile file)
        {
             bool result = true;
             file.WriteLineEnd();
             file.WriteCell("Signal Level");
             // Invariant culture with "F1" keeps a dot decimal mark whatever the user's locale, so
             // 12.345 is written as "12.3" on every machine.
             file.WriteCell(SignalLevel.ToString("F1",CultureInfo.InvariantCulture));
             file.WriteLineEnd();
             file.WriteCell("Noise Balance Mode");
             file.WriteCell(string.Format("{0}", NoiseBalanceMode.GetLocalizedDescription()));
             file.WriteLineEnd();
             file.WriteCell("Noise Ratio");
             file.WriteCell(NoiseRatio.ToString("F2",CultureInfo.InvariantCulture));
             file.WriteLineEnd();
             return result;
        }

        private bool SaveBandData(CSVFile file)
        {
            bool result = true;
            // A blank line separates this block from the sensor data. When MaxBand is null, only
            // that blank line is written.
            file.WriteLineEnd();
            SaveMaxBandData(file);
            return result;
        }

        private bool SaveMaxBandData(CSVFile file)
        {
            bool result = true;

            if (MaxBand != null)
            {
                file.WriteCell("Basic Band");
                file.WriteCell(string.Format("{0}", MaxBand.LatchBasicBand));
                file.WriteLineEnd();

                file.WriteCell("Max Band");
                file.WriteCell(string.Format("{0}", MaxBand.LatchMaxBand));
                file.WriteLineEnd();

                file.WriteCell("Noise Band 1");
                file.WriteCell(string.Format("{0}", MaxBand.LatchNoiseBand1));
                file.WriteLineEnd();

                file.WriteCell("Noise Band 2");
                file.WriteCell(string.Format("{0}", MaxBand.LatchNoiseBand2));
                file.WriteLineEnd();
            }
            return result;
        }

        private bool SaveBasicBandData(CSVFile file)
        {
            bool result = true;
            file.WriteLineEnd();
            // With a null or empty list nothing follows the blank line, not even the column header
            // row.
            if (SignalStrenthData != null && SignalStrenthData.Count > 0)
            {
                file.WriteLine("Frequency Band [Hz],Sub Band,Signal A,Signal B,Signal C,A/B Ratio,Noise judge level");
                // Sub Band is the zero-based position of the row in the list, counted here, not a
                // value taken from the data.
                int subBand = 0;
                foreach (SignalStrenthData data in SignalStrenthData)
                {

                    // The stored frequency is cast to FrequencyStrenghTypes so its label can be
                    // produced in invariant culture.
                    file.WriteCell(string.Format("{0}", ((FrequencyStrenghTypes)data.Frequency).GetFreqLabel(CultureInfo.InvariantCulture)));
                    file.WriteCell(string.Format("{0}", subBand));
                    file.WriteCell(string.Format("{0}",data.SiganlA.ToString(CultureInfo.InvariantCulture)));
                    file.WriteCell(string.Format("{0}", data.SiganlB.ToString(CultureInfo.InvariantCulture)));
                    file.WriteCell(string.Format("{0}", data.SiganlC.ToString(CultureInfo.InvariantCulture)));
                    // When Signal B is zero the ratio cell is written as "0.00" instead of
                    // dividing. For A=6 and B=3 the cell is "2.00".
                    if (data.SiganlB != 0)
                    {
                        file.WriteCell(string.Format("{0}", (data.SiganlA / data.SiganlB).ToString("F2", CultureInfo.InvariantCulture)));
                    }
                    else
                    {
                        file.WriteCell(string.Format("{0}", (0).ToString("F2", CultureInfo.InvariantCulture)));
                    }
                    file.WriteCell(string.Format("{0}", data.NJLS.ToString(CultureInfo.InvariantCulture)));
                    file.WriteLineEnd();
                    subBand++;
                }
            }
         
            return result;
        }
    }
}
