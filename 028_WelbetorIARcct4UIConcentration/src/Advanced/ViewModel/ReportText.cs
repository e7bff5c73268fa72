namespace Welbetor.IA.Rcct4.UI.Concentration.Advanced.ViewModel
{
    /// <summary>
    /// Class representing ReportText like customer name,mode etc.
    /// </summary>
    public class ReportText
    {
        /// <summary>
        /// Gets Note
        /// </summary>
        public string Note { get { return this.note; } }

        /// <summary>
        /// Gets Note Content
        /// </summary>
        public string NoteContent { get { return this.noteContent; } }

        /// <summary>
        /// Gets Medium
        /// </summary>
        public string Medium { get { return this.medium; } }

        /// <summary>
        /// Gets Revision
        /// </summary>
        public string Revision { get { return this.revision; } }

        /// <summary>
        /// Gets reference Number
        /// </summary>
        public string ReferenceNumber { get { return this.referenceNumber; } }

        /// <summary>
        /// Gets Customer Name.
        /// </summary>
        public string CustomerNameLabel { get { return this.customerNameLabel; } }

        /// <summary>
        /// Gets Model Code.
        /// </summary>
        public string ModelCodeLabel { get { return this.modelCodeLabel; } }

        /// <summary>
        /// Gets serial no.
        /// </summary>
        public string SerialNoLabel { get { return this.serialNumberLabel; } }

        /// <summary>
        /// Gets TagNo.
        /// </summary>
        public string TagNoLabel { get { return this.tagNoLabel; } }

        /// <summary>
        /// Gets TokuchouNo.
        /// </summary>
        public string TokuchuNoLabel { get { return this.tokuchoNoLabel; } }

        /// <summary>
        /// Gets LegendText.
        /// </summary>
        public string LegendText { get { return this.legendText; } }

        /// <summary>
        /// Gets MvLegend.
        /// </summary>
        public string MVLegend { get { return this.mvLegend; } }

        /// <summary>
        /// Gets EvLegend.
        /// </summary>
        public string EVLegend { get { return this.evLegend; } }

        /// <summary>
        /// Gets DCLegend.
        /// </summary>
        public string DCLegend { get { return this.dcLegend; } }

        /// <summary>
        /// Gets DCfLegend.
        /// </summary>
        public string DCfLegend { get { return this.dcfLegend; } }

        /// <summary>
        /// Gets DCiLegend.
        /// </summary>
        public string DCiLegend { get { return this.dciLegend; } }

        /// <summary>
        /// Gets WarningText.
        /// </summary>
        public string WarningText { get { return this.warningText; } }

        /// <summary>
        /// Gets RemarksTextt.
        /// </summary>
        public string RemarksText { get { return this.remarks; } }

        /// <summary>
        /// Gets Warning.
        /// </summary>
        public string Warning { get { return this.warning; } }

        /// <summary>
        /// Gets MinText.
        /// </summary>
        public string MinText { get { return this.min; } }

        /// <summary>
        /// Gets MaxText.
        /// </summary>
        public string MaxText { get { return this.max; } }

        /// <summary>
        /// Gets DataRangesText.
        /// </summary>
        public string DataRangesText { get { return this.dataRanges; } }

        /// <summary>
        /// Gets the Temperature
        /// </summary>
        public string Temperature { get { return this.temperature; } }

        /// <summary>
        /// Each label is read from the resources once, when the object is built. A culture change
        /// afterwards does not update an existing instance.
        /// </summary>
        private string customerNameLabel = Properties.Resources.CustomerName;
        private string modelCodeLabel = Properties.Resources.ModelCode;
        private string serialNumberLabel = Properties.Resources.SerialNo;
        private string tagNoLabel = Properties.Resources.TagNo;
        private string tokuchoNoLabel = Properties.Resources.TokuchuNo;

        /// <summary>
        /// These legend texts are exposed read-only, so the report only binds to them and cannot
        /// change them.
        /// </summary>
        private string legendText = Properties.Resources.Legend;
        /// <summary>
        /// The MV legend uses the density text and the EV legend uses the concentration text.
        /// </summary>
        private string mvLegend = Properties.Resources.DensityIn;
        private string evLegend = Properties.Resources.ConcentrationIn;
        private string dcLegend = Properties.Resources.DCDescription;
        private string dcfLegend = Properties.Resources.FitErrorIn;
        private string dciLegend = Properties.Resources.DCiDescription;

        /// <summary>
        /// warningText and note both take the Warning resource, so they always show the same text.
        /// </summary>
        private string warningText = Properties.Resources.Warning;
        /// <summary>
        /// warning and noteContent both take AccuracyResultWarning, so changing that resource
        /// changes both properties.
        /// </summary>
        private string warning = Properties.Resources.AccuracyResultWarning;
        private string remarks = Properties.Resources.Remarks;

        /// <summary>
        /// The Min, Max and DataRanges captions head the report's data range table.
        /// </summary>
        private string min = Properties.Resources.Min;
        private string max = Properties.Resources.Max;
        private string dataRanges = Properties.Resources.DataRanges;
        private string temperature = Properties.Resources.Temperature;
        private string referenceNumber = Properties.Resources.ReferenceNumber;
        private string revision = Properties.Resources.Revision;
        private string medium = Properties.Resources.Medium;
        private string noteContent = Properties.Resources.AccuracyResultWarning;
        private string note = Properties.Resources.Warning;
    }
}
