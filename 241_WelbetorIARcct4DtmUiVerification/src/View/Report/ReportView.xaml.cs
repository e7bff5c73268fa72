/*
 * Hosts a WinForms ReportViewer inside a WPF user control and fills its local RDLC report from a
 * ReportViewModel that arrives through DataContext. Whenever the control loads, the viewer's page
 * settings change or the model raises OnUpdateModel, UpdateModel reloads the main and subreport
 * templates for the current paper size and template kind, rebinds the main data sets and refreshes
 * the viewer. The main binding sources are created once, guarded by a flag, and after that only
 * get new DataSource values. Subreport data sets are bound as each subreport is processed, looked
 * up by name in a table of getters that read the current view model. A key handler also caps how
 * many lines Enter can add to the comment box.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Reporting.WinForms;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel.Report;
using System.Drawing.Printing;
using System.IO;
using Properties = Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.View.Report
{
    /// <summary>
    /// Report view class
    /// Contains one report viewer, which we use to
    /// perform our reporting and print functionality
    /// </summary>
    public partial class ReportView : UserControl
    {
        /// <summary>
        /// View model read by InitReport and by every getter lambda in GetBindingSourcesActions; it
        /// is set from DataContext or from the OnUpdateModel event.
        /// </summary>
        private ReportViewModel reportViewModel;
        /// <summary>
        /// Container that owns the main report's binding sources, created together with them on the
        /// first InitReport call.
        /// </summary>
        private IContainer      formComponents;
        /// <summary>
        /// Main report binding sources keyed by data set name; each key must match a data set name
        /// in the loaded RDLC template.
        /// </summary>
        private Dictionary<string, System.Windows.Forms.BindingSource>  reportBindingSources;
        /// <summary>
        /// Set once the one-time viewer setup in InitReport has run, so data sources and the
        /// SubreportProcessing handler are added only once.
        /// </summary>
        private bool initialized = false;

        /// <summary>
        /// Read-only access used by the binding code; it returns whatever the DataContext or
        /// OnUpdateModel last supplied, or null before either has run.
        /// </summary>
        public ReportViewModel ReportViewModel {
            get { return reportViewModel; }
        }

        /// <summary>
        /// 레포트 템플릿 종류 Enum 값
        /// </summary>
        public ReportTemplates ReportTemplate { get; set; }

        public ReportView()
        {
            InitializeComponent();
            Loaded += OnLoaded;
            DataContextChanged += OnDataContextChanged;
            // A new page setup can change the paper kind, and GetMainReportTemplate picks the
            // template from it, so the report is rebuilt here.
            this.reportViewer.PageSettingsChanged += new EventHandler(this.reportViewer_PageSettingsChanged);
        }

        private void reportViewer_PageSettingsChanged(object sender, EventArgs e)
        {
            this.UpdateModel();
        }

        /// <summary>
        /// Hook into the OnUpdate model event, and update the UI
        /// when the model updates
        /// </summary>
        private void OnUpdateModel(ReportViewModel viewModel)
        {
            // Stores the pushed model first because InitReport binds against this field.
            this.reportViewModel = viewModel;
            this.UpdateModel();
        }

        /// <summary>
        /// When the report view data context changes, update both
        /// the data context and our local VM
        /// </summary>
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Exact type comparison, so an instance of a class derived from ReportViewModel is not
            // picked up.
            if (e.NewValue != null &&
                e.NewValue.GetType() == typeof(ReportViewModel))
            {
                reportViewModel = (DataContext as ReportViewModel);
                // Removing before adding keeps the handler attached once, even when the same model
                // is set as DataContext again.
                reportViewModel.OnUpdateModel -= OnUpdateModel;
                reportViewModel.OnUpdateModel += OnUpdateModel;
            }
        }

        /// <summary>
        /// When this control loads, we need to load the model and initialize
        /// the local report within the report viewer
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // BeginInvoke queues the work on the dispatcher so it runs after the Loaded event has
            // finished, not inside it.
            Dispatcher?.BeginInvoke((Action)(() =>
            {
                var exportFormat = "PDF";
                // The extension list comes from the local report; every entry whose name is not
                // "PDF" (case-insensitive) is hidden below.
                var extensions = ((Microsoft.Reporting.WinForms.Report)reportViewer.LocalReport).ListRenderingExtensions();
                foreach (var extension in extensions)
                {
                    if (extension != null && !extension.Name.Equals(exportFormat, StringComparison.InvariantCultureIgnoreCase))
                    {
                        // The visibility flag is a non-public instance field, so it is set through
                        // reflection; only the PDF export stays offered by the viewer.
                        var fieldInfo = extension.GetType().GetField("m_isVisible", BindingFlags.Instance | BindingFlags.NonPublic);
                        fieldInfo.SetValue(extension, false);
                    }
                }
                UpdateModel();
            }));
        }

        /// <summary>
        /// Shared by load, page-setting change and model-update paths; each call reloads templates,
        /// rebinds data and re-renders.
        /// </summary>
        private void UpdateModel()
        {
            if(reportViewer != null)
            {
                // InitReport reloads the report definition each time, so RefreshReport must follow
                // it to render with the new template and data.
                InitReport();
                reportViewer.RefreshReport();
            }
        }

        /// <summary>
        /// During initialization, we need to set up the local report, and intialize
        /// all necessary data bindings
        /// </summary>
        private void InitReport()
        {
            // Loaded on every call, outside the initialized guard, so paper-size or template
            // changes take effect.
            LoadReportTemplate();
            if (!initialized)
            {
                // One-time setup: two binding sources named to match the main template's data
                // sets, both owned by formComponents.
                formComponents = new Container();
                reportBindingSources = new Dictionary<string, System.Windows.Forms.BindingSource>();
                reportBindingSources.Add("ReportText", new System.Windows.Forms.BindingSource(formComponents));
                reportBindingSources.Add("ReportVM", new System.Windows.Forms.BindingSource(formComponents));

                // Subscribed only once, inside the guard, so each subreport is bound by a single
                // handler call.
                reportViewer.LocalReport.SubreportProcessing += LocalReport_SubreportProcessing;
                reportViewer.SetDisplayMode(DisplayMode.PrintLayout);
                reportViewer.ZoomMode = ZoomMode.Percent;

                if (reportBindingSources != null && reportBindingSources.Count > 0)
                {
                    foreach (var bindingSource in reportBindingSources)
                    {
                        ((ISupportInitialize)(bindingSource.Value)).BeginInit();
                        // Each BindingSource is wrapped in a ReportDataSource named by its
                        // dictionary key, between BeginInit and EndInit.
                        ReportDataSource reportDataSource = new ReportDataSource()
                        {
                            Name = bindingSource.Key,
                            Value = bindingSource.Value
                        };

                        reportViewer.LocalReport.DataSources.Add(reportDataSource);
                        ((ISupportInitialize)(bindingSource.Value)).EndInit();
                    }
                }
                initialized = true;
            }

            // Runs on every call, so new view model values reach the already-registered data
            // sources; ReportViewModel must already be set here.
            reportBindingSources["ReportText"].DataSource = ReportViewModel.ReportTextModel;
            reportBindingSources["ReportVM"].DataSource = ReportViewModel;
        }

        /// <summary>
        /// Runs for each subreport instance the viewer renders; each instance gets its own
        /// container and binding sources, built from the data set names the subreport declares.
        /// </summary>
        private void LocalReport_SubreportProcessing(object sender, SubreportProcessingEventArgs e)
        {
            var subReportComponents = new Container();
            var subReportBindingSources = new Dictionary<string, System.Windows.Forms.BindingSource>();
            // Only the names listed in e.DataSourceNames are resolved, so a subreport gets just
            // the data sets it asks for.
            var subReportBindingSourcesActions = GetBindingSourcesActions(e.DataSourceNames.ToList());

            foreach (var bindingSourceAction in subReportBindingSourcesActions)
            {
                subReportBindingSources.Add(bindingSourceAction.Key, new System.Windows.Forms.BindingSource(subReportComponents));
            }

            // Binding data sources
            foreach (var bindingSource in subReportBindingSources)
            {
                ((ISupportInitialize)(bindingSource.Value)).BeginInit();
                ReportDataSource reportDataSource = new ReportDataSource()
                {
                    Name = bindingSource.Key,
                    Value = bindingSource.Value
                };

                // Data sources are registered on the event args first; their values are assigned
                // in the next loop.
                e.DataSources.Add(reportDataSource);
                ((ISupportInitialize)(bindingSource.Value)).EndInit();
            }

            // Binding values
            foreach(var bindingSourceAction in subReportBindingSourcesActions)
            {
                // Each getter is invoked now, so the subreport shows the view model's values at
                // processing time, not at setup time.
                subReportBindingSources[bindingSourceAction.Key].DataSource = bindingSourceAction.Value.Invoke();
            }
        }

        /// <summary>
        /// Maps each requested data set name to a lambda that reads one view model member. For
        /// example, names ["Tag", "SK20"] yield a two-entry dictionary with getters for
        /// ReportViewModel.Tag and ReportViewModel.SK20. Every name must be a key of the table
        /// below; the dictionary indexer throws KeyNotFoundException otherwise, and Add throws
        /// ArgumentException on a repeated name.
        /// </summary>
        private Dictionary<string, Func<object>> GetBindingSourcesActions(List<string> dataSourceNames)
        {
            var subReportBindingSourcesActions = new Dictionary<string, Func<object>>()
            {
                { "ReportText", ()=> ReportViewModel.ReportTextModel },
                { "ReportVM", ()=> ReportViewModel },
                { "TransmitterSerialNumber", ()=> ReportViewModel.TransmitterSerialNumber },
                { "MainSoftwareRevision", ()=> ReportViewModel.MainSoftwareRevision },
                { "IndicatiorSoftwareRevision", ()=> ReportViewModel.IndicatiorSoftwareRevision },
                { "Tag", ()=> ReportViewModel.Tag },
                { "Operationtime", ()=> ReportViewModel.Operationtime },
                { "SensorSerialNumber", ()=> ReportViewModel.SensorSerialNumber },
                { "SensorSoftwareRevision", ()=> ReportViewModel.SensorSoftwareRevision },
                { "SK20", ()=> ReportViewModel.SK20 },
                { "KD", ()=> ReportViewModel.KD },
                { "Fl20", ()=> ReportViewModel.Fl20 },
                { "CustomerStiffnessDeviationLimit", ()=> ReportViewModel.CustomerStiffnessDeviationLimit },

                { "NumberOfAccomplishedChecks", ()=> ReportViewModel.NumberOfAccomplishedChecks },
                { "OperationTimeOfLastValidCheck", ()=> ReportViewModel.OperationTimeOfLastValidCheck },
                { "OperationTimeOfLastReference", ()=> ReportViewModel.OperationTimeOfLastReference },
                { "ReferenceTemperture", ()=> ReportViewModel.ReferenceTemperture },
                { "ReferenceDensity", ()=> ReportViewModel.ReferenceDensity },
                { "ReferencePressure", ()=> ReportViewModel.ReferencePressure },
                { "IndicatorTemperture", ()=> ReportViewModel.IndicatorTemperture },
                { "Density", ()=> ReportViewModel.Density },
                { "Pressure", ()=> ReportViewModel.Pressure },

                { "DeviceState", ()=> ReportViewModel.DeviceState },
                { "HardwareFailure", ()=> ReportViewModel.HardwareFailure },
                { "SensorState", ()=> ReportViewModel.SensorState },
                { "ConfigurationState", ()=> ReportViewModel.ConfigurationState },
                { "StiffnessDeviation", ()=> ReportViewModel.StiffnessDeviation },
                { "RegisteredEvent", ()=> ReportViewModel.RegisteredEvent },
                { "StandardVerificationResult", ()=> ReportViewModel.StandardVerificationResult },
                { "ReportImageItems", ()=> ReportViewModel.ReportImageItems }
            };

            // Result keeps the order of dataSourceNames and holds only those entries.
            var bindingSourcesActions = new Dictionary<string, Func<object>>();
            foreach (var dataSourceName in dataSourceNames)
            {
                bindingSourcesActions.Add(dataSourceName, subReportBindingSourcesActions[dataSourceName]);
            }
            return bindingSourcesActions;
        }

        /// <summary>
        /// 주석 창에 내용을 쓰고 엔터를 치면
        /// 줄바꿈이 일어나는 문제가 있어
        /// 그것을 방지하기 위한 이벤트
        /// </summary>
        private void commentTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Counts the CRLF pairs already in the box. Enter is blocked once two exist, so for
            // example "a\r\nb" (one pair) still accepts Enter, then "a\r\nb\r\n" (two pairs) does
            // not, which limits the text to three lines.
            int comment_lineCount = 0;

            if(this.commentTextBox.Text == null)
            {
                // A null Text counts as no line breaks, so the key goes through.
                e.Handled = false;
                return;
            }

            // The loop stops at Length - 1 because it reads Text[i + 1]; on an empty string it
            // does not run.
            for(int i=0; i<this.commentTextBox.Text.Length - 1; i++)
            {
                if (this.commentTextBox.Text[i] == '\r' && this.commentTextBox.Text[i+1] == '\n')
                {
                    comment_lineCount++;
                }
            }

            // Only Return is blocked; other keys, including pasted text, are not affected by this
            // count.
            if ((comment_lineCount > 1) && (e.Key == Key.Return))
            {
                e.Handled = true;
            }
        }


        private void LoadReportTemplate()
        {
            // The main definition is loaded before the subreports that it references by name.
            this.LoadReport(this.reportViewer.LocalReport);
            this.LoadSubReport(this.reportViewer.LocalReport);
        }

        /// <summary>
        /// Picks the embedded RDLC bytes by paper kind and template type: Letter gets the Letter
        /// variants, while A4 and every other paper kind fall back to the A4 variants. retVal stays
        /// null if ReportTemplate matches neither Verification nor TrendChart.
        /// </summary>
        private byte[] GetMainReportTemplate()
        {
            byte[] retVal = null;

            //프린터의 출력 페이지 모드에 따라 해당 페이지 모드의 템플릿 파일을 불러옴
            switch (this.GetCurrentPageSize().Kind)
            {
                case PaperKind.Letter:
                    if (this.ReportTemplate == ReportTemplates.Verification)
                    {
                        retVal = Properties.Resources.VerificationReportLetter;
                    }
                    else if (this.ReportTemplate == ReportTemplates.TrendChart)
                    {
                        retVal = Properties.Resources.TrendReportLetter;
                    }
                    break;
                case PaperKind.A4:
                    if (this.ReportTemplate == ReportTemplates.Verification)
                    {
                        retVal = Properties.Resources.VerificationReportA4;
                    }
                    else if (this.ReportTemplate == ReportTemplates.TrendChart)
                    {
                        retVal = Properties.Resources.TrendReportA4;
                    }
                    break;
                default:
                    if (this.ReportTemplate == ReportTemplates.Verification)
                    {
                        retVal = Properties.Resources.VerificationReportA4;
                    }
                    else if (this.ReportTemplate == ReportTemplates.TrendChart)
                    {
                        retVal = Properties.Resources.TrendReportA4;
                    }
                    break;
            }

            return retVal;
        }

        // 리포트뷰어에서 페이지 사이즈 얻어오는 메서드
        private PaperSize GetCurrentPageSize()
        {
            // The viewer's own page settings take precedence; the printer's default page settings
            // are used only when the viewer returns null.
            if (this.reportViewer.GetPageSettings() != null)
            {
                return this.reportViewer.GetPageSettings().PaperSize;
            }
            else
            {
                return this.reportViewer.PrinterSettings.DefaultPageSettings.PaperSize;
            }
        }

        /// <summary>
        /// 템플릿을 로드
        /// 매개변수로 넘겨주는 localReport 는 보고서에 출력될 로컬 리포트
        /// </summary>
        /// <param name="localReport"></param>
        private void LoadReport(LocalReport localReport)
        {
            try
            {
                //에러 핸들링
                //예) Rdlc 에러로 실패
                using (var reader = new MemoryStream(this.GetMainReportTemplate()))
                {
                    // The definition is read from the embedded bytes wrapped in a MemoryStream, so
                    // no template file on disk is involved.
                    localReport.LoadReportDefinition(reader);
                }
            }
            catch(Exception ex)
            {
            }
        }

        /// <summary>
        /// Registers the subreport definitions the main template refers to; the names passed must
        /// match the subreport names in that RDLC. Verification loads four parts, and TrendChart
        /// loads three, sharing DeviceInformationPart and CommentsPart with Verification but adding
        /// TrendImagePart. Any other template value loads none.
        /// </summary>
        private void LoadSubReport(LocalReport localReport)
        {
            try
            {
                //메인 리포트에 추가될 서브 리포트들을 로컬리포트에 추가함
                if (this.ReportTemplate == ReportTemplates.Verification)
                {
                    using (var stream = new MemoryStream(Properties.Resources.DeviceInformationPart))
                    {
                        localReport.LoadSubreportDefinition("DeviceInformationPart", stream);
                    }


                    using (var stream = new MemoryStream(Properties.Resources.VerificationResultPart))
                    {
                        localReport.LoadSubreportDefinition("VerificationResultPart", stream);
                    }


                    using (var stream = new MemoryStream(Properties.Resources.OverallDeviceStatusPart))
                    {
                        localReport.LoadSubreportDefinition("OverallDeviceStatusPart", stream);
                    }


                    using (var stream = new MemoryStream(Properties.Resources.CommentsPart))
                    {
                        localReport.LoadSubreportDefinition("CommentsPart", stream);
                    }



                }
                else if (this.ReportTemplate == ReportTemplates.TrendChart)
                {
                    // The trend layout reuses the device-information and comments parts and adds
                    // the trend image part in place of the verification and status parts.
                    using (var stream = new MemoryStream(Properties.Resources.DeviceInformationPart))
                    {
                        localReport.LoadSubreportDefinition("DeviceInformationPart", stream);
                    }

                    using (var stream = new MemoryStream(Properties.Resources.TrendImagePart))
                    {
                        localReport.LoadSubreportDefinition("TrendImagePart", stream);
                    }

                    using (var stream = new MemoryStream(Properties.Resources.CommentsPart))
                    {
                        localReport.LoadSubreportDefinition("CommentsPart", stream);
                    }
                }
            }
            catch(Exception ex)
            {

            }
        }
    }
}
