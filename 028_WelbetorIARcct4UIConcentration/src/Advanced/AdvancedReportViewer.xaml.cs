/*
 * Hosts a WinForms report viewer that renders an embedded RDLC report. The constructor builds 20
 * named binding sources and registers each one, still empty, as a report data source. When the
 * DataContext becomes an AdvancedReportViewModel, the view model is initialised, and LoadReport
 * fills the sources and nine parameters and then refreshes. The Loaded handler hides every export
 * format except PDF. Dispose releases the container that owns all the binding sources.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;
using System.Globalization;
using Welbetor.IA.Rcct4.UI.Concentration.Properties;
using Welbetor.IA.Rcct4.UI.Concentration.Advanced.ViewModel;
using System.Security;
using System.Security.Permissions;
using System.ComponentModel;
using System.Reflection;

namespace Welbetor.IA.Rcct4.UI.Concentration.Advanced
{
    /// <summary>
    /// Interaction logic for AdvancedReportViewer.xaml
    /// </summary>
    public partial class ReportViewer : System.Windows.Controls.UserControl, IDisposable
    {
        #region Member Variables

        /// <summary>
        /// Report bindings source collection 
        /// </summary>
        private Dictionary<string, BindingSource> mReportBindingSources;

        /// <summary>
        /// Report components.
        /// </summary>
        private IContainer mFormComponents;

        /// <summary>
        /// No of temperatures supported
        /// </summary>
        private const int NO_OF_TEMPERATURES = 8;

        /// <summary>
        /// advance report viewmodel
        /// </summary>
        private AdvancedReportViewModel advancedReportViewModel = null;

        /// <summary>
        /// used to dispose the controls
        /// </summary>
        private bool mDisposed = false;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportViewer"/> class.
        /// </summary>
        public ReportViewer()
        {
            // InitReport must run before PrepareReport, because PrepareReport iterates the
            // dictionary that InitReport creates.
            InitializeComponent();

            // initialize the report
            this.InitReport();

            this.PrepareReport();
        }

        #region Properties
        /// <summary>
        /// Gets the advanced report view model.
        /// </summary>
        /// <value>The advanced report view model.</value>
        public AdvancedReportViewModel AdvancedReportViewModel
        {
            get
            {
                return advancedReportViewModel;
            }
        }
        #endregion

        /// <summary>
        /// Prepares the report.
        /// </summary>
        private void PrepareReport()
        {
            // The data source names added below must match the dataset names defined in this
            // embedded report.
            this.reportViewer.LocalReport.ReportEmbeddedResource = "Welbetor.IA.Rcct4.UI.Concentration.Reports.AdvErrorEstimation.rdlc";

            // default permissions in sandbox AppDomain will prevent local reports from running
            var permissions = new PermissionSet(PermissionState.Unrestricted);
            this.reportViewer.LocalReport.SetBasePermissionsForSandboxAppDomain(permissions);

            // The report opens in print layout, zoomed so one whole page fits.
            reportViewer.SetDisplayMode(DisplayMode.PrintLayout);
            reportViewer.ZoomMode = Microsoft.Reporting.WinForms.ZoomMode.FullPage;

            // Each dictionary entry becomes a ReportDataSource with the same key, giving 20
            // sources. Later loads change only each BindingSource's DataSource, so the report sees
            // new data without sources being re-added.
            foreach (KeyValuePair<String, BindingSource> report in mReportBindingSources)
            {
                ((ISupportInitialize)report.Value).BeginInit();

                ReportDataSource dataSource = new ReportDataSource();
                dataSource.Name = report.Key;

                dataSource.Value = report.Value;
                this.reportViewer.LocalReport.DataSources.Add(dataSource);

                ((ISupportInitialize)report.Value).EndInit();
            }
        }

        /// <summary>
        /// Inits the report.
        /// </summary>
        private void InitReport()
        {
            // Passing this container to every BindingSource makes it their owner, so disposing it
            // in Dispose releases all 20.
            this.mFormComponents = new Container();

            this.mReportBindingSources = new Dictionary<string, BindingSource>();

            this.mReportBindingSources.Add("AdditionalInformation", new BindingSource(this.mFormComponents));
            this.mReportBindingSources.Add("ReportText", new BindingSource(this.mFormComponents));
            this.mReportBindingSources.Add("DataRanges", new BindingSource(this.mFormComponents));
            this.mReportBindingSources.Add("AdvCoefs", new BindingSource(this.mFormComponents));

            // Adds keys Temperature1 to Temperature8. InvariantCulture keeps the digits
            // independent of the user's culture.
            for (int i = 0; i < NO_OF_TEMPERATURES; i++)
            {
                string formattedKeyName = "Temperature" + (i + 1).ToString(CultureInfo.InvariantCulture);
                this.mReportBindingSources.Add(formattedKeyName, new BindingSource(this.mFormComponents));
            }

            // Adds keys TemperatureLabel1 to TemperatureLabel8, one for each temperature key
            // above.
            for (int i = 0; i < NO_OF_TEMPERATURES; i++)
            {
                string formattedKeyName = "TemperatureLabel" + (i + 1).ToString(CultureInfo.InvariantCulture);
                this.mReportBindingSources.Add(formattedKeyName, new BindingSource(this.mFormComponents));
            }

        }

        /// <summary>
        /// Loads the report.
        /// </summary>
        public void LoadReport()
        {
            // Requires advancedReportViewModel to be set; it is assigned in the DataContextChanged
            // handler just before that handler calls this method.
            this.mReportBindingSources["AdditionalInformation"].DataSource = this.advancedReportViewModel.AdditionalReportModel;
            this.mReportBindingSources["ReportText"].DataSource = new ReportText();
            this.mReportBindingSources["DataRanges"].DataSource = this.advancedReportViewModel.DataRanges;
            this.mReportBindingSources["AdvCoefs"].DataSource = this.advancedReportViewModel.AdvCoefficients;

            // All 16 temperature sources are cleared first, so rows from an earlier view model do
            // not linger for a temperature that now has none.
            for (int i = 0; i < NO_OF_TEMPERATURES; i++)
            {
                string formattedKeyName = (i + 1).ToString(CultureInfo.InvariantCulture);
                this.mReportBindingSources["Temperature" + formattedKeyName].DataSource = null;
                this.mReportBindingSources["TemperatureLabel" + formattedKeyName].DataSource = null;
            }

            // A temperature with no rows keeps its two binding sources unset, as on the first
            // load.
            if (advancedReportViewModel.AdvancedErrorEstCollectionViewModel1.AdvancedErrorEstViewModel.Count > 0)
            {
                this.CreateDataSourceForErrorEstimation(advancedReportViewModel.AdvancedErrorEstCollectionViewModel1, 1);
            }

            if (advancedReportViewModel.AdvancedErrorEstCollectionViewModel2.AdvancedErrorEstViewModel.Count > 0)
            {
                this.CreateDataSourceForErrorEstimation(advancedReportViewModel.AdvancedErrorEstCollectionViewModel2, 2);
            }

            if (advancedReportViewModel.AdvancedErrorEstCollectionViewModel3.AdvancedErrorEstViewModel.Count > 0)
            {
                this.CreateDataSourceForErrorEstimation(advancedReportViewModel.AdvancedErrorEstCollectionViewModel3, 3);
            }

            if (advancedReportViewModel.AdvancedErrorEstCollectionViewModel4.AdvancedErrorEstViewModel.Count > 0)
            {
                this.CreateDataSourceForErrorEstimation(advancedReportViewModel.AdvancedErrorEstCollectionViewModel4, 4);
            }

            if (advancedReportViewModel.AdvancedErrorEstCollectionViewModel5.AdvancedErrorEstViewModel.Count > 0)
            {
                this.CreateDataSourceForErrorEstimation(advancedReportViewModel.AdvancedErrorEstCollectionViewModel5, 5);
            }

            if (advancedReportViewModel.AdvancedErrorEstCollectionViewModel6.AdvancedErrorEstViewModel.Count > 0)
            {
                this.CreateDataSourceForErrorEstimation(advancedReportViewModel.AdvancedErrorEstCollectionViewModel6, 6);
            }

            if (advancedReportViewModel.AdvancedErrorEstCollectionViewModel7.AdvancedErrorEstViewModel.Count > 0)
            {
                this.CreateDataSourceForErrorEstimation(advancedReportViewModel.AdvancedErrorEstCollectionViewModel7, 7);
            }

            if (advancedReportViewModel.AdvancedErrorEstCollectionViewModel8.AdvancedErrorEstViewModel.Count > 0)
            {
                this.CreateDataSourceForErrorEstimation(advancedReportViewModel.AdvancedErrorEstCollectionViewModel8, 8);
            }

            // Parameter names must match those declared in the report; the array holds exactly
            // nine.
            ReportParameter[] reportParameters = new ReportParameter[9];

            reportParameters[0] = new ReportParameter("HeaderName", this.advancedReportViewModel.HeaderName);
            reportParameters[1] = new ReportParameter("DetectorTypeInfo", this.advancedReportViewModel.DetectorTypeInfo);
            reportParameters[2] = new ReportParameter("DetectorTypeText", Properties.Resources.DetectorType);
            reportParameters[3] = new ReportParameter("CalibrationInfo", this.advancedReportViewModel.CalibrationInfo);
            reportParameters[4] = new ReportParameter("CalibrationText", Properties.Resources.Calibration);
            reportParameters[5] = new ReportParameter("DensityUnit", this.advancedReportViewModel.DensityUnit);
            reportParameters[6] = new ReportParameter("ConcentrationUnit", this.advancedReportViewModel.ConcentrationUnit);
            reportParameters[7] = new ReportParameter("SubstanceName", this.AdvancedReportViewModel.SubstanceName);
            reportParameters[8] = new ReportParameter("Remarks", this.AdvancedReportViewModel.Remarks);

            this.reportViewer.LocalReport.SetParameters(reportParameters);

            // Re-renders the report with the new data sources and parameters.
            this.reportViewer.RefreshReport();

        }

        /// <summary>
        /// Creates the data source for error estimation.
        /// </summary>
        /// <param name="vm">The vm.</param>
        /// <param name="ctr">The CTR.</param>
        private void CreateDataSourceForErrorEstimation(AdvancedErrorEstCollectionViewModel vm, int ctr)
        {
            // Example: ctr 3 sets "Temperature3" to the collection of rows and "TemperatureLabel3"
            // to the collection view model itself.
            string formattedKeyName = ctr.ToString(CultureInfo.InvariantCulture);
            this.mReportBindingSources["Temperature" + formattedKeyName].DataSource = vm.AdvancedErrorEstViewModel;
            this.mReportBindingSources["TemperatureLabel" + formattedKeyName].DataSource = vm;
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose worker method.
        /// </summary>
        /// <param name="disposing">Method was called outside (User) code or by Garbage Collector.</param>
        protected virtual void Dispose(bool disposing)
        {
            // The flag makes a second Dispose call, or the finalizer after Dispose, a no-op.
            if (this.mDisposed == false)
            {
                // Only an explicit Dispose passes true; the finalizer passes false so that managed
                // components, which may already be finalized, are not touched.
                if (disposing)
                {
                    // Free all contained components
                    if (this.mFormComponents != null)
                    {
                        this.mFormComponents.Dispose();
                    }
                }

                // Mark method as disposed.
                this.mDisposed = true;
            }
        }

        /// <summary>
        /// Destructor.
        /// </summary>
        ~ReportViewer()
        {
            // Reached only if Dispose was never called, because Dispose suppresses finalization.
            Dispose(false);
        }

        private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The exact-type comparison ignores null and subclasses, leaving the previously loaded
            // report in place.
            if (e.NewValue != null && e.NewValue.GetType() == typeof(AdvancedReportViewModel))
            {
                this.advancedReportViewModel = this.DataContext as AdvancedReportViewModel;
                // The view model's InitReport runs before LoadReport, which reads the view model's
                // collections and values.
                this.advancedReportViewModel.InitReport();
                this.LoadReport();
            }
        }

        /// <summary>
        /// This event when called will remove the unwanted rendering extensions from 
        /// the local report control
        /// </summary>
        /// <param name="sender">control which has invoked the event</param>
        /// <param name="e">event which contain the information of the contol invoked the event</param>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Only the rendering extension with this name, compared ignoring case, stays visible.
            string excelRenderExtName = "PDF";

            foreach (RenderingExtension extension in this.reportViewer.LocalReport.ListRenderingExtensions())
            {
                if (extension != null)
                {
                    if (extension.Name.Equals(excelRenderExtName, StringComparison.InvariantCultureIgnoreCase) == false)
                    {
                        // Sets the extension's non-public m_isVisible field through reflection,
                        // which removes that format from the viewer's export list.
                        extension.GetType().GetField("m_isVisible", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(extension, false);
                    }
                }
            }

        }

    }
}
