/*
 * Holds the advanced input table as AdvancedData rows, each pairing a DataPair with its
 * IDReference header. On first read, the collection is filled with eight starting rows, all with
 * null X and Y. Rows 1 to 3 are labelled "10", "20" and "30", and rows 4 to 8 carry the blank
 * header text. ChangeAdvancedData loads new rows into that same collection instance rather than
 * replacing it, then raises a change so bound views refresh.
 */
using Welbetor.IA.Rcct.Common;
using System.Collections.ObjectModel;
using Welbetor.IA.Rcct4.UI.Concentration.Properties;


namespace Welbetor.IA.Rcct4.UI.Concentration.Advanced
{
    /// <summary>
    /// InputViewModel
    /// </summary>
    public class InputViewModel : ViewModelBase
    {
        private ObservableCollection<AdvancedData> mAdvancedData;

        /// <summary>
        /// Data for a specific concentration-temperature pair
        /// </summary>
        public ObservableCollection<AdvancedData> AdvancedData
        {
            get
            {
                // Filled only once; a later ChangeAdvancedData works on this same instance, so the
                // eight starting rows are not created again.
                if (mAdvancedData == null)
                {
                    mAdvancedData = new ObservableCollection<AdvancedData>();

                    //Add a sample blank standard
                    mAdvancedData.Add(new AdvancedData() 
                    { 
                        DataPair = new DataPair() { XValue = null, YValue = null },
                        IDReference = new IDReference() { ID = 1, Label = "10" }
                    });
                    mAdvancedData.Add(new AdvancedData() 
                    { 
                        DataPair = new DataPair() { XValue = null, YValue = null },
                        IDReference = new IDReference() { ID = 2, Label = "20" }
                    });
                    mAdvancedData.Add(new AdvancedData() 
                    { 
                        DataPair = new DataPair() { XValue = null, YValue = null },
                        IDReference = new IDReference() { ID = 3, Label = "30" }
                    });
                    mAdvancedData.Add(new AdvancedData() 
                    {
                        DataPair = new DataPair() { XValue = null, YValue = null },
                        IDReference = new IDReference() { ID = 4, Label = Properties.Resources.BlankHeader }
                    });
                    mAdvancedData.Add(new AdvancedData() 
                    { 
                        DataPair = new DataPair() { XValue = null, YValue = null},
                        IDReference = new IDReference() { ID = 5, Label = Properties.Resources.BlankHeader }
                    });
                    mAdvancedData.Add(new AdvancedData() 
                    { 
                        DataPair = new DataPair() { XValue = null, YValue = null },
                        IDReference = new IDReference() { ID= 6, Label = Properties.Resources.BlankHeader}
                    });
                    mAdvancedData.Add(new AdvancedData() 
                    { 
                        DataPair = new DataPair() { XValue = null, YValue= null },
                        IDReference = new IDReference() { ID = 7, Label = Properties.Resources.BlankHeader}
                    });
                    mAdvancedData.Add(new AdvancedData() 
                    { 
                        DataPair = new DataPair() { XValue = null, YValue = null },
                        IDReference = new IDReference() { ID = 8, Label = Properties.Resources.BlankHeader}
                    });

                }

                return mAdvancedData;
            }
        }

        /// <summary>
        /// Clears the current input
        /// </summary>
        public void Clear()
        {

        }

        public InputViewModel()
        {
        }

        public void ChangeAdvancedData(ObservableCollection<AdvancedData> newValue)
        {
            // Passes the new rows to AssignNew on the existing collection, so views bound to the
            // collection instance keep their reference.
            this.AdvancedData.AssignNew(newValue);

            OnPropertyChanged("AdvancedData");
        }
    }

    /// <summary>
    /// One row of advanced input: a data pair and the ID and temperature label of its column
    /// header; neither constructor checks for nulls.
    /// </summary>
    public class AdvancedData
    {

        public DataPair DataPair { get; set; }
        public IDReference IDReference { get; set; }

        public AdvancedData(DataPair dataPair, IDReference idReference)
        {
            this.DataPair = dataPair;
            this.IDReference = idReference;
        }
        /// <summary>
        /// The parameterless constructor lets rows be built with object initializers and leaves
        /// both properties null.
        /// </summary>
        public AdvancedData()
        { }
    }
}
