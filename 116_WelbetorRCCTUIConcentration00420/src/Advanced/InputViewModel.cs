using System.Collections.ObjectModel;
using Welbetor.RCCT.Common;
using Welbetor.RCCT.UI.Concentration_004204.Properties;

namespace Welbetor.RCCT.UI.Concentration_004204.Advanced
{
    /// <summary>
    /// Provide to display screen InputView
    /// </summary>
    public class InputViewModel : ViewModelBase
    {
        private ObservableCollection<AdvancedData> mAdvancedData;

        /// <summary>
        /// Get or Set Advanced Data  
        /// </summary>
        public ObservableCollection<AdvancedData> AdvancedData
        {
            get
            {
                if (mAdvancedData == null)
                {
                    mAdvancedData = new ObservableCollection<AdvancedData>(); ;
                    // Default grid of eight columns: three with preset temperature labels and five
                    // blank headers. The IDs 1 to 8 are what the duplicate check compares to tell
                    // columns apart.
                    mAdvancedData.Add(new AdvancedData(new DataPair(), new IDReference { ID = 1, Label = "10" }));
                    mAdvancedData.Add(new AdvancedData(new DataPair(), new IDReference { ID = 2, Label = "20" }));
                    mAdvancedData.Add(new AdvancedData(new DataPair(), new IDReference { ID = 3, Label = "30" }));
                    mAdvancedData.Add(new AdvancedData(new DataPair(), new IDReference { ID = 4, Label = Properties.Resources.BlankHeader }));
                    mAdvancedData.Add(new AdvancedData(new DataPair(), new IDReference { ID = 5, Label = Properties.Resources.BlankHeader }));
                    mAdvancedData.Add(new AdvancedData(new DataPair(), new IDReference { ID = 6, Label = Properties.Resources.BlankHeader }));
                    mAdvancedData.Add(new AdvancedData(new DataPair(), new IDReference { ID = 7, Label = Properties.Resources.BlankHeader }));
                    mAdvancedData.Add(new AdvancedData(new DataPair(), new IDReference { ID = 8, Label = Properties.Resources.BlankHeader }));
                 }

                return mAdvancedData;
            }

            set
            {
                mAdvancedData = value;

                // Only the setter raises a change; the lazy default list in the getter is built
                // silently.
                OnPropertyChanged("AdvancedData");

            }
        }

        /// <summary>
        /// Clear the InputView
        /// </summary>
        public void Clear()
        {
        }
    }

    /// <summary>
    /// Advanced Data model
    /// </summary>
    public class AdvancedData
    {
        /// <summary>
        /// Get or Set Data Pair
        /// </summary>
        public DataPair DataPair { get; set; }

        /// <summary>
        /// Get or Set <see cref="IDReference"/>
        /// </summary>
        public IDReference IDReference { get; set; }

        /// <summary>
        /// Add Advanced Data
        /// </summary>
        /// <param name="dataPair">the Data Pair </param>
        /// <param name="idReference">the ID Reference </param>
        public AdvancedData(DataPair dataPair, IDReference idReference)
        {
            DataPair = dataPair;
            IDReference = idReference;
        }

        /// <summary>
        /// Create empty Advanced Data
        /// </summary>
        public AdvancedData()
        {
        }
    }
}
