/*
 * Hosts a Windows Forms ReportViewer inside a WPF control and fills a local RDLC report from a
 * ReportViewModel. When a ReportViewModel becomes the DataContext, the control subscribes to its
 * OnUpdateModel event. Loaded, that event and page-setting changes all lead to UpdateModel, which
 * reloads the template chosen by paper size, does one-time viewer setup and refreshes. Subreports
 * get their data in SubreportProcessing: each declared data source name is looked up in a table of
 * lambdas over the view model and bound through a BindingSource. On load, export formats other
 * than PDF are hidden, and a key handler caps how many lines Return can add to the comment box.
 */
using System;
using System.Reflection;
using Microsoft.Reporting.WinForms;
using Welbetor.IA.SELVATRA.Verification.UI.Report.ViewModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using System.ComponentModel;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Input;
using System.Text.RegularExpressions;
using BindingSource = System.Windows.Forms.BindingSource;
using Welbetor.IA.SELVATRA.Verification.UI.Report.Model;
using Welbetor.IA.SELVATRA.Verification.Resources;
using System.Drawing.Printing;

namespace Welbetor.IA.SELVATRA.Verification.UI.Report.View
{
    /// <summary>
    /// Interaction logic for ReportViewEx.xaml
    /// </summary>
    public partial class ReportViewEx : UserControl
    {
        /// <summary>
        /// View model whose values feed the report. It is set either by a DataContext change or by
        /// the model's own OnUpdateModel event, and the subreport lambdas read it only when a
        /// subreport is processed.
        /// </summary>
        private ReportViewModel reportViewModel;
        private IContainer formComponents;
        private Dictionary<string, BindingSource> reportBindingSources;
        /// <summary>
        /// Becomes true after the first InitReport, so the SubreportProcessing handler, display
        /// mode and zoom mode are applied once. The template is still reloaded on every call.
        /// </summary>
        private bool initialized;

        public ReportViewEx()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(OnLoaded);
            this.DataContextChanged += new DependencyPropertyChangedEventHandler(OnDataContextChanged);
            // Changing page settings in the viewer rebuilds the report, so switching between
            // Letter and another paper size also swaps the template.
            reportViewer.PageSettingsChanged += reportViewer_PageSettingsChanged;
        }

        private void reportViewer_PageSettingsChanged(object sender, EventArgs e)
        {
            UpdateModel();
        }

        /// <summary>
        /// Read by the lambdas in GetBindingSourcesActions each time a subreport asks for data.
        /// </summary>
        public ReportViewModel ReportViewModel
        {
            get
            {
                return reportViewModel;
            }
        }

        #region OnLoad, Update model when dataContext changed event

        /// <summary>
        /// Handles the view model's OnUpdateModel event. It adopts the model the event came from,
        /// which may differ from the current DataContext, then reloads and refreshes the report.
        /// </summary>
        private void OnUpdateModel(ReportViewModel viewModel)
        {
            this.reportViewModel = viewModel;
            UpdateModel();
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Matches the exact type only, so a class derived from ReportViewModel is not picked
            // up here.
            if (e.NewValue != null && e.NewValue.GetType() == typeof(ReportViewModel))
            {
                this.reportViewModel = this.DataContext as ReportViewModel;
                // Removing before adding keeps a single subscription when the same model is
                // assigned again. Without it, each reassignment would add one more refresh per
                // raised event.
                this.reportViewModel.OnUpdateModel -= OnUpdateModel;
                this.reportViewModel.OnUpdateModel += OnUpdateModel;
            }
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if(this.Dispatcher!=null)
            {
                // BeginInvoke queues the work on the UI thread behind the current Loaded handling,
                // so the viewer's local report is queried after loading has finished.
                this.Dispatcher.BeginInvoke((Action)(()=> 
                {
                    string pdf = "PDF";
                    // Uses reflection to set the non-public m_isVisible field to false on every
                    // export format whose name is not PDF (case-insensitive), leaving PDF as the
                    // only export offered. Null entries are skipped.
                    foreach (var extension in reportViewer.LocalReport.ListRenderingExtensions())
                    {
                        //Only enable PDF!
                        if (extension != null && !extension.Name.Equals(pdf, StringComparison.InvariantCultureIgnoreCase))
                            extension.GetType().GetField("m_isVisible",
                                BindingFlags.NonPublic | BindingFlags.Instance).SetValue(extension, false);
                    }
                    UpdateModel();
                }) ,null);
            }
        }

