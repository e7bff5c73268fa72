/*
 * Hosts a report viewer that renders a verification report from a ReportViewModel. When a
 * ReportViewModel becomes the DataContext, the view subscribes to that model's OnUpdateModel
 * event. It rebuilds the report once after loading and again each time the event fires. Each
 * rebuild runs InitReport, PrepareReport and AssignDataSet in that order: binding sources are
 * created, the main report and subreport definitions are loaded and bound by name, and then the
 * sources receive objects from the view model. Subreports get their own, larger set of sources
 * from the SubreportProcessing handler, which replaces the shared reportBindingSources and
 * formComponents fields.
 */
using Microsoft.Reporting.WinForms;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Welbetor.IA.VerificationTool.UI.Report.ViewModel;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;

namespace Welbetor.IA.VerificationTool.UI.Report.View
{
    /// <summary>
    /// ReportView.xaml の相互作用ロジック
    /// </summary>
    public partial class ReportView : System.Windows.Controls.UserControl
    {
        private readonly string reportFileSmallFont = "Welbetor.IA.VerificationTool.UI.Report.Reports.ADMAGVerificationReport.rdlc";

        /// <summary>
        /// Null until the first UpdateModel with a live viewer; non-null means the report was
        /// already built, so its data sources are cleared before templates are reloaded.
        /// </summary>
        private Dictionary<string, BindingSource> reportBindingSources;

        /// <summary>
        /// Container that owns the current binding sources. A new one is created by InitReport and
        /// by each SubreportProcessing call.
        /// </summary>
        private System.ComponentModel.IContainer formComponents;

        public ReportView()
        {
            // Both handlers are registered here, so either the Loaded event or a later DataContext
            // change can trigger the first render.
            InitializeComponent();
            Loaded += OnLoaded;
            DataContextChanged += OnDataContextChanged;
        }

        /// <summary>
        /// Set by OnDataContextChanged and by OnUpdateModel; the data-source getters read it
        /// lazily.
        /// </summary>
        private ReportViewModel reportViewModel;

        public ReportViewModel ReportViewModel { get { return this.reportViewModel; } }

        /// <summary>
        /// Maps each main-report data source name to a getter. The keys must match the dataset
        /// names in the main report definition. The getters run only in AssignDataSet, so they read
        /// the view model as it is at that moment.
        /// </summary>
        private Dictionary<string, Func<object>> GetMainBindingSourcesActions()
        {
            return new Dictionary<string, Func<object>>()
            {
                { "ReportText", () => ReportViewModel.ReportTextModel },
                { "ReportVM", () => ReportViewModel },
                { "ReportStyleDefine", () => ReportViewModel.ReportStyleDefine }
            };
        }

