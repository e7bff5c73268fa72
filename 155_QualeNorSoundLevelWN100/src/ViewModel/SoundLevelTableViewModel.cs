using QualeNor.Common.WN100.Models;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Welbetor.IA.WPF.Toolkit.MVVM;

namespace QualeNor.SoundLevel.WN100.ViewModel
{
    /// <summary>
    /// Table of the kept readings, one row each, newest first as in the CSV file.
    /// </summary>
    public class SoundLevelTableViewModel : ObservableObject
    {
        private ObservableCollection<SoundLevelData> soundLevelTableDataList;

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
            soundLevelTableDataList = new ObservableCollection<SoundLevelData>();
        }

        internal void RefreshView()
        {
            RaisePropertyChanged("SoundLevelTableDataList");
        }

        /// <summary>
        /// Rebuilds the rows from the whole history and swaps the collection in one step, so the
        /// view never shows a half-filled table. No refresh is raised here.
        /// </summary>
        internal void SetPackedData(IList<PackedData> packedDataList)
        {
            ObservableCollection<SoundLevelData> rows = new ObservableCollection<SoundLevelData>();
            for (int i = packedDataList.Count - 1; i >= 0; i--)
            {
                rows.Add(new SoundLevelData()
                {
                    TimeStamp = packedDataList[i].TimeStamp,
                    LaeqTDisplayValue = packedDataList[i].La,
                    LceqTDisplayValue = packedDataList[i].Lc,
                    LcpeakDisplayValue = packedDataList[i].Lcp,
                });
            }
            soundLevelTableDataList = rows;
        }
    }
}