        /// <summary>
        /// Shared refresh path for Loaded, page-setting changes and the view model's event. Nothing
        /// happens if the viewer control is absent.
        /// </summary>
        private void UpdateModel()
        {
            if (reportViewer != null)
            {
                InitReport();
                reportViewer.RefreshReport();
            }
        }

        #endregion

        #region Init report

        private void InitReport()
        {
            // Runs on every call so the template always matches the current paper size before
            // RefreshReport.
            LoadReportTemplate();
            // One-time setup. Registering SubreportProcessing again on later calls would run the
            // handler more than once per subreport.
            if (!initialized)
            {
                formComponents = new Container();
                reportBindingSources = new Dictionary<string, BindingSource>();
                reportViewer.LocalReport.SubreportProcessing += LocalReport_SubreportProcessing;
                reportViewer.SetDisplayMode(DisplayMode.PrintLayout);
                reportViewer.ZoomMode = ZoomMode.Percent;
                if (reportBindingSources != null && reportBindingSources.Count > 0)
                {
                    foreach (var reportDataSource in reportBindingSources)
                    {
                        ((ISupportInitialize)reportDataSource.Value).BeginInit();
                        ReportDataSource newDataSource = new ReportDataSource() { Name = reportDataSource.Key, Value = reportDataSource.Value };
                        reportViewer.LocalReport.DataSources.Add(newDataSource);
                        ((ISupportInitialize)reportDataSource.Value).EndInit();
                    }
                }
                initialized = true;
            }
        }

        #endregion

        #region LocalReport_SubreportProcessing event

        /// <summary>
        /// Called by the report engine for each subreport instance. It supplies one BindingSource
        /// per data source that the subreport declares. ReportViewModel must already be set when
        /// this runs.
        /// </summary>
        private void LocalReport_SubreportProcessing(object sender, SubreportProcessingEventArgs e)
        {
            var subReportFormComponents = new Container();

            Dictionary<string, BindingSource> subreportBindingSources = new Dictionary<string, BindingSource>();

            Dictionary<string, Func<object>> actions = GetBindingSourcesActions(e.DataSourceNames.ToList());

            foreach (var item in actions)
            {
                subreportBindingSources.Add(item.Key, new BindingSource(subReportFormComponents));
            }

            // Binding sources are registered with the report inside BeginInit/EndInit before any
            // data is assigned; the data arrives in the next loop.
            foreach (var bindingSource in subreportBindingSources)
            {
                ((ISupportInitialize)bindingSource.Value).BeginInit();
                ReportDataSource newDataSource = new ReportDataSource() { Name = bindingSource.Key, Value = bindingSource.Value };
                e.DataSources.Add(newDataSource);
                ((ISupportInitialize)bindingSource.Value).EndInit();
            }

            // Each lambda reads the current ReportViewModel property at this moment, so the
            // subreport shows the values held when it is processed.
            foreach (var action in actions)
            {
                subreportBindingSources[action.Key].DataSource = action.Value();
            }
        }

        #endregion

        #region GetBindingSourcesActions