        /// <summary>
        /// Full set of data source names offered to every subreport, each paired with the
        /// view-model member it reads. A subreport dataset whose name is not a key here receives no
        /// data.
        /// </summary>
        private Dictionary<string, Func<object>> GetBindingSourcesActions()
        {
            return new Dictionary<string, Func<object>>()
            {
                { "ReportText", () => ReportViewModel.ReportTextModel },
                { "ModelSuffixCode", () => ReportViewModel.ModelSuffixCode },
                { "LowHighMF1", () => ReportViewModel.LowHighMF1 },
                { "LowHighMF2", () => ReportViewModel.LowHighMF2 },
                { "ReportVM", () => ReportViewModel },
                { "ReportStyleDefine", () => ReportViewModel.ReportStyleDefine },
                { "Circuit0", () => ReportViewModel.Circuit0 },
                { "Circuit1", () => ReportViewModel.Circuit1 },
                { "Circuit2", () => ReportViewModel.Circuit2 },
                { "DeviceStatus0", () => ReportViewModel.DeviceStatus0 },
                { "DeviceStatus1", () => ReportViewModel.DeviceStatus1 },
                { "ConnectionStatus", () => ReportViewModel.ConnectionStatus },
                { "IndicatorBCheck0", () => ReportViewModel.IndicatorBCheck0 },
                { "IndicatorBCheck1", () => ReportViewModel.IndicatorBCheck1 },
                { "PhysicalAppearance0", () => ReportViewModel.PhysicalAppearance0 },
                { "PhysicalAppearance1", () => ReportViewModel.PhysicalAppearance1 },
                { "AnalogOutputAO1_0", () => ReportViewModel.AnalogOutputAO1_0 },
                { "AnalogOutputAO1_1", () => ReportViewModel.AnalogOutputAO1_1 },
                { "AnalogOutputAO1_2", () => ReportViewModel.AnalogOutputAO1_2 },
                { "AnalogOutputAO2_0", () => ReportViewModel.AnalogOutputAO2_0 },
                { "AnalogOutputAO2_1", () => ReportViewModel.AnalogOutputAO2_1 },
                { "AnalogOutputAO2_2", () => ReportViewModel.AnalogOutputAO2_2 },
                { "PulseOutputPO1", () => ReportViewModel.PulseOutputPO1 },
                { "PulseOutputPO2", () => ReportViewModel.PulseOutputPO2 },
                { "AnalogInput", () => ReportViewModel.AnalogInput },
                { "TransmitterAO1_0", () => ReportViewModel.TransmitterAO1_0 },
                { "TransmitterAO1_1", () => ReportViewModel.TransmitterAO1_1 },
                { "TransmitterAO1_2", () => ReportViewModel.TransmitterAO1_2 },
                { "TransmitterAO1_3", () => ReportViewModel.TransmitterAO1_3 },
                { "TransmitterAO1_4", () => ReportViewModel.TransmitterAO1_4 },
                { "InsulationResistance0", () => ReportViewModel.InsulationResistance0 },
                { "InsulationResistance1", () => ReportViewModel.InsulationResistance1 },
                { "InsulationResistance2", () => ReportViewModel.InsulationResistance2 },
                { "StanadVFTestDate0", () => ReportViewModel.StanadVFTestDate0 },
                { "StanadVFTestDate1", () => ReportViewModel.StanadVFTestDate1 },
                { "StanadVFTestDate2", () => ReportViewModel.StanadVFTestDate2 },
                { "StanadVFTestDate3", () => ReportViewModel.StanadVFTestDate3 },
                { "StanadVFTestDate4", () => ReportViewModel.StanadVFTestDate4 },
                { "StanadVFTestDate5", () => ReportViewModel.StanadVFTestDate5 },
                { "EnhancedVFTestDate0", () => ReportViewModel.EnhancedVFTestDate0 },
                { "EnhancedVFTestDate1", () => ReportViewModel.EnhancedVFTestDate1 },
                { "EnhancedVFTestDate2", () => ReportViewModel.EnhancedVFTestDate2 },
                { "EnhancedVFTestDate3", () => ReportViewModel.EnhancedVFTestDate3 },
                { "EnhancedVFTestDate4", () => ReportViewModel.EnhancedVFTestDate4 },
                { "EnhancedVFTestDate5", () => ReportViewModel.EnhancedVFTestDate5 }
            };
        }

        private string GetReportFile()
        {
            return this.reportFileSmallFont;
        }

        /// <summary>
        /// Handler for the view model's OnUpdateModel event. It adopts the model that raised the
        /// event and then rebuilds the report from it.
        /// </summary>
        private void OnUpdateModel(ReportViewModel viewModel)
        {
            this.reportViewModel = viewModel;
            this.UpdateModel();
        }
        
        /// <summary>
        /// A null reportViewer skips the whole rebuild, so nothing renders until the viewer exists.
        /// </summary>
        private void UpdateModel()
        {
            if (this.reportViewer != null)
            {
                // A non-null reportBindingSources means an earlier rebuild has run. The handler is
                // removed because PrepareReport adds it again, and the old data sources are
                // cleared because PrepareReport re-adds them by name.
                if (this.reportBindingSources != null)
                {
                    this.reportViewer.LocalReport.SubreportProcessing -= this.LocalReport_SubreportProcessing;
                    this.reportViewer.LocalReport.DataSources.Clear();
                }

                // The order matters. InitReport creates the sources that PrepareReport registers,
                // and AssignDataSet fills them through the indexer, which needs every key to exist
                // already.
                this.InitReport();
                this.PrepareReport();
                this.AssignDataSet();

                // Runs on every update, so later model changes rerender with templates and data
                // taken from the current model.
                this.reportViewer.RefreshReport();
            }
        }

