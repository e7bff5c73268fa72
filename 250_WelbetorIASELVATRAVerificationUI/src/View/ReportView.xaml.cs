/*
 * Hosts a WinForms ReportViewer inside a WPF user control and fills it with a verification report
 * built from a ReportViewModel. The view model arrives through DataContext, and both its
 * OnUpdateModel event and the control's Loaded handler run UpdateModel. The first update loads a
 * main layout and six subreport layouts, picked from the model's display, remote and AO/PO/SO/AI
 * flags. It then wraps named getters of view-model data in BindingSources and attaches them; later
 * updates re-run the getters against those sources and refresh. Subreport data is rebuilt from the
 * same getters each time the report engine processes a subreport.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace Welbetor.IA.SELVATRA.Verification.UI.Report.View
{
  using Dict = Dictionary<string, System.Func<object>>;
  using Welbetor.IA.SELVATRA.Verification.UI.Report.ViewModel;
  using System.ComponentModel;
  using System.Windows.Forms;
  using System.Windows.Input;
  using Microsoft.Reporting.WinForms;

  /// <summary>
  /// Interaction logic for ReportView.xaml
  /// </summary>
  public partial class ReportView : System.Windows.Controls.UserControl
  {
    /// <summary>
    /// Container that owns the BindingSources; a new one is created by InitReport and again by
    /// every subreport-processing pass.
    /// </summary>
    IContainer formComponents;
    /// <summary>
    /// Stays null until the first UpdateModel runs InitReport, so its null check is the only test
    /// for whether layouts and data sources have been set up. Subreport processing replaces it with
    /// a fresh dictionary.
    /// </summary>
    Dictionary<string, BindingSource> reportBindingSources;
    /// <summary>
    /// View model the data getters read. It must be non-null before any getter in
    /// GetMainBindingSources or GetBindingSourcesActions is invoked.
    /// </summary>
    ReportViewModel reportViewModel;

    // For standard report cache.
    internal struct StandardReportConditions
    {
      /// <summary>
      /// Two flags compared as a pair by the operators below.
      /// </summary>
      public bool isRemote;
      public bool isDispIntall;

      /// <summary>
      /// Arguments come display flag first, even though the fields are declared remote first.
      /// </summary>
      internal StandardReportConditions(bool disp, bool remote)
      {
        this.isRemote = remote;
        this.isDispIntall = disp;
      }

      /// <summary>
      /// Equal only when both flags match, e.g. (disp true, remote false) equals itself but not
      /// (true, true).
      /// </summary>
      public static bool operator ==(StandardReportConditions c1, StandardReportConditions c2)
      {
        return c1.isDispIntall == c2.isDispIntall &&
               c1.isRemote == c2.isRemote;
      }

      /// <summary>
      /// Exact negation of ==, true as soon as either flag differs.
      /// </summary>
      public static bool operator !=(StandardReportConditions c1, StandardReportConditions c2)
      {
        return c1.isDispIntall != c2.isDispIntall ||
               c1.isRemote != c2.isRemote;
      }

      public override int GetHashCode()
      {
        return base.GetHashCode();
      }

      /// <summary>
      /// Equals and GetHashCode fall back to ValueType, which compares the struct's fields, so
      /// Dictionary keying agrees with ==.
      /// </summary>
      public override bool Equals(object obj)
      {
        return base.Equals(obj);
      }
    }

    // For enhanced report cache.
    internal struct EnhancedReportConditions
    {
      /// <summary>
      /// One flag per output family; a false flag selects a layout variant without that family, as
      /// the template tables below show.
      /// </summary>
      public bool isAOValid;
      public bool isPOValid;
      public bool isSOValid;
      public bool isAIValid;

      /// <summary>
      /// Parameter order AO, PO, SO, AI must match the column order of the template tables.
      /// </summary>
      internal EnhancedReportConditions(bool isAOValid, bool isPOValid, bool isSOValid, bool isAIValid)
      {
        this.isAOValid = isAOValid;
        this.isPOValid = isPOValid;
        this.isSOValid = isSOValid;
        this.isAIValid = isAIValid;
      }

      /// <summary>
      /// Used by the First lookups in ReportTemplates; all four flags must match.
      /// </summary>
      public static bool operator ==(EnhancedReportConditions c1, EnhancedReportConditions c2)
      {
        return c1.isAOValid == c2.isAOValid &&
               c1.isPOValid == c2.isPOValid &&
               c1.isSOValid == c2.isSOValid &&
               c1.isAIValid == c2.isAIValid;
      }

      /// <summary>
      /// True when any one of the four flags differs.
      /// </summary>
      public static bool operator !=(EnhancedReportConditions c1, EnhancedReportConditions c2)
      {
        return c1.isAOValid != c2.isAOValid ||
               c1.isPOValid != c2.isPOValid ||
               c1.isSOValid != c2.isSOValid ||
               c1.isAIValid != c2.isAIValid;
      }

      public override int GetHashCode()
      {
        return base.GetHashCode();
      }

      /// <summary>
      /// Falls back to ValueType field comparison, so Dictionary.Add sees two keys with the same
      /// four flags as duplicates.
      /// </summary>
      public override bool Equals(object obj)
      {
        return base.Equals(obj);
      }
    }

    /// <summary>
    /// No report work happens here; the viewer is filled later, by Loaded or by the view model's
    /// update event.
    /// </summary>
    public ReportView()
    {
      InitializeComponent();
      // Both handlers are attached after InitializeComponent, so reportViewer exists by the time
      // they run.
      Loaded += new RoutedEventHandler(this.OnLoaded);
      DataContextChanged += new DependencyPropertyChangedEventHandler(this.OnDataContextChanged);
    }

    /// <summary>
    /// Every data getter reads through this property, so each getter sees the model current at the
    /// moment it is invoked.
    /// </summary>
    public ReportViewModel ReportViewModel
    {
      get { return this.reportViewModel; }
    }

    /// <summary>
    /// Only an object whose runtime type is exactly ReportViewModel is accepted; a null or any
    /// other type leaves the current model and subscription untouched.
    /// </summary>
    void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
      if (e.NewValue != null)
      {
        // The handler moves from the old model to the new one so that only one model can trigger
        // updates.
        if (e.NewValue.GetType() == typeof(ReportViewModel))
        {
          if (reportViewModel != null)
            reportViewModel.OnUpdateModel -= OnUpdateModel;

          reportViewModel = this.DataContext as ReportViewModel;
          // Removing before adding keeps a single subscription when the same model is set again.
          reportViewModel.OnUpdateModel -= OnUpdateModel;
          reportViewModel.OnUpdateModel += OnUpdateModel;
        }
      }
    }

    /// <summary>
    /// Takes the model passed by the event, which may differ from the one taken from DataContext,
    /// then rebuilds or refreshes the report.
    /// </summary>
    void OnUpdateModel(ReportViewModel viewModel)
    {
      reportViewModel = viewModel;

      UpdateModel();
    }

    /// <summary>
    /// Runs on each Loaded event; the work is queued through the dispatcher so it runs after the
    /// current load pass finishes.
    /// </summary>
    void OnLoaded(object sender, RoutedEventArgs e)
    {
      if (this.Dispatcher != null)
      {
        // The null argument is passed as the delegate's argument list.
        this.Dispatcher.BeginInvoke(new Action(() =>
        {
          var designModeOption = "PDF";
          // Every rendering extension except PDF has its non-public visibility field set to false,
          // so PDF is the one format left visible in the viewer.
          foreach (var renderingExtension in reportViewer.LocalReport.ListRenderingExtensions())
          {
            if (renderingExtension != null &&
                !renderingExtension.Name.Equals(designModeOption, StringComparison.InvariantCultureIgnoreCase))
            {
              // Reflection on a private field of the reporting library; this throws if the field
              // is absent.
              renderingExtension.GetType().GetField("m_isVisible", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(renderingExtension, false);
            }
          }

          // Loaded therefore also triggers the first report build, or a refresh if the event
          // already built it.
          UpdateModel();
        }), null);
      }
    }

    void UpdateModel()
    {
      // Nothing happens, not even a refresh, while reportViewer is null.
      if (reportViewer != null)
      {
        // Layouts and data sources are set up only on the first update. Later updates rebind the
        // main report's data and refresh, so a change to the display, remote or output flags after
        // that does not pick new templates.
        if (null == reportBindingSources)
        {
          InitReport();
          PrepareReport();
          AssignDataSet();
        }
        else
        {
          // Rebinding walks the LocalReport's own data sources rather than reportBindingSources,
          // because subreport processing swaps that field for subreport-only sources.
          var reportSources = GetMainBindingSources();
          foreach (var dataSource in reportViewer.LocalReport.DataSources)
          {
            var bindingSource = dataSource.Value as BindingSource;
            // Only sources that are BindingSources and whose names appear among the 24 main getter
            // keys are rebound; any other source keeps its data.
            if (bindingSource != null && reportSources.ContainsKey(dataSource.Name))
              bindingSource.DataSource = reportSources[dataSource.Name]();
          }
        }

        reportViewer.RefreshReport();
      }
    }

    /// <summary>
    /// Initialize BingdingSource for Report.
    /// </summary>
    void InitReport()
    {
      // One BindingSource per getter key is created in the new container, with the key used later
      // as the report data source name.
      formComponents = new System.ComponentModel.Container();
      reportBindingSources = new Dictionary<string, BindingSource>();

      var reportSources = GetMainBindingSources();
      foreach (var source in reportSources.Keys)
      {
        // A duplicate key would throw here, but the getter dictionary's initializer would already
        // have rejected it.
        reportBindingSources.Add(source, new BindingSource(formComponents));
      }
    }

    /// <summary>
    /// Prepare Datasource for main & subreport 
    /// </summary>
    void PrepareReport()
    {
      // Definitions are loaded before data sources are attached, and the subreport handler is
      // hooked before the first RefreshReport so the engine can request subreport data.
      LoadReport(reportViewer.LocalReport);
      LoadSubReport(reportViewer.LocalReport);

      // Subscribed once, since PrepareReport runs only while reportBindingSources is null.
      reportViewer.LocalReport.SubreportProcessing += LocalReport_SubreportProcessing;

      // Design mode options.
      reportViewer.SetDisplayMode(DisplayMode.PrintLayout);
      reportViewer.ZoomMode = ZoomMode.FullPage;

      //Datasource for main report
      foreach (var source in reportBindingSources)
      {
        ((ISupportInitialize)source.Value).BeginInit();

        // The name must match a dataset name in the loaded report definition for its data to reach
        // the report.
        var reportDataSource = new Microsoft.Reporting.WinForms.ReportDataSource
        {
          Name = source.Key,
          Value = source.Value
        };
        reportViewer.LocalReport.DataSources.Add(reportDataSource);

        ((ISupportInitialize)source.Value).EndInit();
      }
    }

    /// <summary>
    /// Populate the datasource for main report.
    /// </summary>
    void AssignDataSet()
    {
      // Runs after PrepareReport has added the sources, so setting DataSource here feeds the
      // report directly.
      var reportSources = GetMainBindingSources();
      foreach (var sourceKeyPair in reportSources)
      {
        // Getters are evaluated at this point, so the data shown is whatever the view model holds
        // during this update.
        reportBindingSources[sourceKeyPair.Key].DataSource = sourceKeyPair.Value();
      }
    }

    /// <summary>
    /// Get main DataSource [for main report]
    /// </summary>
    /// <returns></returns>
    Dictionary<string, Func<object>> GetMainBindingSources()
    {
      // Builds 24 name-to-getter pairs for the main report. Each lambda reads ReportViewModel only
      // when invoked, so the same dictionary reflects later model changes.
      return new Dictionary<string, Func<object>>
            {
                { "ReportText", () => ReportViewModel.ReportTextModel },
                { "ModelSuffixCode", () => ReportViewModel.ModelSuffixCode },
                { "ReportVM" , () => ReportViewModel },
                { "ReportStyleDefine" , () => ReportViewModel.ReportStyleDefine },
                { "CircuitResult" , () => ReportViewModel.CircuitResult },
                { "SigCircuitResult" , () => ReportViewModel.SigCircuitResult },
                { "CalculationCircuitResult" , () => ReportViewModel.CalculationCircuitResult },
                { "TotalCircuitResult" , () => ReportViewModel.TotalCircuitResult },
                { "AlarmCheckResult" , () => ReportViewModel.AlarmCheckResult },
                { "AlarmHistoryResult", () => ReportViewModel.AlarmHistoryResult },
                { "DeviceStatusResult", () => ReportViewModel.DeviceStatusResult },
                { "DetectorResult", () => ReportViewModel.DetectorResult },
                { "TransmitterResult", () => ReportViewModel.TransmitterResult },
                { "PhysicalAppearanceResult", () => ReportViewModel.PhysicalAppearanceResult },
                { "DisplayResult", () => ReportViewModel.DisplayResult },
                { "AOResult4mA", () => ReportViewModel.AOResult4mA },
                { "AOResult12mA", () => ReportViewModel.AOResult12mA },
                { "AOResult20mA", () => ReportViewModel.AOResult20mA },
                { "AOTotalResult", () => ReportViewModel.AOTotalResult },
                { "POTotalResult", () => ReportViewModel.POTotalResult },
                { "AITotalResult", () => ReportViewModel.AITotalResult },
                { "SOResultOpen", () => ReportViewModel.SOResultOpen },
                { "SOResultClose", () => ReportViewModel.SOResultClose },
                { "SOTotalResult", () => ReportViewModel.SOTotalResult }
            };
    }

    /// <summary>
    /// Get sub DataSource [for subreport]
    /// </summary>
    /// <returns></returns>
    Dictionary<string, Func<object>> GetBindingSourcesActions()
    {
      // Same 24 names and getters as the main set; these feed each subreport on every processing
      // pass.
      return new Dictionary<string, Func<object>>
            {
                { "ReportText", () => ReportViewModel.ReportTextModel },
                { "ModelSuffixCode", () => ReportViewModel.ModelSuffixCode },
                { "ReportVM" , () => ReportViewModel },
                { "ReportStyleDefine" , () => ReportViewModel.ReportStyleDefine },
                { "CircuitResult" , () => ReportViewModel.CircuitResult },
                { "SigCircuitResult" , () => ReportViewModel.SigCircuitResult },
                { "CalculationCircuitResult" , () => ReportViewModel.CalculationCircuitResult },
                { "TotalCircuitResult" , () => ReportViewModel.TotalCircuitResult },
                { "AlarmCheckResult" , () => ReportViewModel.AlarmCheckResult },
                { "AlarmHistoryResult", () => ReportViewModel.AlarmHistoryResult },
                { "DeviceStatusResult", () => ReportViewModel.DeviceStatusResult },
                { "DetectorResult", () => ReportViewModel.DetectorResult },
                { "TransmitterResult", () => ReportViewModel.TransmitterResult },
                { "PhysicalAppearanceResult", () => ReportViewModel.PhysicalAppearanceResult },
                { "DisplayResult", () => ReportViewModel.DisplayResult },
                { "AOResult4mA", () => ReportViewModel.AOResult4mA },
                { "AOResult12mA", () => ReportViewModel.AOResult12mA },
                { "AOResult20mA", () => ReportViewModel.AOResult20mA },
                { "AOTotalResult", () => ReportViewModel.AOTotalResult },
                { "POTotalResult", () => ReportViewModel.POTotalResult },
                { "AITotalResult", () => ReportViewModel.AITotalResult },
                { "SOResultOpen", () => ReportViewModel.SOResultOpen },
                { "SOResultClose", () => ReportViewModel.SOResultClose },
                { "SOTotalResult", () => ReportViewModel.SOTotalResult }
            };
    }

    /// <summary>
    /// The main layout always comes from one embedded resource.
    /// </summary>
    void LoadReport(Microsoft.Reporting.WinForms.LocalReport localReport)
    {
      try
      {
        ReportTemplates reportTemplates = new ReportTemplates();
        using (var memoryStream = new System.IO.MemoryStream(reportTemplates.GetMainReport()))
        {
          // Exceptions from reading or loading the template are caught and dropped, so UpdateModel
          // still goes on to attach data and refresh.
          localReport.LoadReportDefinition(memoryStream);
        }
      }
      catch { }
    }

    /// <summary>
    /// Load up subreport by VMchannel settings
    /// </summary>
    /// <param name="localReport"></param>
    void LoadSubReport(Microsoft.Reporting.WinForms.LocalReport localReport)
    {
      try
      {
        // ReportTemplates
        ReportTemplates reportTemplates = new ReportTemplates();

        // Flags are read once from the current model, so the layouts follow the model held during
        // the first update.
        ReportViewModel reportVM = ReportViewModel;

        // Standard report
        using (var memoryStream = new System.IO.MemoryStream(reportTemplates.GetResultReport(reportVM.IsDispInstall, reportVM.IsRemote)))
        {
          // Each name passed to LoadSubreportDefinition must match a subreport reference in the
          // main layout. All six loads share one try, so a failure skips every later load.
          localReport.LoadSubreportDefinition("VerificationResultReport", memoryStream);
        }

        // Device Info.
        using (var memoryStream = new System.IO.MemoryStream(reportTemplates.GetDeviceInfoReport(reportVM.IsRemote)))
        {
          // Integral or remote variant chosen by IsRemote alone.
          localReport.LoadSubreportDefinition("DeviceParametersInfoPart", memoryStream);
        }

        // VF Result.
        using (var memoryStream = new System.IO.MemoryStream(reportTemplates.GetVFResultReport(reportVM.IsDispInstall, reportVM.IsAOValid, reportVM.IsPOValid, reportVM.IsSOValid, reportVM.IsAIValid)))
        {
          // Picked by display flag and the four AO/PO/SO/AI flags; see GetVFResultReport for the
          // mapping.
          localReport.LoadSubreportDefinition("VFResult_Report", memoryStream);
        }

        using (var memoryStream = new System.IO.MemoryStream(reportTemplates.GetStandardVFReport(reportVM.IsDispInstall, reportVM.IsRemote)))
        {
          // Layout chosen by the display-install flag.
          localReport.LoadSubreportDefinition("StandardVF_Report", memoryStream);
        }

        using (var memoryStream = new System.IO.MemoryStream(reportTemplates.GetEnhancedVFReport(reportVM.IsAOValid, reportVM.IsPOValid, reportVM.IsSOValid, reportVM.IsAIValid)))
        {
          // One of 16 layouts keyed on the AO/PO/SO/AI flags.
          localReport.LoadSubreportDefinition("EnhancedVF_Report", memoryStream);
        }


        using (var memoryStream = new System.IO.MemoryStream(reportTemplates.GetTotalResultReport(reportVM.IsDispInstall, reportVM.IsAOValid, reportVM.IsPOValid, reportVM.IsSOValid, reportVM.IsAIValid)))
        {
          // One of 32 layouts: 16 flag combinations times display installed or not.
          localReport.LoadSubreportDefinition("TotalResult_Report", memoryStream);
        }
      }
      catch { }
    }

    /// <summary>
    /// Maps report flags to layout definitions stored as byte arrays in the project resources; each
    /// call returns the chosen bytes for a MemoryStream.
    /// </summary>
    internal class ReportTemplates
    {
      public byte[] GetMainReport()
      {
        return Properties.Resources.YEWFLOVerificationReport;
      }

      /// <summary>
      /// Example: isRemote true gives VerificationResultReport, false gives the _Integral variant.
      /// </summary>
      public byte[] GetResultReport(bool isDispInstall, bool isRemote)
      {
        if (isRemote)
          return Properties.Resources.VerificationResultReport;
        else
          return Properties.Resources.VerificationResultReport_Integral;
      }

      public byte[] GetDeviceInfoReport(bool isRemote)
      {
        if (isRemote)
          return Properties.Resources.DeviceParametersInfoPart;
        else
          return Properties.Resources.DeviceParametersInfoPart_Integral;
      }

      /// <summary>
      /// Both tables list all 16 combinations of the four flags, so the First lookup below always
      /// finds a match.
      /// </summary>
      public byte[] GetTotalResultReport(bool isDispInstall, bool isAOValid, bool isPOValid, bool isSOValid, bool isAIValid)
      {
        // A new table is built on every call; isDispInstall selects between the display and
        // _NoDisp sets.
        Dictionary<EnhancedReportConditions, byte[]> dictReport = null;

        if (isDispInstall)
        {
          dictReport = new Dictionary<EnhancedReportConditions, byte[]>
                    {
                        { new EnhancedReportConditions(true,  true,  true,  true), Properties.Resources.TotalResult },
                        { new EnhancedReportConditions(false, true,  true,  true), Properties.Resources.TotalResult_NoAO },
                        { new EnhancedReportConditions(true,  false, true,  true), Properties.Resources.TotalResult_NoPO },
                        { new EnhancedReportConditions(true,  true,  false, true), Properties.Resources.TotalResult_NoSO },
                        { new EnhancedReportConditions(true,  true,  true,  false), Properties.Resources.TotalResult_NoAI },
                        { new EnhancedReportConditions(false,  false,  true,  true), Properties.Resources.TotalResult_NoAO_NoPO },
                        { new EnhancedReportConditions(false,  true,  false,  true), Properties.Resources.TotalResult_NoAO_NoSO },
                        { new EnhancedReportConditions(false,  true,  true,  false), Properties.Resources.TotalResult_NoAO_NoAI },
                        { new EnhancedReportConditions(true,  false,  false,  true), Properties.Resources.TotalResult_NoPO_NoSO },
                        { new EnhancedReportConditions(true,  false,  true,  false), Properties.Resources.TotalResult_NoPO_NoAI },
                        { new EnhancedReportConditions(true,  true,  false,  false), Properties.Resources.TotalResult_NoSO_NoAI },
                        { new EnhancedReportConditions(false,  false,  false,  true), Properties.Resources.TotalResult_NoAO_NoPO_NoSO },
                        { new EnhancedReportConditions(false,  false,  true,  false), Properties.Resources.TotalResult_NoAO_NoPO_NoAI },
                        { new EnhancedReportConditions(false,  true,  false,  false), Properties.Resources.TotalResult_NoAO_NoSO_NoAI },
                        { new EnhancedReportConditions(true,  false,  false,  false), Properties.Resources.TotalResult_NoPO_NoSO_NoAI },
                        { new EnhancedReportConditions(false,  false,  false,  false), Properties.Resources.TotalResult_NoAO_NoPO_NoSO_NoAI }
                    };
        }
        else
        {
          dictReport = new Dictionary<EnhancedReportConditions, byte[]>
                    {
                        { new EnhancedReportConditions(true,  true,  true,  true), Properties.Resources.TotalResult_NoDisp },
                        { new EnhancedReportConditions(false, true,  true,  true), Properties.Resources.TotalResult_NoDisp_NoAO },
                        { new EnhancedReportConditions(true,  false, true,  true), Properties.Resources.TotalResult_NoDisp_NoPO },
                        { new EnhancedReportConditions(true,  true,  false, true), Properties.Resources.TotalResult_NoDisp_NoSO },
                        { new EnhancedReportConditions(true,  true,  true,  false), Properties.Resources.TotalResult_NoDisp_NoAI },
                        { new EnhancedReportConditions(false,  false,  true,  true), Properties.Resources.TotalResult_NoDisp_NoAO_NoPO },
                        { new EnhancedReportConditions(false,  true,  false,  true), Properties.Resources.TotalResult_NoDisp_NoAO_NoSO },
                        { new EnhancedReportConditions(false,  true,  true,  false), Properties.Resources.TotalResult_NoDisp_NoAO_NoAI },
                        { new EnhancedReportConditions(true,  false,  false,  true), Properties.Resources.TotalResult_NoDisp_NoPO_NoSO },
                        { new EnhancedReportConditions(true,  false,  true,  false), Properties.Resources.TotalResult_NoDisp_NoPO_NoAI },
                        { new EnhancedReportConditions(true,  true,  false,  false), Properties.Resources.TotalResult_NoDisp_NoSO_NoAI },
                        { new EnhancedReportConditions(false,  false,  false,  true), Properties.Resources.TotalResult_NoDisp_NoAO_NoPO_NoSO },
                        { new EnhancedReportConditions(false,  false,  true,  false), Properties.Resources.TotalResult_NoDisp_NoAO_NoPO_NoAI },
                        { new EnhancedReportConditions(false,  true,  false,  false), Properties.Resources.TotalResult_NoDisp_NoAO_NoSO_NoAI },
                        { new EnhancedReportConditions(true,  false,  false,  false), Properties.Resources.TotalResult_NoDisp_NoPO_NoSO_NoAI },
                        { new EnhancedReportConditions(false,  false,  false,  false), Properties.Resources.TotalResult_NoDisp_NoAO_NoPO_NoSO_NoAI }
                    };
        }

        // Example: display installed, AO false, PO true, SO false, AI true gives key (false, true,
        // false, true), which maps to TotalResult_NoAO_NoSO.
        EnhancedReportConditions condition = new EnhancedReportConditions(isAOValid, isPOValid, isSOValid, isAIValid);
        // Linear search using the struct's == operator rather than a hashed lookup.
        return dictReport.First(kp => kp.Key == condition).Value;
      }

      /// <summary>
      /// Only when all four flags are true does the display flag matter: true gives VFReslut, false
      /// gives VFResult_NoDisp. Any false flag gives VFReslut, e.g. AO false with no display.
      /// </summary>
      public byte[] GetVFResultReport(bool isDispInstall, bool isAOValid, bool isPOValid, bool isSOValid, bool isAIValid)
      {
        if (isAOValid && isPOValid && isSOValid && isAIValid && isDispInstall)
        {
          return Properties.Resources.VFReslut;
        }
        else if (isAOValid && isPOValid && isSOValid && isAIValid && !isDispInstall)
        {
          return Properties.Resources.VFResult_NoDisp;
        }
        else
          return Properties.Resources.VFReslut;
      }

      /// <summary>
      /// Example: dispIntall false gives StandardVFNoDisplay whatever isRemote is.
      /// </summary>
      public byte[] GetStandardVFReport(bool dispIntall, bool isRemote)
      {
        if (dispIntall)
          return Properties.Resources.StandardVF;
        else
          return Properties.Resources.StandardVFNoDisplay;
      }

      /// <summary>
      /// Each Add uses a distinct flag pattern, so no duplicate-key exception occurs, and all 16
      /// patterns are present for the lookup.
      /// </summary>
      public byte[] GetEnhancedVFReport(bool isAOValid, bool isPOValid, bool isSOValid, bool isAIValid)
      {
        Dictionary<EnhancedReportConditions, byte[]> dictReport = new Dictionary<EnhancedReportConditions, byte[]>();

        dictReport.Add(new EnhancedReportConditions(true, true, true, true),      Properties.Resources.EnhancedVF);
        dictReport.Add(new EnhancedReportConditions(false, true, true, true),      Properties.Resources.EnhancedVF_NoAO);
        dictReport.Add(new EnhancedReportConditions(true, false, true, true),      Properties.Resources.EnhancedVF_NoPO);
        dictReport.Add(new EnhancedReportConditions(true, true, false, true),      Properties.Resources.EnhancedVF_NoSO);
        dictReport.Add(new EnhancedReportConditions(true, true, true, false),      Properties.Resources.EnhancedVF_NoAI);
        dictReport.Add(new EnhancedReportConditions(false, false, true, true),      Properties.Resources.EnhancedVF_NoAO_NoPO);
        dictReport.Add(new EnhancedReportConditions(false, true, false, true),      Properties.Resources.EnhancedVF_NoAO_NoSO);
        dictReport.Add(new EnhancedReportConditions(false, true, true, false),      Properties.Resources.EnhancedVF_NoAO_NoAI);
        dictReport.Add(new EnhancedReportConditions(true, false, false, true),      Properties.Resources.EnhancedVF_NoPO_NoSO);
        dictReport.Add(new EnhancedReportConditions(true, false, true, false),      Properties.Resources.EnhancedVF_NoPO_NoAI);
        dictReport.Add(new EnhancedReportConditions(true, true, false, false),      Properties.Resources.EnhancedVF_NoSO_NoAI);
        dictReport.Add(new EnhancedReportConditions(false, false, false, true),      Properties.Resources.EnhancedVF_NoAO_NoPO_NoSO);
        dictReport.Add(new EnhancedReportConditions(false, false, true, false),      Properties.Resources.EnhancedVF_NoAO_NoPO_NoAI);
        dictReport.Add(new EnhancedReportConditions(false, true, false, false),      Properties.Resources.EnhancedVF_NoAO_NoSO_NoAI);
        dictReport.Add(new EnhancedReportConditions(true, false, false, false),      Properties.Resources.EnhancedVF_NoPO_NoSO_NoAI);
        dictReport.Add(new EnhancedReportConditions(false, false, false, false),      Properties.Resources.EnhancedVF_NoAO_NoPO_NoSO_NoAI);


        EnhancedReportConditions condition = new EnhancedReportConditions(isAOValid, isPOValid, isSOValid, isAIValid);
        // Example: (true, false, false, true) finds EnhancedVF_NoPO_NoSO.
        return dictReport.First(kp => kp.Key == condition).Value;
      }
    }

    //in local report subreport processing
    private void LocalReport_SubreportProcessing(object sender, Microsoft.Reporting.WinForms.SubreportProcessingEventArgs e)
    {
      // Runs each time the engine processes a subreport instance. It replaces both fields with
      // fresh objects; the main report's sources stay attached to LocalReport, which UpdateModel's
      // rebinding uses.
      formComponents = new System.ComponentModel.Container();
      reportBindingSources = new Dictionary<string, BindingSource>();

      // Getters are taken from the subreport set, so each pass reads the model's current data.
      Dict bindingSources = GetBindingSourcesActions();

      foreach (var source in bindingSources)
      {
        reportBindingSources.Add(source.Key, new BindingSource(formComponents));
      }

      foreach (var source in reportBindingSources)
      {
        ((ISupportInitialize)source.Value).BeginInit();

        var reportDataSource = new Microsoft.Reporting.WinForms.ReportDataSource
        {
          Name = source.Key,
          Value = source.Value
        };
        // Sources are added to the event's collection, which serves only this subreport instance,
        // not the main report.
        e.DataSources.Add(reportDataSource);

        ((ISupportInitialize)source.Value).EndInit();
      }

      //Populate the data for the datasource
      foreach (var source in bindingSources)
      {
        // Data is assigned after every source is attached, mirroring the main report's
        // PrepareReport then AssignDataSet order.
        reportBindingSources[source.Key].DataSource = source.Value();
      }

    }

    /// <summary>
    /// Counts CR-LF pairs in the text form of the comment box and blocks further Return presses
    /// once there are more than six. Example: with seven line breaks, i.e. eight lines, Return is
    /// marked handled and no new line is added.
    /// </summary>
    private void commentTextBox_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
    {
      int equalTopCount = 0;

      // ToString is called again on each pass and each comparison, so the text is rebuilt every
      // time it is read.
      for (int i = 0; i < commentTextBox.ToString().Length; i++)
      {
        if ((commentTextBox.ToString()[i] == '\r') && (commentTextBox.ToString()[i + 1] == '\n'))
        {
          equalTopCount++;
        }
      }

      // Other keys pass through, so typing and deleting continue to work at the limit.
      if ((equalTopCount > 6) && (e.Key == Key.Return))
      {
        e.Handled = true;
      }
    }
  }
}