        /// <summary>
        /// Maps each data source name an RDLC subreport may declare to a lambda that returns the
        /// matching view-model object. The Dictionary compares keys ordinally and case-sensitively,
        /// so they must match the report's data source names exactly.
        /// </summary>
        private Dictionary<string, Func<object>> GetBindingSourcesActions(List<string> dataSourceNames)
        {
            Dictionary<string, Func<object>> allBindingSourcesActions = new Dictionary<string, Func<object>>
            {
                {"ReportText", () => {return ReportViewModel.ReportTextModel;}},
                {"ModelSuffixCode", () => {return ReportViewModel.ModelSuffixCode;}},
                {"ReportVM", () => {return ReportViewModel;}},
                {"ReportStyleDefine", () => {return ReportViewModel.ReportStyleDefine;}},

                {"CircuitResult", () => {return ReportViewModel.CircuitResult;}},
                {"SigCircuitResult", () => {return ReportViewModel.SigCircuitResult;}},
                {"CalculationCircuitResult", () => {return ReportViewModel.CalculationCircuitResult;}},
                {"TotalCircuitResult", () => {return ReportViewModel.TotalCircuitResult;}},
                {"AlarmCheckResult", () => {return ReportViewModel.AlarmCheckResult;}},
                {"AlarmHistoryResult", () => {return ReportViewModel.AlarmHistoryResult;}},
                {"DeviceStatusResult", () => {return ReportViewModel.DeviceStatusResult;}},
                {"DetectorResult", () => {return ReportViewModel.DetectorResult;}},
                {"TransmitterResult", () => {return ReportViewModel.TransmitterResult;}},
                {"PhysicalAppearanceResult", () => {return ReportViewModel.PhysicalAppearanceResult;}},
                {"DisplayResult", () => {return ReportViewModel.DisplayResult;}},

                {"AOResult4mA", () => {return ReportViewModel.AOResult4mA;}},
                {"AOResult12mA", () => {return ReportViewModel.AOResult12mA;}},
                {"AOResult20mA", () => {return ReportViewModel.AOResult20mA;}},
                {"AOTotalResult", () => {return ReportViewModel.AOTotalResult;}},

                {"POTotalResult", () => {return ReportViewModel.POTotalResult;}},

                {"AITotalResult", () => {return ReportViewModel.AITotalResult;}},

                {"SOResultOpen", () => {return ReportViewModel.SOResultOpen;}},
                {"SOResultClose", () => {return ReportViewModel.SOResultClose;}},
                {"SOTotalResult", () => {return ReportViewModel.SOTotalResult;}}
            };

            Dictionary<string, Func<object>> usedBindingSourcesActions = new Dictionary<string, Func<object>>();

            // Keeps only the requested names. A name missing from the table throws
            // KeyNotFoundException, and a name given twice throws ArgumentException from Add.
            foreach (var dataSourceName in dataSourceNames)
            {
                usedBindingSourcesActions.Add(dataSourceName, allBindingSourcesActions[dataSourceName]);
            }
            return usedBindingSourcesActions;
        }

        #endregion

        #region commentTextBox_PreviewKeyDown

        private void commentTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Blocks Return once the text already holds more than six CRLF pairs. With 6 breaks (7
            // lines), Return still works and makes 8 lines; with 7 breaks it is swallowed. Only
            // CRLF pairs are counted and only the Return key is stopped.
            if (Regex.Matches(commentTextBox.Text, "\r\n").Count > 6 && e.Key == Key.Return)
            {
                e.Handled = true;
            }
        }

        #endregion

        #region LoadReportTemplate,GetMainReportTemplate

        private void LoadReportTemplate()
        {
            // The template is an embedded resource name, so the .rdlc file must be compiled into
            // the assembly under exactly that name.
            reportViewer.LocalReport.ReportEmbeddedResource = GetMainReportTemplate();
        }

        private string GetMainReportTemplate()
        {
            string reportTemplateLocation = string.Empty;
            // Letter selects the Letter template; A4 and every other paper kind use the A4
            // template.
            switch (this.GetCurrentPageSize().Kind)
            {
                case PaperKind.Letter:
                    reportTemplateLocation = "Welbetor.IA.YEW.Verification.UI.Report.Reports.VerificationReportLetter.rdlc";
                    break;
                case PaperKind.A4:
                    reportTemplateLocation = "Welbetor.IA.YEW.Verification.UI.Report.Reports.VerificationReportA4.rdlc";
                    break;
                default:
                    reportTemplateLocation = "Welbetor.IA.YEW.Verification.UI.Report.Reports.VerificationReportA4.rdlc";
                    break;
            }
            return reportTemplateLocation;
        }

        private System.Drawing.Printing.PaperSize GetCurrentPageSize()
        {
            // Prefers the viewer's current page settings; when none exist, the printer's default
            // paper size decides the template.
            if (reportViewer.GetPageSettings() != null)
            {
                return reportViewer.GetPageSettings().PaperSize;
            }
            else
            {
                return reportViewer.PrinterSettings.DefaultPageSettings.PaperSize;
            }
        }

        #endregion
    }
}
