/*
 * Shows a WinForms report viewer that renders an embedded RDLC verification report from a
 * ReportViewModel. When the data context becomes a ReportViewModel, the view subscribes to that
 * model's update event. Each update stores the model and queues work on the dispatcher. On the
 * first update that work builds the binding sources and configures the viewer; on every update it
 * then binds the current model's lists and refreshes the report. Separately, on load, every
 * rendering extension except PDF is hidden by setting a private field through reflection. The
 * binding source dictionary is the shared state: while it is null, setup has not run yet.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification.ViewModel;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification.View
{   
    /// <summary>
    /// Interaction logic for ReportView.xaml
    /// </summary>
    public partial class ReportView : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Keys become the ReportDataSource names the local report matches to its datasets. The
        /// field stays null until InitReport runs, and OnUpdateModel uses that as its once-only
        /// setup check.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, BindingSource> reportBindingSources;
        /// <summary>
        /// Container that owns every binding source created in InitReport.
        /// </summary>
        private IContainer formComponents;
        private ViewModel.ReportViewModel reportViewModel;

        public ReportViewModel ReportViewModel
        {
            get { return reportViewModel; }
        }
       
        #region Constructors

        public ReportView()
        {
            this.InitializeComponent();
            Loaded += OnLoaded;
            DataContextChanged += OnDataContextChanged;
        }

        /// <summary>
        /// The view model can raise this from its messaging callback, so all viewer work is queued
        /// to this control's dispatcher rather than done on the calling thread.
        /// </summary>
        private void OnUpdateModel(Welbetor.IA.Rcct4.Dtm.Ui.Verification.ViewModel.ReportViewModel viewModel)
        {
            reportViewModel = viewModel;
            Dispatcher.BeginInvoke((System.Action)(() =>
            {
                // Viewer setup runs only once. Every update binds the sources to the lists of the
                // view model that raised it, so a new data context shows its own data.
                if (reportBindingSources == null)
                {
                    InitReport();
                    PrepareReport();
                }
                AssignDataSet();
                reportViewer.RefreshReport();
            }), null);
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The exact type comparison means a subclass of ReportViewModel set as data context is
            // not subscribed.
            if (e.NewValue != null && e.NewValue.GetType() == typeof(Welbetor.IA.Rcct4.Dtm.Ui.Verification.ViewModel.ReportViewModel))
            {
                reportViewModel = DataContext as ReportViewModel;
                // Removing before adding keeps a single subscription when the same model is
                // assigned again.
                reportViewModel.OnUpdateModel -= OnUpdateModel;
                reportViewModel.OnUpdateModel += OnUpdateModel;
            }
        }

        #endregion

        #region Event Methods

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            string pdfRenderer = "PDF";
            // The name comparison ignores case, so "pdf" also stays visible while every other
            // export format is hidden from the viewer's export list.
            foreach (var renderExtensions in this.reportViewer.LocalReport.ListRenderingExtensions())
            {
                if(renderExtensions != null && !renderExtensions.Name.Equals(pdfRenderer, System.StringComparison.InvariantCultureIgnoreCase))
                {
                    // The visibility flag is a non-public instance field, so it is reached through
                    // reflection and set to false.
                    var fieldInfo = renderExtensions.GetType().GetField("m_isVisible", BindingFlags.Instance | BindingFlags.NonPublic);
                    fieldInfo.SetValue(renderExtensions, false);
                }
            }
        }

        #endregion        

        #region Private Methods

        /// <summary>
        /// Creates six empty binding sources owned by formComponents; AssignDataSet later looks
        /// them up by these same keys.
        /// </summary>
        private void InitReport()
        {
            this.formComponents = new Container();
            this.reportBindingSources = new System.Collections.Generic.Dictionary<string, BindingSource>();
            this.reportBindingSources.Add("ReportText", new BindingSource(formComponents));
            this.reportBindingSources.Add("SensorConstants", new BindingSource(formComponents));
            this.reportBindingSources.Add("DeviceInformation", new BindingSource(formComponents));
            this.reportBindingSources.Add("StandardVerification", new BindingSource(formComponents));
            this.reportBindingSources.Add("EnhancedVerification", new BindingSource(formComponents));
            this.reportBindingSources.Add("ReportVM", new BindingSource(formComponents));
        }

        private void PrepareReport()
        {
            // The report definition is loaded from the assembly's embedded resource with this
            // name, not from a file on disk.
            this.reportViewer.LocalReport.ReportEmbeddedResource = "Welbetor.IA.Rcct4.Dtm.Ui.Verification.Reports.VerificationReport.rdlc";
            this.reportViewer.SetDisplayMode(DisplayMode.PrintLayout);
            this.reportViewer.ZoomMode = ZoomMode.FullPage;

            // Each source is registered under its key inside a BeginInit/EndInit pair, so every
            // dataset of the report has a source before the first refresh.
            foreach (var bindingSource in this.reportBindingSources)
            {
                ((ISupportInitialize)bindingSource.Value).BeginInit();
                ReportDataSource reportDatasource = new ReportDataSource()
                {
                    Name = bindingSource.Key,
                    Value = bindingSource.Value
                };
                this.reportViewer.LocalReport.DataSources.Add(reportDatasource);
                ((ISupportInitialize)bindingSource.Value).EndInit();
            }
        }

        /// <summary>
        /// Each data source binds a list of the current view model; refills of that list show up on
        /// the next refresh.
        /// </summary>
        private void AssignDataSet()
        {
            this.reportBindingSources["ReportText"].DataSource = this.ReportViewModel.ReportTextModel;
            this.reportBindingSources["SensorConstants"].DataSource = this.ReportViewModel.SensorConstants;
            this.reportBindingSources["DeviceInformation"].DataSource = this.ReportViewModel.DeviceInfo;
            this.reportBindingSources["StandardVerification"].DataSource = this.ReportViewModel.StandardVerification;
            this.reportBindingSources["EnhancedVerification"].DataSource = this.ReportViewModel.EnhancedVerification;
            // Unlike the other entries, this binds the view model object itself rather than one of
            // its lists.
            this.reportBindingSources["ReportVM"].DataSource = this.ReportViewModel;
        }

        #endregion
    }
}
