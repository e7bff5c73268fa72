using QualeNor.Common.WN100.Models;
using Welbetor.IA.WPF.Toolkit.MVVM;

namespace QualeNor.SoundLevel.WN100.ViewModel
{
    /// <summary>
    /// Progress bars of the newest reading: LAeqT, LCeqT and LCpeak, each drawn over the same
    /// MinValue..MaxValue dB range as the trend chart.
    /// </summary>
    public class SoundLevelBarViewModel : ObservableObject
    {
        private SoundLevelData soundLevelBarData;

        /// <summary>
        /// Lower end of every bar in dB.
        /// </summary>
        public double MinValue { get; private set; }

        /// <summary>
        /// Upper end of every bar in dB.
        /// </summary>
        public double MaxValue { get; private set; }

        /// <summary>
        /// The reading the bars show; never null after Initial.
        /// </summary>
        public SoundLevelData SoundLevelBarData
        {
            get
            {
                return soundLevelBarData;
            }
            set
            {
                soundLevelBarData = value;
                RefreshView();
            }
        }

        /// <summary>
        /// Must run before SetPackedData: sets the 0..150 dB range and empty bars.
        /// </summary>
        internal void Initial()
        {
            MinValue = 0;
            MaxValue = 150;
            soundLevelBarData = new SoundLevelData();
        }

        internal void RefreshView()
        {
            RaisePropertyChanged("MinValue");
            RaisePropertyChanged("MaxValue");
            RaisePropertyChanged("SoundLevelBarData");
        }

        /// <summary>
        /// Shows one reading; a null packet keeps the bars as they are. No refresh is raised here.
        /// </summary>
        internal void SetPackedData(PackedData packedData)
        {
            if (packedData != null)
            {
                soundLevelBarData = new SoundLevelData()
                {
                    TimeStamp = packedData.TimeStamp,
                    LaeqTDisplayValue = packedData.La,
                    LceqTDisplayValue = packedData.Lc,
                    LcpeakDisplayValue = packedData.Lcp,
                };
            }
        }
    }
}
