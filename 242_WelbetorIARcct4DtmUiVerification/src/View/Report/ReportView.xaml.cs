/*
 * Hosts a ReportViewer that renders a verification or trend-chart report from embedded report
 * definitions, bound to a ReportViewModel. The view model arrives through DataContext or through
 * the view model's OnUpdateModel callback. Loading, a page-settings change and that callback all
 * lead to UpdateModel, which reloads the main and subreport definitions for the current paper size
 * and template kind, rebinds the data and refreshes. The two top-level data sources are registered
 * once and only rebound afterwards, while each subreport gets fresh binding sources filled from a
 * name-to-getter table every time it is processed. Every export format except PDF is hidden, and
 * PDF export is handled here with a save dialog in place of the viewer's own export.
 */
using Microsoft.Reporting.WinForms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel.Report;
using BindingSource = System.Windows.Forms.BindingSource;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3.View.Report
{
    /// <summary>
    /// ReportView.xaml 的交互逻辑
    /// 创建日期：20130414
    /// </summary>
    public partial class ReportView : UserControl
    {
        /// <summary>
        /// 报表视图模型
        /// </summary>
        private ReportViewModel reportViewModel;

        /// <summary>
        /// Exposes the view model held in the field. It stays null until DataContext or
        /// OnUpdateModel supplies one, and both InitReport and the subreport getters dereference
        /// it.
        /// </summary>
        public ReportViewModel ReportViewModel
        {
            get
            {
                return reportViewModel;
            }
        }

        /// <summary>
        /// 报表的绑定源集合
        /// </summary>
        private Dictionary<string, System.Windows.Forms.BindingSource> reportBindingSources;

        /// <summary>
        /// 报表模板
        /// </summary>
        public ReportTemplates ReportTemplate { get; set; }

        /// <summary>
        /// 绑定源的组件容器
        /// </summary>
        private System.ComponentModel.IContainer formComponents = null;

        /// <summary>
        /// 报表数据源是否已初始化
        /// </summary>
        private bool initialized = false;

        /// <summary>
        /// 初始化报表视图
        /// </summary>
        public ReportView()
        {
            // Handlers are attached once per control instance. Loaded triggers the first build, a
            // new DataContext hooks the view model's callback, page-setting changes rebuild the
            // report, and ReportExport intercepts PDF export.
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(OnLoaded);
            this.DataContextChanged += new DependencyPropertyChangedEventHandler(OnDataContextChanged);
            // Changing the paper size in the viewer reruns UpdateModel, so GetMainReportTemplate
            // can switch between the A4 and Letter definitions.
            reportViewer.PageSettingsChanged += new EventHandler(reportViewer_PageSettingsChanged);
            reportViewer.ReportExport += new ExportEventHandler(export);
        }

        /// <summary>
        /// PDF打印
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void export(object sender, ReportExportEventArgs e)
        {
            // Each level of the event data is checked. An export with no extension name falls
            // through, and the viewer's own export goes ahead.
            if (e != null &&
                e.Extension != null &&
                e.Extension.Name != null)
            {
                // Only the PDF extension is taken over. Any other extension name leaves e.Cancel
                // false, so the viewer exports it as usual.
                if (e.Extension.Name.ToLower().Equals("pdf", StringComparison.InvariantCultureIgnoreCase))
                {
                    ExportPdf();
                    // Cancelling after ExportPdf stops the viewer from running its built-in export
                    // for the same request.
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Renders the currently loaded local report to PDF bytes and writes them to a file the
        /// user picks. The file is written only when the dialog returns OK.
        /// </summary>
        private void ExportPdf()
        {
            if (reportViewer == null)
                return;

            // Rendering happens before the dialog opens, so the work is done even when the user
            // then cancels.
            byte[] bytes = reportViewer.LocalReport.Render("pdf");
            string fileName = "";
            System.Windows.Forms.SaveFileDialog filedialog = new System.Windows.Forms.SaveFileDialog();
            filedialog.Filter = "PDF(*.pdf)|*.pdf";
            // The suggested name is Report_ followed by the local time in the pattern
            // yyyyMMdd_HHmmss, so two exports in the same second suggest the same name.
            string filestr = "Report_" + DateTime.Now.ToString("yyyyMMdd_HHmmss");
            filedialog.FileName = filestr;
            if (filedialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                fileName = filedialog.FileName;
                // FileMode.Create replaces an existing file of the same name instead of failing.
                using (FileStream fs = new FileStream(fileName, FileMode.Create))
                {
                    fs.Write(bytes, 0, bytes.Length);
                }
            }
        }

        /// <summary>
        /// 更新报表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void reportViewer_PageSettingsChanged(object sender, EventArgs e)
        {
            UpdateModel();
        }

        /// <summary>
        /// 响应更新数据模型
        /// </summary>
        /// <param name="viewModel">数据模型</param>
        private void OnUpdateModel(ReportViewModel viewModel)
        {
            // The view model pushes itself, or a replacement, through this callback. The reference
            // is replaced before the rebuild so that InitReport and the subreport getters read the
            // new instance.
            reportViewModel = viewModel;
            UpdateModel();
        }

        /// <summary>
        /// DataContext更改
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The exact type check ignores null and any subclass of ReportViewModel, and in those
            // cases the previous view model stays in place.
            if (e.NewValue != null && e.NewValue.GetType() == typeof(ReportViewModel))
            {
                reportViewModel = this.DataContext as ReportViewModel;
                //updateModel回调
                reportViewModel.OnUpdateModel -= this.OnUpdateModel;
                // Removing before adding keeps a single subscription when the same view model is
                // assigned again, so one update does not refresh the report twice.
                reportViewModel.OnUpdateModel += this.OnUpdateModel;
            }
        }

        /// <summary>
        ///载入报表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnLoaded(object sender, RoutedEventArgs e)
        {
            // The work is queued on the dispatcher so that it runs after the Loaded handler has
            // returned, not inside it.
            if (this.Dispatcher != null)
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    string name = "PDF";
                    RenderingExtension[] extensions = reportViewer.LocalReport.ListRenderingExtensions();
                    foreach (RenderingExtension extension in extensions)
                    {
                        // Every rendering extension except PDF is hidden, so PDF is the only
                        // export the viewer offers and export() handles it. The name test ignores
                        // case.
                        if (extension != null && !extension.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase))
                        {
                            // The extension is hidden by setting its non-public instance field
                            // m_isVisible to false through reflection.
                            FieldInfo info = extension.GetType().GetField("m_isVisible", BindingFlags.Instance | BindingFlags.NonPublic);
                            info.SetValue(extension, false);
                        }
                    }
                    // The first report build happens here, after the extensions are hidden.
                    // ReportViewModel must already be set, because InitReport reads it.
                    UpdateModel();
                }));
        }

        /// <summary>
        /// 更新报表内容
        /// </summary>
        private void UpdateModel()
        {
            // Each rebuild reloads the definitions, rebinds the data and then refreshes.
            // RefreshReport comes last so the viewer renders the newly loaded definition and data.
            if (reportViewer != null)
            {
                InitReport();
                reportViewer.RefreshReport();
            }
        }

        /// <summary>
        /// 初始化报表中的数据
        /// </summary>
        private void InitReport()
        {
            // Definitions are reloaded on every call, not only the first, because the paper size
            // or ReportTemplate may have changed since the last build.
            LoadReportTemplate();

            // The one-time setup is guarded because LocalReport.DataSources and the
            // SubreportProcessing subscription would otherwise grow with each rebuild.
            if (!initialized)
            {
                // This container owns the binding sources created for the main report and lives as
                // long as the control.
                formComponents = new System.ComponentModel.Container();
                reportBindingSources = new Dictionary<string, BindingSource>();
                // The keys become ReportDataSource.Name, so they must match the dataset names used
                // by the main report definitions.
                reportBindingSources.Add("ReportText", new BindingSource(formComponents));
                reportBindingSources.Add("ReportVM", new BindingSource(formComponents));

                // Subreports ask for their data separately each time they are processed, so they
                // are fed by LocalReport_SubreportProcessing and not by the two sources registered
                // here.
                reportViewer.LocalReport.SubreportProcessing += new SubreportProcessingEventHandler(LocalReport_SubreportProcessing);

                //设置显示模式：Page（整页显示）/Print（打印预览时才显示）
                reportViewer.SetDisplayMode(DisplayMode.PrintLayout);
                //设置缩放模式：整页/页宽/自定义
                reportViewer.ZoomMode = ZoomMode.FullPage;
                if (reportBindingSources != null && reportBindingSources.Count > 0)
                {
                    foreach (var item in reportBindingSources)
                    {
                        // BeginInit and EndInit bracket the registration, so the binding source
                        // finishes initializing only after it is attached to its report data
                        // source.
                        item.Value.BeginInit();
                        var dataSource = new ReportDataSource()
                        {
                            Name = item.Key,
                            Value = item.Value,
                        };

                        reportViewer.LocalReport.DataSources.Add(dataSource);
                        item.Value.EndInit();
                    }
                }

                initialized = true;
            }

            // Rebinding on every call makes the report show the current view model. With no view
            // model assigned, ReportViewModel is null and this line throws.
            reportBindingSources["ReportText"].DataSource = ReportViewModel.ReportTextModel;
            reportBindingSources["ReportVM"].DataSource = ReportViewModel;
        }

        /// <summary>
        /// 添加子报表数据源
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LocalReport_SubreportProcessing(object sender, SubreportProcessingEventArgs e)
        {
            // New locals shadow the fields of the same names. Each subreport therefore gets its
            // own container and binding sources, and the main report's bindings are left
            // untouched.
            System.ComponentModel.Container formComponents = new System.ComponentModel.Container();
            Dictionary<string, BindingSource> reportBindingSources = new Dictionary<string, BindingSource>();
            // Only the data sources this subreport asks for are resolved. A name missing from
            // GetBindingSourcesActions' table throws KeyNotFoundException out of the handler.
            Dictionary<string, Func<object>> bindingSourcesActions = GetBindingSourcesActions(e.DataSourceNames.ToList());
            foreach (var item in bindingSourcesActions)
            {
                reportBindingSources.Add(item.Key, new BindingSource(formComponents));
            }
            // Sources are added to the event's DataSources first and given data afterwards,
            // following the same register-then-bind order as InitReport.
            foreach (var item in reportBindingSources)
            {
                //BindingSource的BeginInit方法
                item.Value.BeginInit();
                //ReportDataSource是个报表的数据源的容器，然后将数组加入到数据源列表
                var dataSource = new ReportDataSource()
                {
                    Name = item.Key,
                    Value = item.Value,
                };
                //添加报表数据源
                e.DataSources.Add(dataSource);
                //结束数据
                item.Value.EndInit();
            }
            foreach (var item in bindingSourcesActions)
            {
                // Each getter runs at this point, so the subreport sees the view model's values at
                // processing time. For example, a subreport asking for Density gets
                // ReportViewModel.Density as its data.
                reportBindingSources[item.Key].DataSource = item.Value();
            }
        }

        /// <summary>
        /// 得到对应绑定源集合
        /// </summary>
        /// <param name="dataSourceNames">绑定键的集合</param>
        /// <returns>名称和绑定值对应的字典</returns>
        private Dictionary<string, Func<object>> GetBindingSourcesActions(List<string> dataSourceNames)
        {
            // Maps each dataset name a subreport may request to a getter that reads the current
            // view model when invoked. Most keys come from nameof, so renaming a property also
            // renames its key. StiffnessReferenceOperationTime is a literal key that reads the
            // StiffnessRefenrenceOperationTime property.
            Dictionary<string, Func<object>> actions = new Dictionary<string, Func<object>>()
            {
                {"ReportText",()=>ReportViewModel.ReportTextModel},
                {"ReportVM",()=>ReportViewModel},
                {nameof(ReportViewModel.TransmitterSerialNumber),()=>ReportViewModel.TransmitterSerialNumber},
                {nameof(ReportViewModel.MainSoftwareRevision),()=>ReportViewModel.MainSoftwareRevision},
                {nameof(ReportViewModel.IndicatiorSoftwareRevision),()=>ReportViewModel.IndicatiorSoftwareRevision},
                {nameof(ReportViewModel.Tag),()=>ReportViewModel.Tag},
                {nameof(ReportViewModel.Operationtime),()=>ReportViewModel.Operationtime},
                {nameof(ReportViewModel.SensorSerialNumber),()=>ReportViewModel.SensorSerialNumber},
                {nameof(ReportViewModel.SensorSoftwareRevision),()=>ReportViewModel.SensorSoftwareRevision},
                {nameof(ReportViewModel.SK20),()=>ReportViewModel.SK20},
                {nameof(ReportViewModel.KD),()=>ReportViewModel.KD},
                {nameof(ReportViewModel.Fl20),()=>ReportViewModel.Fl20},
                {nameof(ReportViewModel.CustomerStiffnessDeviationLimit),()=>ReportViewModel.CustomerStiffnessDeviationLimit},
                {nameof(ReportViewModel.NumberOfAccomplishedChecks),()=>ReportViewModel.NumberOfAccomplishedChecks},
                {nameof(ReportViewModel.OperationTimeOfLastValidCheck),()=>ReportViewModel.OperationTimeOfLastValidCheck},
                {nameof(ReportViewModel.OperationTimeOfLastReference),()=>ReportViewModel.OperationTimeOfLastReference},
                {nameof(ReportViewModel.ReferenceTemperture),()=>ReportViewModel.ReferenceTemperture},
                {nameof(ReportViewModel.ReferenceDensity),()=>ReportViewModel.ReferenceDensity},
                {nameof(ReportViewModel.ReferencePressure),()=>ReportViewModel.ReferencePressure},
                {nameof(ReportViewModel.IndicatorTemperture),()=>ReportViewModel.IndicatorTemperture},
                {nameof(ReportViewModel.Density),()=>ReportViewModel.Density},
                {nameof(ReportViewModel.Pressure),()=>ReportViewModel.Pressure},
                {nameof(ReportViewModel.DeviceState),()=>ReportViewModel.DeviceState},
                {nameof(ReportViewModel.HardwareFailure),()=>ReportViewModel.HardwareFailure},
                {nameof(ReportViewModel.SensorState),()=>ReportViewModel.SensorState},
                {nameof(ReportViewModel.ConfigurationState),()=>ReportViewModel.ConfigurationState},
                {nameof(ReportViewModel.StiffnessDeviation),()=>ReportViewModel.StiffnessDeviation},
                {nameof(ReportViewModel.RegisteredEvent),()=>ReportViewModel.RegisteredEvent},
                {nameof(ReportViewModel.StandardVerificationResult),()=>ReportViewModel.StandardVerificationResult},
                {nameof(ReportViewModel.ReportImageItems),()=>ReportViewModel.ReportImageItems},
                {nameof(ReportViewModel.StiffnessReferenceDateTime),()=>reportViewModel.StiffnessReferenceDateTime},
                {"StiffnessReferenceOperationTime",()=>reportViewModel.StiffnessRefenrenceOperationTime},
                {nameof(ReportViewModel.StiffnessReferenceStiffnessInletFactory),()=>reportViewModel.StiffnessReferenceStiffnessInletFactory},
                {nameof(ReportViewModel.StiffnessReferenceStiffnessOutletFactory),()=>reportViewModel.StiffnessReferenceStiffnessOutletFactory},
                {nameof(ReportViewModel.StiffnessReferenceSensorTemperature),()=>reportViewModel.StiffnessReferenceSensorTemperature},
                {nameof(ReportViewModel.StiffnessReferenceDensity),()=>reportViewModel.StiffnessReferenceDensity},
                {nameof(ReportViewModel.StiffnessReferencePressure),()=>reportViewModel.StiffnessReferencePressure},
                {nameof(ReportViewModel.StiffnessReferenceStiffnessInlet),()=>reportViewModel.StiffnessReferenceStiffnessInlet},
                {nameof(ReportViewModel.StiffnessReferenceStiffnessOutlet),()=>reportViewModel.StiffnessReferenceStiffnessOutlet},
                {nameof(ReportViewModel.StiffnessResultOperationTime),()=>reportViewModel.StiffnessResultOperationTime},
                {nameof(ReportViewModel.StiffnessResultSensorTemperature),()=>reportViewModel.StiffnessResultSensorTemperature},
                {nameof(ReportViewModel.StiffnessResultDensity),()=>reportViewModel.StiffnessResultDensity},
                {nameof(ReportViewModel.StiffnessResultPressure),()=>reportViewModel.StiffnessResultPressure}
            };
            // The result keeps the requested names in request order. A duplicate name in the
            // request makes Add throw ArgumentException.
            Dictionary<string, Func<object>> result = new Dictionary<string, Func<object>>();
            //遍历绑定键的集合
            foreach (var item in dataSourceNames)
            {
                //添加绑定键的集合，与绑定源集合的键相对应
                result.Add(item, actions[item]);
            }
            return result;
        }

        /// <summary>
        /// preview key down in comment box. if the enter key has been pressed 2 or more times in comment box we ignore the 3rd key.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void commentTextBox_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Counts the CRLF pairs already in the text. With two or more, a further Return is
            // swallowed, which limits a comment typed with Enter to three lines. For example,
            // "a\r\nb\r\nc" counts 2, so Return is marked handled.
            int count = 0;
            // A null Text leaves the key unhandled, so Return is accepted.
            if (commentTextBox.Text == null)
            {
                e.Handled = false;
            }
            else
            {
                for (int i = 0; i < commentTextBox.Text.Length; i++)
                {
                    // Only a \r followed directly by \n counts, so a lone \n or \r does not add to
                    // the count.
                    if (commentTextBox.Text[i] == '\r' && i + 1 < commentTextBox.Text.Length && commentTextBox.Text[i + 1] == '\n')
                        count++;
                }
                // Other keys are never blocked, so typing and deleting still work after the limit
                // is reached.
                if (count > 1 && e.Key == System.Windows.Input.Key.Return)
                {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// load all template file
        /// </summary>
        private void LoadReportTemplate()
        {
            // The main definition is loaded first, then the subreport definitions it references,
            // both chosen by the same ReportTemplate value.
            LoadReport(reportViewer.LocalReport);
            LoadSubReport(reportViewer.LocalReport);
        }

        /// <summary>
        /// 加载报表模板
        /// </summary>
        /// <param name="localReport">报表</param>
        private void LoadReport(LocalReport localReport)
        {
            // Any failure here is swallowed and the method returns without loading. This includes
            // a null array from GetMainReportTemplate, which makes the MemoryStream constructor
            // throw.
            try
            {
                using (MemoryStream stream = new MemoryStream(GetMainReportTemplate()))
                {
                    localReport.LoadReportDefinition(stream);
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// 加载子报表模板
        /// </summary>
        /// <param name="localReport">主报表</param>
        private void LoadSubReport(LocalReport localReport)
        {
            try
            {
                // Subreport definitions are registered under their resource property names through
                // nameof, so the subreport names inside the main definitions must match them. Any
                // ReportTemplate value other than these two loads no subreport.
                if (ReportTemplate == ReportTemplates.Verification)
                {
                    using (MemoryStream stream = new MemoryStream(Properties.Resources.DeviceInformationPart))
                    {
                        localReport.LoadSubreportDefinition(nameof(Properties.Resources.DeviceInformationPart), stream);
                    }

                    using (MemoryStream stream = new MemoryStream(Properties.Resources.VerificationResultPart))
                    {
                        localReport.LoadSubreportDefinition(nameof(Properties.Resources.VerificationResultPart), stream);
                    }

                    using (MemoryStream stream = new MemoryStream(Properties.Resources.OverallDeviceStatusPart))
                    {
                        localReport.LoadSubreportDefinition(nameof(Properties.Resources.OverallDeviceStatusPart), stream);
                    }

                    using (MemoryStream stream = new MemoryStream(Properties.Resources.CommentsPart))
                    {
                        localReport.LoadSubreportDefinition(nameof(Properties.Resources.CommentsPart), stream);
                    }
                }
                else if (ReportTemplate == ReportTemplates.TrendChart)
                {
                    // The trend chart shares DeviceInformationPart and CommentsPart with the
                    // verification report, but uses TrendImagePart in place of the verification
                    // result and device status parts.
                    using (MemoryStream stream = new MemoryStream(Properties.Resources.DeviceInformationPart))
                    {
                        localReport.LoadSubreportDefinition(nameof(Properties.Resources.DeviceInformationPart), stream);
                    }

                    using (MemoryStream stream = new MemoryStream(Properties.Resources.TrendImagePart))
                    {
                        localReport.LoadSubreportDefinition(nameof(Properties.Resources.TrendImagePart), stream);
                    }

                    using (MemoryStream stream = new MemoryStream(Properties.Resources.CommentsPart))
                    {
                        localReport.LoadSubreportDefinition(nameof(Properties.Resources.CommentsPart), stream);
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// 得到报表模板
        /// </summary>
        /// <returns></returns>
        private byte[] GetMainReportTemplate()
        {
            // Starts null, so a ReportTemplate other than Verification or TrendChart returns null.
            byte[] templates = null;
            switch (GetCurrentPageSize().Kind)
            {
                // default is stacked with A4, so any paper kind other than Letter, such as Legal,
                // gets the A4 definition.
                default:
                case PaperKind.A4:
                    if (ReportTemplate == ReportTemplates.Verification)
                    {
                        templates = Properties.Resources.VerificationReportA4;
                    }
                    else if (ReportTemplate == ReportTemplates.TrendChart)
                    {
                        templates = Properties.Resources.TrendReportA4;
                    }
                    break;
                case PaperKind.Letter:
                    if (ReportTemplate == ReportTemplates.Verification)
                    {
                        templates = Properties.Resources.VerificationReportLetter;
                    }
                    else if (ReportTemplate == ReportTemplates.TrendChart)
                    {
                        templates = Properties.Resources.TrendReportLetter;
                    }
                    break;
            }

            return templates;
        }

        /// <summary>
        /// get the current printer paper size.
        /// </summary>
        /// <returns></returns>
        private PaperSize GetCurrentPageSize()
        {
            // Uses the viewer's page settings when present, and otherwise the printer's default
            // page size.
            PaperSize pagePaperSize = reportViewer.GetPageSettings() != null ?
                reportViewer.GetPageSettings().PaperSize :
                reportViewer.PrinterSettings.DefaultPageSettings.PaperSize;

            return pagePaperSize;
        }
    }
}
