namespace Welbetor.IA.Rcct4.UI.Concentration.Advanced.ViewModel
{
    /// <summary>
    /// Class representing ReportAdditionalInformation
    /// </summary>
    public class ReportAdditionalInformation
    {
        /// <summary>
        /// Gets or Sets customer Name
        /// </summary>
        public string CustomerName { get; set; }

        /// <summary>
        /// Gets or Sets modelCode
        /// </summary>
        public string ModelCode { get; set; }

        /// <summary>
        /// Gets or Sets serialNo
        /// </summary>
        public string SerialNo { get; set; }

        /// <summary>
        /// Gets or Sets TagNo
        /// </summary>
        public string TagNo { get; set; }

        /// <summary>
        /// Gets or Sets TokuchuNo
        /// </summary>
        public string TokuchuNo { get; set; }
    }
}
