/*
 * Writes waveform-monitor captures to CSV through the WaveDataCSVFile save path. After the title
 * line come device information, latch switch, TLA and noise settings, sensor data, and a table of
 * sampled waveform and pulse values. Each section runs only if the previous one succeeded.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Welbetor.IA.CSVFileLib;
using Welbetor.IA.SELVATRA.Maintenance.Datatypes;
using Welbetor.IA.WPF.Toolkit.MVVM.Extensions;

namespace Welbetor.IA.SELVATRA.Maintenance.UI.Model
{
    public class WaveformMonitorDataFile : WaveDataCSVFile
    {
        public readonly string FILE_HEADER = Resources.Resources.CSV_File_Title_Waveform_Monitor;
   
        public float LatchSamplingFrequency { get; set; }

        public float TLAValue { get; set; }

        public NoiseBalanceModes NoiseBalanceMode { get; set; }

        public float NoiseRatio { get; set; }

        public List<Int32> TP2Wave { get; set; }

        public List<UInt32> PWave { get; set; }


        public override string FilePrefix()
        {
            return Resources.Resources.CSV_File_FilePrefix_WM;
        }

        protected override bool SaveFileHeader(CSVFile file)
        {
            file.WriteLine(FILE_HEADER);
            return true;
        }

        /// <summary>
        /// The order of these calls fixes the section order in the file, and a false from any
        /// section skips all that follow.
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
                result = SaveWaveData(file);
            }        

            return result;
        }

        private bool SaveWaveData(CSVFile file)
        {
            bool result = true;
            file.WriteLineEnd();
            file.WriteLine("T [msec],Vortex waveform,Vortex pulse");
            // Table rows are written only when both lists hold exactly 160 samples. Otherwise only
            // the column header line appears.
            if (TP2Wave != null && TP2Wave.Count == 160 && PWave != null && PWave.Count == 160)
            {
                // Sample spacing in milliseconds is 1000 divided by the sampling frequency. At
                // 2000 the spacing is 0.5, and the first row is stamped 0.5 rather than 0. A zero
                // frequency puts every row at time 0.
                double interval =  LatchSamplingFrequency != 0 ? 1000 / LatchSamplingFrequency:0;
                for (int i = 0; i < 160; i++)
                {
                    // Row i pairs the i-th sample of each list. The time is (i + 1) times the
                    // spacing, so the last row lands at 160 spacings.
                    file.WriteLine(FormateWaveData((i + 1) * interval, TP2Wave[i], PWave[i]));
                }
            }
            return result;
        }

        private string FormateWaveData(double time, float tp2, float p)
        {
            // Time gets three decimals, so 0.5 becomes "0.500", and the sample values use
            // invariant default formatting.
            return string.Format("{0},{1}, {2}", time.ToString("F3",CultureInfo.InvariantCulture), tp2.ToString(CultureInfo.InvariantCulture),p.ToString(CultureInfo.InvariantCulture));
        }

        private bool SaveWaveSetting(CSVFile file)
        {
            bool result = true;
            file.WriteLineEnd();
            file.WriteCell("TLA");
            // "F1" in invariant culture writes TLA with one decimal and a dot mark, so 7.25 is
            // written as "7.3" or "7.2" depending on float rounding.
            file.WriteCell(TLAValue.ToString("F1",CultureInfo.InvariantCulture));
            file.WriteLineEnd();

            file.WriteCell("Noise Balance Mode");
            file.WriteCell(string.Format("{0}", NoiseBalanceMode.GetLocalizedDescription()));
            file.WriteLineEnd();
            file.WriteCell("Noise Ratio");
            file.WriteCell(NoiseRatio.ToString("F2",CultureInfo.InvariantCulture));
            file.WriteLineEnd();
            return result;
        }

    }
}
