using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Imaging;
using Welbetor.IA.WPF.Toolkit.MVVM;

namespace Welbetor.IA.DPharpTI.Service.UI.Report.ViewModel
{
    /// <summary>
    /// Service report: the report text and the chart image, printed as one document.
    /// </summary>
    public class ReportViewModel : ObservableObject
    {
        private readonly ReportTextModel reportTextModel = new ReportTextModel();
        private readonly ReportChartModel reportChartModel = new ReportChartModel();

        public ReportTextModel ReportTextModel
        {
            get { return this.reportTextModel; }
        }

        public ReportChartModel ReportChartModel
        {
            get { return this.reportChartModel; }
        }

        /// <summary>
        /// Asks for a printer (a PDF printer gives the PDF file) and prints the report on it;
        /// nothing is printed when the dialog is cancelled.
        /// </summary>
        public void OnPrint()
        {
            var dialog = new PrintDialog();
            if (dialog.ShowDialog() == true)
            {
                var document = CreateDocument();
                document.PageWidth = dialog.PrintableAreaWidth;
                document.PageHeight = dialog.PrintableAreaHeight;
                document.ColumnWidth = dialog.PrintableAreaWidth;
                dialog.PrintDocument(((IDocumentPaginatorSource)document).DocumentPaginator, "Service Report");
            }
        }

        /// <summary>
        /// The report text in a fixed-width font, then the chart image when its file exists.
        /// </summary>
        public FlowDocument CreateDocument()
        {
            var document = new FlowDocument();
            document.FontFamily = new System.Windows.Media.FontFamily("Courier New");
            document.FontSize = 11;
            document.Blocks.Add(new Paragraph(new Run(this.ReportTextModel.LogContent ?? string.Empty)));

            var imagePath = this.ReportChartModel.LogChartImagePath;
            if (!string.IsNullOrEmpty(imagePath) && File.Exists(imagePath))
            {
                var bitmap = new BitmapImage();
                bitmap.BeginInit();
                bitmap.CacheOption = BitmapCacheOption.OnLoad;
                bitmap.UriSource = new Uri(imagePath, UriKind.Absolute);
                bitmap.EndInit();
                document.Blocks.Add(new BlockUIContainer(new Image { Source = bitmap, Stretch = System.Windows.Media.Stretch.Uniform }));
            }
            return document;
        }
    }
}
