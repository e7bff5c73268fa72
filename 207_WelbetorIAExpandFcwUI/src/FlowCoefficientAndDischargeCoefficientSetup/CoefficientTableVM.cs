namespace Welbetor.IA.ExpandFcw.UI.FlowCoefficientAndDischargeCoefficientSetup
{
    using System.Collections.ObjectModel;
    using Welbetor.IA.Fcw.Common.Utility;
    using Welbetor.IA.Fcw.Datatypes;
    using Welbetor.IA.Fcw.Resource.Properties;

    /// <summary>
    /// FlowCoefficientTable View Model
    /// </summary>
    public class CoefficientTableVM : ViewModelBase
    {
        #region Fields field

        /// <summary>
        /// The coefficient component
        /// </summary>
        private ObservableCollection<CoefficientItemNode> coefficientComponent;

        /// <summary>
        /// The ui can table header
        /// </summary>
        private string header;

        /// <summary>
        /// The Culture Id
        /// </summary>
        public int cultureId;

        #endregion
        /// <summary>
        /// Initializes a new instance of the CoefficientTableVM class.
        /// </summary>
        /// <param name="head">The header.</param>
        /// <param name="cultureID">The Culture ID.</param>
        public CoefficientTableVM(string head, int cultureID)
        {
            this.Header = head;
            this.cultureId = cultureID;
        }

        #region Properties

        /// <summary> 
        /// Gets or sets the header.
        /// </summary>
        public string Header
        {
            get
            {
                return this.header;
            }

            set
            {
                this.header = value;
                this.OnPropertyChanged("Header");
            }
        }

        /// <summary> 
        /// Gets or sets the coefficient component.
        /// </summary>
        public ObservableCollection<CoefficientItemNode> CoefficientComponent
        {
            get
            {
                // The table is built on first read, so cultureId must already be set, which the
                // constructor does before any read.
                if (this.coefficientComponent == null)
                {
                    this.coefficientComponent = new ObservableCollection<CoefficientItemNode>();

                    // Builds rows numbered 1 to 20 as a doubly linked chain. For example, when i
                    // is 3, row index 2 links back to index 1, and index 1 links forward to index
                    // 2. Row 1 has no previous row and row 20 has no next row.
                    for (int i = 1; i <= 20; i++)
                    {
                        this.coefficientComponent.Add(new CoefficientItemNode(i, this.cultureId));

                        if (i != 1)
                        {
                            this.coefficientComponent[i - 1].SetPrevious(this.coefficientComponent[i - 2]);
                            this.coefficientComponent[i - 2].SetNext(this.coefficientComponent[i - 1]);
                        }
                    }
                }

                return this.coefficientComponent;
            }

            set
            {
                // A collection assigned here is used as given; it is not rebuilt and its rows are
                // not relinked.
                this.coefficientComponent = value;
                this.OnPropertyChanged("CoefficientComponent");
            }
        }

        #endregion
    }
}
