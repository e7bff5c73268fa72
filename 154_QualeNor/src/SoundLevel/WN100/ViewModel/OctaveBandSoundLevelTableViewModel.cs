/*
 * Presents the latest overall sound levels as a one-row table. SetPackedData copies the timestamp,
 * La, Lc and Lcp into a new SoundLevelData and assigns a fresh collection through the setter,
 * which raises the change notification. A null packet leaves the previous row displayed. The
 * getter creates an empty collection on first read, so bindings see null only if null is assigned
 * explicitly.
 */
using QualeNor.Common.WN100.Common;
using QualeNor.Common.WN100.Models;
using System.Collections.ObjectModel;
using Welbetor.IA.WPF.Toolkit.MVVM;

namespace QualeNor.SoundLevel.WN100.ViewModel
{
    public class OctaveBandSoundLevelTableViewModel : ObservableObject
    {
        ObservableCollection<SoundLevelData> soundLevelTableDataList;
        public ObservableCollection<SoundLevelData> SoundLevelTableDataList
        {
            get
            {
                if (soundLevelTableDataList == null)
                {
                    soundLevelTableDataList = new ObservableCollection<SoundLevelData>();
                }

                return soundLevelTableDataList;
            }

            set
            {
                soundLevelTableDataList = value;
                RefreshView();
            }
        }

        internal void Initial()
        {

        }

        internal void RefreshView()
        {
            RaisePropertyChanged("SoundLevelTableDataList");
        }

        internal void SetPackedData(PackedData packedData)
        {
            if (packedData != null)
            {
                // A new collection is built on each call instead of clearing the old one, so the
                // table rebinds to exactly one current row.
                ObservableCollection<SoundLevelData> slTableDataList = new ObservableCollection<SoundLevelData>()
                {
                    new SoundLevelData()
                    {
                        TimeStamp= packedData.TimeStamp,
                        LaeqTDisplayValue= packedData.La,
                        LceqTDisplayValue = packedData.Lc,
                        LcpeakDisplayValue = packedData.Lcp,
                    }
                };
                SoundLevelTableDataList = slTableDataList;
            }
        }
    }
}