        /// <summary>
        /// Acts only when the new context is exactly ReportViewModel; a derived type is ignored.
        /// </summary>
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue != null && e.NewValue.GetType() == typeof(ReportViewModel))
            {
                // Detaches from the previous model so that its events no longer rebuild this view.
                if (this.reportViewModel != null)
                {
                    this.reportViewModel.OnUpdateModel -= this.OnUpdateModel;
                }

                this.reportViewModel = this.DataContext as ReportViewModel;
                // Removing the handler before adding it keeps one subscription even if the same
                // model is assigned twice.
                this.reportViewModel.OnUpdateModel -= this.OnUpdateModel;
                this.reportViewModel.OnUpdateModel += this.OnUpdateModel;
            }

        }

        /// <summary>
        /// The work is queued with BeginInvoke so it runs on the dispatcher after the Loaded
        /// handler returns.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (this.Dispatcher != null)
            {
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    var pdfName = "PDF";
                    var extensions = reportViewer.LocalReport.ListRenderingExtensions();

                    foreach (var extension in extensions)
                    {
                        // Every rendering extension other than PDF, matched case-insensitively, is
                        // hidden.
                        if (extension != null && !extension.Name.Equals(pdfName, StringComparison.InvariantCultureIgnoreCase))
                        {
                            // Relies on the viewer's private m_isVisible field. If GetField finds
                            // no such field it returns null, and the SetValue call on the next
                            // line then throws.
                            FieldInfo info = extension.GetType().GetField("m_isVisible", BindingFlags.Instance | BindingFlags.NonPublic);
                            info.SetValue(extension, false);
                        }
                    }

                    // First render after loading. Later renders come from OnUpdateModel.
                    this.UpdateModel();
                }));
            }
        }

        /// <summary>
        /// Creates one BindingSource for each main data source name. Their DataSource properties
        /// stay unset until AssignDataSet runs.
        /// </summary>
        private void InitReport()
        {
            this.formComponents = new System.ComponentModel.Container();
            this.reportBindingSources = new Dictionary<string, BindingSource>();
            var bindingSourcesActions = this.GetMainBindingSourcesActions();

            foreach (KeyValuePair<string, Func<object>> kv in bindingSourcesActions)
            {
                this.reportBindingSources.Add(kv.Key, new BindingSource(this.formComponents));
            }
        }

        /// <summary>
        /// The subreport definitions are loaded before the handler is attached. The handler then
        /// supplies data each time the viewer processes a subreport.
        /// </summary>
        private void PrepareReport()
        {
            this.LoadReport(this.reportViewer.LocalReport);
            this.LoadSubReport(this.reportViewer.LocalReport);

            this.reportViewer.LocalReport.SubreportProcessing +=
                new SubreportProcessingEventHandler(this.LocalReport_SubreportProcessing);

            // Assign all binding to report datasources
            this.reportViewer.SetDisplayMode(DisplayMode.PrintLayout);
            this.reportViewer.ZoomMode = ZoomMode.FullPage;

            // Each BindingSource is registered under its key as a ReportDataSource. The name must
            // equal a dataset name in the main report definition.
            foreach (KeyValuePair<string, BindingSource> kv in this.reportBindingSources)
            {
                ((System.ComponentModel.ISupportInitialize)(kv.Value)).BeginInit();
                ReportDataSource reportDataSource = new ReportDataSource()
                {
                    Name = kv.Key,
                    Value = kv.Value
                };

                this.reportViewer.LocalReport.DataSources.Add(reportDataSource);
                ((System.ComponentModel.ISupportInitialize)(kv.Value)).EndInit();
            }
        }

        /// <summary>
        /// Loads the main template from the embedded bytes. The stream is disposed once the
        /// definition has been read.
        /// </summary>
        private void LoadReport(LocalReport localReport)
        {
            try
            {
                var etemplate = new ReportTemplates();
                using (MemoryStream templateMS = new MemoryStream(etemplate.GetMainReport()))
                {
                    localReport.LoadReportDefinition(templateMS);
                }
            }
            catch (Exception err)
            {

            }
        }

        /// <summary>
        /// Loads four subreport definitions. Each name must match a subreport reference in the main
        /// report. A failure in any step skips the loads that follow it.
        /// </summary>
        private void LoadSubReport(LocalReport localReport)
        {
            try
            {
                var etemplate = new ReportTemplates();
                var vm = this.ReportViewModel;

                using (MemoryStream templateMS = new MemoryStream(etemplate.GetResultReport()))
                {
                    localReport.LoadSubreportDefinition("VerificationResultReport", templateMS);
                }

                // The standard template's display flag is the inverse of IsNoDisp.
                using (MemoryStream templateMS = new MemoryStream(etemplate.GetStandardVFReport(!vm.IsNoDisp, vm.IsRemote)))
                {
                    localReport.LoadSubreportDefinition("StandardVF_Report", templateMS);
                }

                // The two validity flags each add one, so AO_Num is 0, 1 or 2. That range is
                // exactly the set of counts in the enhanced template table.
                uint AO_Num = 0;
                if (vm.AO1IsValid)
                {
                    AO_Num++;
                }

                if (vm.AO2IsValid)
                {
                    AO_Num++;
                }

                // Counted the same way as AO_Num. Example: PO1 valid and PO2 invalid give 1.
                uint PO_Num = 0;
                if (vm.PO1IsValid)
                {
                    PO_Num++;
                }

                if (vm.PO2IsValid)
                {
                    PO_Num++;
                }

                // Example: integral wiring, AO1 valid only, both PO outputs valid and AI valid
                // give (false,1,2,true), which selects EnhancedVF_Integral_AOone_POtwo_AI.
                using (MemoryStream templateMS = new MemoryStream(etemplate.GetEnhancedVFReport(vm.IsRemote, AO_Num, PO_Num, vm.AIIsValid)))
                {
                    localReport.LoadSubreportDefinition("EnhancedVF_Report", templateMS);
                }

                using (MemoryStream templateMS = new MemoryStream(etemplate.GetTotalResultReport()))
                {
                    localReport.LoadSubreportDefinition("TotalResult_Report", templateMS);
                }
            }
            catch (Exception err)
            {

            }
        }

        /// <summary>
        /// Runs for each subreport instance during processing. It builds a new container and a new
        /// set of binding sources, which replace the fields set by InitReport. The main report's
        /// sources stay registered with the viewer.
        /// </summary>
        private void LocalReport_SubreportProcessing(object sender, SubreportProcessingEventArgs e)
        {
            this.formComponents = new System.ComponentModel.Container();
            this.reportBindingSources = new Dictionary<string, BindingSource>();
            var bindingSourcesActions = this.GetBindingSourcesActions();

            foreach (KeyValuePair<string, Func<object>> kv in bindingSourcesActions)
            {
                this.reportBindingSources.Add(kv.Key, new BindingSource(this.formComponents));
            }

            // Data sources are added to this subreport's own collection, not to the main report's
            // collection.
            foreach (KeyValuePair<string, BindingSource> kv in this.reportBindingSources)
            {
                ((System.ComponentModel.ISupportInitialize)(kv.Value)).BeginInit();
                ReportDataSource reportDataSource = new ReportDataSource()
                {
                    Name = kv.Key,
                    Value = kv.Value
                };

                e.DataSources.Add(reportDataSource);
                ((System.ComponentModel.ISupportInitialize)(kv.Value)).EndInit();
            }
            
            // The values are assigned after registration. The ReportDataSource holds the
            // BindingSource object itself, so the data set here reaches the subreport.
            foreach (KeyValuePair<string, Func<object>> kv in bindingSourcesActions)
            {
                this.reportBindingSources[kv.Key].DataSource = kv.Value.Invoke();
            }
        }

        /// <summary>
        /// Fills the main binding sources from the current view model. It uses the same key set as
        /// InitReport, so the indexer finds every key.
        /// </summary>
        private void AssignDataSet()
        {
            var bindingSourcesActions = this.GetMainBindingSourcesActions();
            foreach (KeyValuePair<string, Func<object>> kvs in bindingSourcesActions)
            {
                this.reportBindingSources[kvs.Key].DataSource = kvs.Value.Invoke();
            }
        }

        /// <summary>
        /// キー操作制御
        /// </summary>
        private void commentTextBox_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Counts CRLF pairs in the text taken from the control's ToString result.
            int line_num = 0;

            //行数をチェック
            for(int i = 0; i < commentTextBox.ToString().Length; i++)
            {
                if(commentTextBox.ToString()[i] == '\r' && commentTextBox.ToString()[i + 1] == '\n')
                {
                    line_num++;
                }
            }

            //改行数が6を超える時に行追加禁則
            if ((6 < line_num) && (e.Key == Key.Enter))
            {
                e.Handled = true;
            }
        }
    }
}
