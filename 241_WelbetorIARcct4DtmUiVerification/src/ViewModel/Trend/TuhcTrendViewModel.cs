/*
 * Drives a wizard page that loads trend data, shows it in a chart, and lets the user import,
 * export or turn it into a report. On entering the page, a data updater is picked by online state:
 * from the device when online, otherwise from the stored dataset. Loading is then queued on the
 * dispatcher, and its callback either installs the provider into the chart and rebuilds the action
 * buttons or ends the wizard. Report creation hands the chart's current value provider to the
 * owning trend wizard and advances. A static helper sends a single DTM request message
 * asynchronously and passes the first response, or null, to an optional callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Fdt.Dtm.CommonComponent.Contract;
using Welbetor.IA.Dtm.AdvanceFunction;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification2.Model;
using Welbetor.IA.WPF.Toolkit.Navigation;
using Fdt;
using Fdt.Dtm;

using Resources = Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties;
using System.Windows;
using System.Windows.Threading;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel.Trend;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel.Trend
{
    public class TuhcTrendViewModel : WizardPageBase
    {
        /// <summary>
        /// These ids are matched in InvokeWizardAction and reused for the buttons built in
        /// UpdateButtons, so the two places must agree.
        /// </summary>
        private const int WizardActionBack = 5;
        private const int WizardActionReport = 4;

        RelayCommand generateTrendReportCommand;
        IUpdateData dataUpdator;
        ITrendDataProvider dataProvider;
        TrendChartModel chartModel;
        RelayCommand importCommand;
        RelayCommand exportCommand;
        /// <summary>
        /// Set only in Initialize; Import and Export read it, so those commands rely on Initialize
        /// having run first.
        /// </summary>
        TrendDataFileBase trendDataFile;

        public TuhcTrendViewModel(Wizard wizard, int id, TrendSetting setting)
            : base(wizard, id)
        {
            // The page starts with no action buttons; they appear only after a successful load or
            // when the user comes back to this page.
            this.wizardActions = new List<WizardActionItem>();
            this.chartModel = new TrendChartModel(setting, false);
        }

        /// <summary>
        /// Back finishes the wizard instead of stepping to an earlier page, Report does the same as
        /// the report command, and any other id goes to the base handler.
        /// </summary>
        public override void InvokeWizardAction(int actionId)
        {
            switch (actionId)
            {
                case WizardActionBack:
                    this.Finish();
                    break;
                case WizardActionReport:
                    this.CreateReport();
                    break;
                default:
                    base.InvokeWizardAction(actionId);
                    break;
            }
        }

        /// <summary>
        /// The updater must be chosen before loading starts; the load is queued on the dispatcher,
        /// so it runs later, after this method and the base navigation have returned.
        /// </summary>
        public override void OnNext(IWizardPage from)
        {
            this.SetDataProvider();
            base.OnNext(from);
            this.FunctionContext.Dispatcher.BeginInvoke((System.Action)(delegate
                {
                    this.UploadData();
                }));
        }

        public override void OnBack(IWizardPage from)
        {
            base.OnBack(from);
            // Coming back to this page clears the chart's user settings and rebuilds the buttons,
            // but it does not reload the data.
            this.ResetChartUserSetting();
            this.UpdateButtons();
        }

        private void ResetChartUserSetting()
        {
            ChartModel.ResetChartUserSetting();
        }

        private void UpdateButtons()
        {
            // Report is enabled when online or when the verification result carries device info,
            // the same test as OnCanGenerateTrendReport.
            this.wizardActions = new List<WizardActionItem>()
            {
                new WizardActionItem(WizardActionBack, Resources.Label_Back, Resources.Label_Back, true, true, ActionItemPostion.Left),
                new WizardActionItem(WizardActionReport, Resources.Label_Report, Resources.Label_Report, FunctionContext.IsOnlineState || this.vfResult.DeviceInfoItems != null, true, ActionItemPostion.Right)
            };
            RaiseFunctionChanged();
        }

        /// <summary>
        /// Created on first access; later calls return the same instance.
        /// </summary>
        public ICommand GenerateTrendReportCommand
        {
            get
            {
                if (this.generateTrendReportCommand == null)
                {
                    this.generateTrendReportCommand = new RelayCommand(this.OnGenerateTrendReport, this.OnCanGenerateTrendReport);
                }

                return this.generateTrendReportCommand;
            }
        }

        private void OnGenerateTrendReport(object p)
        {
            this.CreateReport();
        }

        private void CreateReport()
        {
            (this.Wizard.PageProvider as TrendWizard).TrendDataProvider = ChartModel.ValueProvider;
            this.GoNext();
        }

        private bool OnCanGenerateTrendReport(object p)
        {
            return this.FunctionContext.IsOnlineState || this.vfResult.DeviceInfoItems != null;
        }

        private void SetDataProvider()
        {
            DataUpdator = CreateDataUpdator();
        }

        private VFResult vfResult
        {
            get { return FunctionContext.VFResult; }
        }

        private bool GoToLoadDataFromDevice()
        {
            // A null context counts as offline, so the dataset provider is chosen.
            return this.FunctionContext != null && this.FunctionContext.IsOnlineState;
        }

        private IUpdateData CreateDataUpdator()
        {
            if (this.GoToLoadDataFromDevice())
            {
                return new DeviceTrendViewDataProvider(FunctionContext);
            }
            else
            {
                return new DatasetTrendViewDataProvider(FunctionContext);
            }
        }

        #region Header & Name
        public override string Name
        {
            get { return string.Empty; }
        }

        public override string Header
        {
            get { return string.Empty; }
        }
        #endregion Header & Name

        public IUpdateData DataUpdator
        {
            get { return dataUpdator; }
            set { dataUpdator = value; }
        }

        public ITrendDataProvider DataProvider
        {
            get { return this.dataProvider; }
            set
            {
                // Setting the provider also feeds the chart. Import bypasses this setter and
                // changes only the chart.
                this.dataProvider = value;
                if (chartModel != null)
                    chartModel.ValueProvider = dataProvider;
            }
        }

        public TrendChartModel ChartModel
        {
            get { return this.chartModel; }
        }

        public void UploadData()
        {
            if (DataUpdator != null)
            {
                // Busy state starts before the request, and OnDataUpdated ends it on both success
                // and failure. If DataUpdator is null, nothing loads and the page keeps no
                // buttons.
                this.FunctionContext.StartBusy();
                this.DataUpdator.UpdateData(this.OnDataUpdated);
            }
        }

        public void OnDataUpdated(bool result, ITrendDataProvider dataProvider)
        {
            FunctionContext.EndBusy();
            if (result)
            {
                this.DataProvider = dataProvider;
                this.ChartModel.RefreshData(RefreshEnums.Refresh, false);
                this.UpdateButtons();
            }
            else
            {
                // A failed load closes the wizard rather than leaving an empty chart.
                this.Finish();
            }
        }

        public ICommand ImportCommand
        {
            get
            {
                if (this.importCommand == null)
                {
                    this.importCommand = new RelayCommand(this.OnImport, this.OnCanImport);
                }

                return this.importCommand;
            }
        }

        public void OnImport(object p)
        {
            ITrendDataProvider provider = TrendDataFile.Import();
            if (provider != null && ChartModel != null)
            {
                ChartModel.ValueProvider = provider;
                // Unlike the refresh after loading, this one adds Create. DataProvider is not
                // updated, so the imported data lives only in the chart, which export and report
                // then read from.
                ChartModel.RefreshData(RefreshEnums.Refresh | RefreshEnums.Create, false);
            }
        }

        public bool OnCanImport(object p)
        {
            // Import is available only while offline.
            return FunctionContext.IsOnlineState ? false : true;
        }

        public ICommand ExportCommand
        {
            get
            {
                if (this.exportCommand == null)
                {
                    this.exportCommand = new RelayCommand(this.OnExport, this.OnCanExport);
                }

                return this.exportCommand;
            }
        }

        public void OnExport(object p)
        {
            // Export writes whatever the chart currently holds, including imported data, and does
            // nothing when the chart has no provider.
            if (ChartModel != null && ChartModel.ValueProvider != null)
                TrendDataFile.Export(ChartModel.ValueProvider);
        }

        public bool OnCanExport(object p)
        {
            return true;
        }

        public TrendDataFileBase TrendDataFile
        {
            get { return trendDataFile; }
        }

        public override void Initialize(VerificationFunctionContext context)
        {
            base.Initialize(context);
            // The CSV file helper is built from the context, so it is created here once the
            // context is available.
            this.trendDataFile = new CSVTrendDataFile(context);
        }
    }

    internal static class RequestMessageOperation
    {
        /// <summary>
        /// Returns null when the context or its UI function component is missing.
        /// </summary>
        private static IDtmUiMessaging GetDtmUiMessaging(VerificationFunctionContext context)
        {
            if (context != null && context.UiFunctionComponent != null)
            {
                return context.UiFunctionComponent.DtmUiMessaging;
            }

            return null;
        }

        /// <summary>
        /// Guid.Empty is returned when the context, its component or its function is missing.
        /// </summary>
        public static Guid GetInvokeId(VerificationFunctionContext context)
        {
            if (context != null && context.UiFunctionComponent != null && context.UiFunctionComponent.Function != null)
            {
                return context.UiFunctionComponent.Function.InvokeId;
            }

            return Guid.Empty;
        }

        public static void ProcessMessage(VerificationFunctionContext context, DtmRequestMessage requestMessage, Action<DtmResponseMessage> callback = null)
        {
            // The messaging API takes a list, so the single request is wrapped in one.
            FdtList<DtmRequestMessage> requestMessages = new FdtList<DtmRequestMessage>() { requestMessage };

            GetDtmUiMessaging(context).BeginSendMessages(requestMessages,
                null,
                new AsyncCallback((asyncResult) =>
                {
                    FdtList<DtmResponseMessage> results = null;
                    // Errors from ending the send are logged and not rethrown, so the callback
                    // still runs, with a null response.
                    try
                    {
                        results = GetDtmUiMessaging(context).EndSendMessages(asyncResult);
                    }
                    catch (Exception ex)
                    {
                        LoggerUtility.Log(ex.Message, ex.StackTrace);
                    }
                    DtmResponseMessage result = null;
                    if (results != null)
                    {
                        // One request was sent, so only the first response is passed on; an empty
                        // list gives null.
                        result = results.FirstOrDefault();
                    }
                    if (callback != null)
                    {
                        callback(result);
                    }
                }), null);
        }
    }
}
