/*
 * Wizard page that loads trend data, from the device when online or from the dataset otherwise,
 * shows it in a chart and leads to the report. OnNext picks the data updater, then queues
 * UploadData on the dispatcher. The updater calls OnDataUpdated, which feeds the provider to the
 * chart and builds the Back and Report buttons, or ends the wizard on failure. Report hands the
 * chart's provider to the TrendWizard and moves to the next page. Offline, trend data can also be
 * imported from a CSV file created in Initialize; export to it is always allowed.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;

using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Common.DataTypes.NAFE;
using Welbetor.IA.Rcct.Common.DataTypes.NFConv;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Extend;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Model;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.View.Trend;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel.Report;
using Welbetor.IA.WPF.Toolkit.Navigation;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel.Trend
{
    public class TuhcTrendViewModel : WizardPageBase
    {
        /// <summary>
        /// The action list starts empty, and buttons appear only after OnBack or a successful data
        /// load calls UpdateButtons.
        /// </summary>
        public TuhcTrendViewModel(Wizard wizard, int id, TrendSetting setting)
            : base(wizard, id)
        {
            wizardActions = new System.Collections.Generic.List<WizardActionItem>();

            chartModel = new TrendChartModel(setting, false);
        }

        public override void InvokeWizardAction(int actionId)
        {
            switch (actionId)
            {
                case (int)WizardActionId.Back:
                    // Back finishes the whole wizard instead of stepping to a previous page.
                    this.Finish();
                    break;

                case (int)WizardActionId.Report:
                    CreateReport();
                    break;

                default:
                    base.InvokeWizardAction(actionId);
                    break;
            }
        }

        public override void OnNext(IWizardPage from)
        {
            // The updater is chosen before base.OnNext and the upload is queued, so loading starts
            // after this navigation call returns.
            SetDataProvider();
            base.OnNext(from);

            FunctionContext.Dispatcher.BeginInvoke(new Action(() => UploadData()));
        }

        public override void OnBack(IWizardPage from)
        {
            base.OnBack(from);

            // Coming back from a later page clears the user's axis settings in the chart model and
            // rebuilds the buttons.
            ResetChartUserSetting();

            UpdateButtons();
        }

        private void ResetChartUserSetting()
        {
            this.ChartModel.ResetChartUserSetting();
        }

        private void UpdateButtons()
        {
            // The whole list is replaced. Report is enabled when online or when device info is
            // already in VFResult, the same test that OnCanGenerateTrendReport uses.
            this.wizardActions = new System.Collections.Generic.List<WizardActionItem>
            {
                    new WizardActionItem((int)WizardActionId.Back,
                        Resources.Label_Back, Resources.Label_Back, true, true, ActionItemPostion.Left),
                    new WizardActionItem((int)WizardActionId.Report,
                        Resources.Label_Report, Resources.Label_Report, FunctionContext.IsOnlineState || vfResult.DeviceInfoItems != null, true, ActionItemPostion.Right),
            };

            RaiseFunctionChanged();
        }

        private RelayCommand generateTrendReportCommand = null;
        public System.Windows.Input.ICommand GenerateTrendReportCommand
        {
            get
            {
                if (generateTrendReportCommand == null)
                {
                    generateTrendReportCommand = new RelayCommand(OnGenerateTrendReport, OnCanGenerateTrendReport);
                }
                return generateTrendReportCommand;
            }
        }

        private void OnGenerateTrendReport(Object p)
        {
            CreateReport();
        }
        /// <summary>
        /// The chart's current provider, including one loaded by Import, is what the report pages
        /// receive.
        /// </summary>
        private void CreateReport()
        {
            (Wizard.PageProvider as TrendWizard).TrendDataProvider = ChartModel.ValueProvider;
            this.GoNext();
        }

        private bool OnCanGenerateTrendReport(Object p)
        {
            return FunctionContext.IsOnlineState || vfResult.DeviceInfoItems != null;
        }

        #region header

        private void SetDataProvider()
        {
            // DataUpdator is replaced on every OnNext, so the online state is checked again each
            // time the page is entered.
            this.DataUpdator = CreateDataUpdator();
        }

        private VFResult vfResult
        {
            get { return FunctionContext.VFResult; }
        }

        private bool GoToLoadDataFromDevice()
        {
            // A null FunctionContext counts as offline.
            return FunctionContext != null
                    && FunctionContext.IsOnlineState;
        }

        private IUpdateData CreateDataUpdator()
        {
            if (GoToLoadDataFromDevice())
            {
                return new DeviceTrendViewDataProvider(this.FunctionContext);
            }
            else
            {
                return new DatasetTrendViewDataProvider(this.FunctionContext);
            }

        }

        public override string Name
        {
            get { return string.Empty; }
        }

        public override string Header
        {
            get { return string.Empty; }
        }

        #endregion

        IUpdateData dataUpdator = null;
        public IUpdateData DataUpdator
        {
            get { return dataUpdator; }
            set
            {
                dataUpdator = value;
            }
        }

        #region Trend

        ITrendDataProvider dataProvider = null;
        public ITrendDataProvider DataProvider
        {
            get { return dataProvider; }
            set
            {
                dataProvider = value;
                if (chartModel != null)
                {
                    chartModel.ValueProvider = dataProvider;
                }
            }
        }

        TrendChartModel chartModel = null;
        public TrendChartModel ChartModel
        {
            get
            {
                return chartModel;
            }
        }

        public void UploadData()
        {
            // Without an updater nothing happens, and the busy state is not started.
            if (DataUpdator != null)
            {
                FunctionContext.StartBusy();
                DataUpdator.UpdateData(OnDataUpdated);
            }
        }

        public void OnDataUpdated(Boolean result, ITrendDataProvider dataProvider)
        {
            // Ends the busy state begun in UploadData, whatever the result.
            FunctionContext.EndBusy();
            if (result)
            {

                // Going through the DataProvider setter also sets the chart's ValueProvider before
                // the refresh.
                DataProvider = dataProvider;
                this.ChartModel.RefreshData(RefreshEnums.Refresh, false);

                UpdateButtons();
            }
            else
            {
                // A failed load ends the wizard.
                this.Finish();
            }

        }

        #endregion

        #region Import, Export
        TrendDataFileBase trendDataFile = null;

        RelayCommand importCommand = null;
        public System.Windows.Input.ICommand ImportCommand
        {
            get
            {
                if (importCommand == null)
                {
                    importCommand = new RelayCommand(OnImport, OnCanImport);
                }
                return importCommand;
            }
        }
        public void OnImport(Object p)
        {
            // TrendDataFile is null until Initialize runs. A null import leaves the chart
            // unchanged.
            ITrendDataProvider trendDataProvider = TrendDataFile.Import();

            if (trendDataProvider != null)
            {
                if (ChartModel != null)
                {
                    // Sets the chart's provider directly, so DataProvider keeps the previously
                    // loaded value.
                    ChartModel.ValueProvider = trendDataProvider;
                    ChartModel.RefreshData(RefreshEnums.Refresh | RefreshEnums.Create, false);
                }
            }
        }
        public bool OnCanImport(Object p)
        {
            // Import is allowed only offline, while export is always allowed.
            return !FunctionContext.IsOnlineState;
        }

        RelayCommand exportCommand = null;
        public System.Windows.Input.ICommand ExportCommand
        {
            get
            {
                if (exportCommand == null)
                {
                    exportCommand = new RelayCommand(OnExport, OnCanExport);
                }
                return exportCommand;
            }
        }
        public void OnExport(Object p)
        {
            // Nothing is exported until the chart has a provider.
            if (ChartModel != null && ChartModel.ValueProvider != null)
            {
                TrendDataFile.Export(ChartModel.ValueProvider);
            }
        }
        public bool OnCanExport(Object p)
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
            // The file handler is bound to this page's context and is replaced on each Initialize.
            trendDataFile = new CSVTrendDataFile(context);
        }
        #endregion
    }
}
