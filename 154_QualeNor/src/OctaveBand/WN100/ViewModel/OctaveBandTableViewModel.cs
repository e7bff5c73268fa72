/*
 * Splits one packed measurement into two table collections. The first half of the bands plus one
 * goes to the left list and the rest goes to the right. Initial must run before SetPackedData,
 * because SetPackedData indexes the center-frequency labels that Initial loads. Each collection
 * property creates an empty collection on first read, so bindings get an empty list rather than
 * null. Each setter raises change notifications for all three lists.
 */
using QualeNor.Common.WN100.Common;
using QualeNor.Common.WN100.Models;
using QualeNor.OctaveBand.WN100.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Welbetor.IA.WPF.Toolkit.MVVM;

namespace QualeNor.OctaveBand.WN100.ViewModel
{
    public class OctaveBandTableViewModel : ObservableObject
    {
        ObservableCollection<SoundLevelData> soundLevelDataList;
        public ObservableCollection<SoundLevelData> SoundLevelDataList
        {
            get
            {
                if (soundLevelDataList == null)
                {
                    soundLevelDataList = new ObservableCollection<SoundLevelData>();
                }

                return soundLevelDataList;
            }

            set
            {
                soundLevelDataList = value;
                RefreshView();
            }
        }

        ObservableCollection<OctaveBandTableData> octaveBandTableDataListLeft;
        public ObservableCollection<OctaveBandTableData> OctaveBandTableDataListLeft
        {
            get
            {
                if (octaveBandTableDataListLeft == null)
                {
                    octaveBandTableDataListLeft = new ObservableCollection<OctaveBandTableData>();
                }

                return octaveBandTableDataListLeft;
            }

            set
            {
                octaveBandTableDataListLeft = value;
                RefreshView();
            }
        }

        ObservableCollection<OctaveBandTableData> octaveBandTableDataListRight;
        public ObservableCollection<OctaveBandTableData> OctaveBandTableDataListRight
        {
            get
            {
                if (octaveBandTableDataListRight == null)
                {
                    octaveBandTableDataListRight = new ObservableCollection<OctaveBandTableData>();
                }

                return octaveBandTableDataListRight;
            }

            set
            {
                octaveBandTableDataListRight = value;
                RefreshView();
            }
        }

        /// <summary>
        /// Stays empty until Initial runs, so centerFrequencyList[i] throws
        /// ArgumentOutOfRangeException if SetPackedData is called first.
        /// </summary>
        List<string> centerFrequencyList = new List<string>();

        internal void Initial()
        {
            centerFrequencyList = OctaveBandDataFile.CenterFrequencyList;
        }

        /// <summary>
        /// Raises all three property names whichever setter called it, so one assignment refreshes
        /// every bound table.
        /// </summary>
        internal void RefreshView()
        {
            RaisePropertyChanged("SoundLevelDataList");
            RaisePropertyChanged("OctaveBandTableDataListLeft");
            RaisePropertyChanged("OctaveBandTableDataListRight");
        }

        internal void SetPackedData(PackedData packedData)
        {
            int frequencyBands = SettingsConst.FrequencyBandsSum;
            ObservableCollection<OctaveBandTableData> octaveBandTableListLeft = new ObservableCollection<OctaveBandTableData>();
            ObservableCollection<OctaveBandTableData> octaveBandTableListRight = new ObservableCollection<OctaveBandTableData>();
            // Requires both packedData.OBList and centerFrequencyList to hold at least
            // FrequencyBandsSum entries.
            for (int i = 0; i < frequencyBands; i++)
            {
                // The same timestamp is converted on every pass, so every row of both tables
                // carries one identical time.
                DateTime dt = Convert.ToDateTime(packedData.TimeStamp);
                // Integer division sets the split. With 10 bands, 10/2+1 = 6, so indices 0–5 go
                // left and 6–9 go right. With 11 bands, 11/2+1 = 6 as well, so 6 rows go left and
                // 5 go right.
                if (i < frequencyBands / 2 + 1)
                {
                    OctaveBandTableData obList = new OctaveBandTableData()
                    {
                        SoundLevel = packedData.OBList[i],
                        OctaveBandCenter = centerFrequencyList[i],
                        TimeStamp = dt,
                    };

                    // A row is skipped only when the list already holds one that
                    // OctaveBandTableData's equality treats as equal.
                    if (!octaveBandTableListLeft.Contains(obList))
                    {
                        octaveBandTableListLeft.Add(obList);
                    }
                }
                else
                {
                    OctaveBandTableData obList = new OctaveBandTableData()
                    {
                        SoundLevel = packedData.OBList[i],
                        OctaveBandCenter = centerFrequencyList[i],
                        TimeStamp = dt,
                    };

                    if (!octaveBandTableListRight.Contains(obList))
                    {
                        octaveBandTableListRight.Add(obList);
                    }
                }
            }

            // Assigning through the setters raises the notifications once per list. The tables
            // therefore rebind to the new collections and do not change in place.
            OctaveBandTableDataListLeft = octaveBandTableListLeft;
            OctaveBandTableDataListRight = octaveBandTableListRight;
        }
    }
}
