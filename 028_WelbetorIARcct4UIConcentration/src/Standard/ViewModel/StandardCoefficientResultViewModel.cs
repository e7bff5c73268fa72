namespace Welbetor.IA.Rcct4.UI.Concentration.Standard.ViewModel
{
    /// <summary>
    /// Viewmodel class for Coefficient result view
    /// </summary>
    public class StandardCoefficientResultViewModel
    {
        /// <summary>
        /// It gets the coefficient result product value.
        /// </summary>
        public string ProductValue
        {
            get { return productValue; }
        }

        /// <summary>
        /// It gets the coefficient result carrier value.
        /// </summary>
        public string CarrierValue
        {
            get { return carrierValue; }
        }

        /// <summary>
        /// It gets the coefficient result header.
        /// </summary>
		public string Header
        {
            get { return header; }
        }

        /// <summary>
        /// Values are set once in the constructor and exposed read-only, so a row cannot change
        /// after it is added to the report.
        /// </summary>
        private string header;
        private string carrierValue;
        private string productValue;

        /// <summary>
        /// Constructor for StandardCoefficientResultViewModel
        /// </summary>
        /// <param name="header">Header of the quantity eg. Net refractive index, view option with name as Composition etc.</param>
        /// <param name="cValue">Value for the Coefficient Carrier</param>
        /// <param name="pValue">Value for the Coefficient Product</param>
        public StandardCoefficientResultViewModel(string header, string cValue, string pValue)
        {
            // Values are stored as given; null or empty strings are kept, and formatting is left
            // to the caller.
            this.header = header;
            this.carrierValue = cValue;
            this.productValue = pValue;
        }
    }
}
