/*
 * Drives the result page of the wizard. OnNext refreshes the text, chart and device-info child
 * models from FunctionContext.ServiceOutput, records that output as ServiceOutputBackUp and starts
 * a one-minute timer. Each tick rereads the header parameters named in the device information
 * format and feeds them back into the device-info model. Commands copy the text, save a CSV after
 * an upload step, and open the report after drawing the chart off screen to a temporary PNG. The
 * timer is stopped before leaving the page, restarted on return, and stopped on any tick once the
 * function is closing.
 */
using System;
using System.IO;
using System.Threading;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;


using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using Welbetor.IA.WPF.Toolkit.Navigation;

using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Device.AdvFunc.Datatypes.Message;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

using Welbetor.IA.DPharpTI.Service.UI.Model;
using Welbetor.IA.DPharpTI.Service.UI.Utility;
using Welbetor.IA.DPharpTI.Service.UI.Views;

using RES = Welbetor.IA.DPharpTI.Service.Resources.Resources;

using System.Windows.Input;
using System.Windows.Media;
using System.Drawing;
using System.Drawing.Imaging;

using System.Windows.Media.Animation;
using System.Windows.Threading;
using Welbetor.IA.DPharpTI.Service.Datatypes;
using Welbetor.IA.DPharpTI.Service.UI.Report;
using Welbetor.IA.DPharpTI.Service.UI.Report.ViewModel;


namespace Welbetor.IA.DPharpTI.Service.UI.ViewModel
{
    /// <summary>
    /// Result View Model
    /// </summary>
    public class ServiceResultViewModel : ServiceBaseViewModel
    {
        private RelayCommand copyToClipboardCommand;
        private RelayCommand saveToCSVCommand;
        private RelayCommand reportCommand;
        private RelayCommand refreshCommand;
        private RelayCommand togglePageCommand;
        /// <summary>
        /// A System.Threading.Timer, so RefreshHeaderInfo runs on a thread-pool thread; null while
        /// stopped.
        /// </summary>
        private Timer timer = null;
        public override string Name
        {
            get { return ""; }
        }
        private DeviceInfoViewModel deviceInfoViewModel = new DeviceInfoViewModel();
        private ServiceOutputViewModel outputViewModel = new ServiceOutputViewModel();
        private ServiceChartViewModel chartViewModel = new ServiceChartViewModel();
        private ServiceUploadingServiceViewModel uploadingViewModel = new ServiceUploadingServiceViewModel();


        /// <summary>
        /// Starts true, so TogglePageLabel first reads "V".
        /// </summary>
        private bool togglePage = true;


        public ServiceResultViewModel(Wizard wizard, int id)
            : base(wizard, id)
        {

        }

        public override void Initialize(ServiceFunctionContext context)
        {
            base.Initialize(context);
        }

        /// <summary>
        /// The child models are updated before the output is stored as ServiceOutputBackUp, which
        /// the report page and CaptureChartImage read later.
        /// </summary>
        public override void OnNext(IWizardPage from)
        {
            UpdateOutput();
            FunctionContext.ServiceOutputBackUp = FunctionContext.ServiceOutput;
            StartTimer();
        }

        /// <summary>
        /// Returning from the next page restarts the timer that OnReport or OnRefresh stopped.
        /// </summary>
        public override void OnBack(IWizardPage from)
        {
            StartTimer();
        }

        private void UpdateOutput()
        {
            // With no output the child models keep their previous content.
            if (FunctionContext.ServiceOutput != null)
            {
                this.OutputViewModel.Update(FunctionContext.ServiceOutput);
                this.ChartViewModel.Update(FunctionContext.ServiceOutput);
                this.DeviceInfoViewModel.Update(FunctionContext.ServiceOutput);
            }
        }


        public DeviceInfoViewModel DeviceInfoViewModel
        {
            get { return this.deviceInfoViewModel; }
        }

        public ServiceOutputViewModel OutputViewModel
        {
            get { return this.outputViewModel; }
        }

        public ServiceChartViewModel ChartViewModel
        {
            get { return this.chartViewModel; }
        }

        public ServiceUploadingServiceViewModel UploadingViewModel
        {
            get { return this.uploadingViewModel; }
        }

        public ICommand CopyToClipboardCommand
        {
            get
            {
                // Created on first use and reused; the same pattern serves every command below.
                return this.copyToClipboardCommand ?? (this.copyToClipboardCommand = new RelayCommand(p => this.OnCopyToClipboard(), p => this.OnCanCopyToClipboard()));
            }
        }

        private bool OnCanCopyToClipboard()
        {
            // Disabled while another busy operation is running.
            return !IsBusy;
        }

        private void OnCopyToClipboard()
        {
            // Any failure in the clipboard calls is swallowed, so IsBusy is always reset. Passing
            // true to SetDataObject asks that the text stay on the clipboard after the application
            // exits.
            IsBusy = true;
            try
            {
                DataObject d = new DataObject();
                string s = this.OutputViewModel.OutputMessage;
                d.SetData(DataFormats.Text, s, true);
                Clipboard.SetDataObject(d, true);
            }
            catch (Exception)
            {
                // nothing
            }
            IsBusy = false;
        }

        public ICommand SaveToCSVCommand
        {
            get
            {
                return this.saveToCSVCommand ?? (this.saveToCSVCommand = new RelayCommand(p => this.OnSaveToCSV(), p => this.OnCanSaveToCSV()));
            }
        }

        private bool OnCanSaveToCSV()
        {
            return true;
        }

        private void OnSaveToCSV()
        {
            // The timer is stopped during the upload so that periodic reads do not run alongside
            // it. The callback restarts it whether or not the upload succeeded.
            StopTimer();
            this.UploadingViewModel.IsUploadingParameters = true;

            this.UploadingViewModel.Initialize(this.FunctionContext, (isSuccess) =>
            {
                StartTimer();

                if (isSuccess)
                {
                    this.UploadingViewModel.IsUploadingParameters = false;

                    IsBusy = true;
                    FileWriter fileWriter = new FileWriter();
                    string failedMessage = String.Empty;
                    // The CSV text is built before UpdateOutput refreshes the views, and a failed
                    // save is reported with the resource message followed by the writer's own
                    // message.
                    string fileContent = CreateOutputCSV();
                    UpdateOutput();
                    if (!fileWriter.SaveToCSVFile(fileContent, out failedMessage))
                    {

                        FunctionContext.UIFrame.ShowMessageBox(RES.ErrorMsg_FailedToSaveFile + failedMessage);
                    }
                    IsBusy = false;
                }
            }
            );
        }

        /// <summary>
        /// Builds the CSV from the output format that includes the service parameters, using a CSV
        /// line factory. Any exception yields an empty string instead of propagating.
        /// </summary>
        private string CreateOutputCSV()
        {
            string outputContent = String.Empty;

            ServiceOutputCreater outputCreater = new ServiceOutputCreater(FunctionContext.ServiceOutput.Variables.OutputFormatWithServiceParameters, new OutputLineCSVFactory(FunctionContext.ServiceOutput));

            try
            {
                outputContent = outputCreater.CreateOutput();
            }
            catch
            {
                outputContent = String.Empty;
            }

            return outputContent;
        }

        public ICommand ReportCommand
        {
            get
            {
                return this.reportCommand ?? (this.reportCommand = new RelayCommand(p => this.OnReport(), p => this.OnCanReport()));
            }
        }

        private bool OnCanReport()
        {
            return true;
        }

        private void OnReport()
        {
            // The chart image is captured before GoNext so that ChartImagePath is already set on
            // the backup output when the report page reads it.
            StopTimer();
            this.CaptureChartImage();
            this.GoNext();
        }

        /// <summary>
        /// Renders a separate chart in print mode from the backup output. The view is hosted in an
        /// 800-wide ScrollViewer inside a hidden, minimized window that is shown, so it lives in a
        /// real window while the screenshot is taken. The image is saved to a temp path, and the
        /// path is stored on the backup output before the window is closed.
        /// </summary>
        private void CaptureChartImage()
        {
            var view = new ServiceChartReportView();
            var viewModel = new ServiceChartViewModel
            {
                IsConnectionHostAuto = true,
                IsRecordInfosAuto = true,
            };

            viewModel.Update(FunctionContext.ServiceOutputBackUp);
            viewModel.SetPrintMode();
            view.DataContext = viewModel;
            view.Width = 800;
            view.VerticalAlignment = VerticalAlignment.Stretch;

            var scrollViewer = new ScrollViewer
            {
                HorizontalScrollBarVisibility = ScrollBarVisibility.Visible,
                VerticalScrollBarVisibility = ScrollBarVisibility.Visible,
                Content = view
            };


            var window = new Window
            {
                Width = 500,
                Height = 500,
                Content = scrollViewer,
                ShowInTaskbar = false,
                Visibility = System.Windows.Visibility.Collapsed,
                WindowState = WindowState.Minimized
            };
            window.Show();

            // GetTempFileName creates an empty temporary file and returns its name; appending
            // ".png" gives a second, separate path for the image.
            var tempImagePath = System.IO.Path.GetTempFileName() + ".png";
            var image = CreateChartImage(view);

            image.Save(tempImagePath);

            FunctionContext.ServiceOutputBackUp.ChartImagePath = tempImagePath;

            window.Close();
        }

        private System.Drawing.Image CreateChartImage(ServiceChartReportView view)
        {
            return Util.ScreenShotHelper.CreateScreenshot(view);
        }

        public ICommand RefreshCommand
        {
            get
            {
                return this.refreshCommand ?? (this.refreshCommand = new RelayCommand(p => this.OnRefresh(), p => this.OnCanRefresh()));
            }
        }

        private bool OnCanRefresh()
        {
            return true;
        }

        private void OnRefresh()
        {
            // Stops the periodic reads before going back to the previous page.
            StopTimer();
            GoBack();
        }

        public bool TogglePage
        {
            get
            {
                return this.togglePage;
            }
            // Both notices are raised because TogglePageLabel is derived from this value.
            set
            {
                this.togglePage = value;
                RaisePropertyChanged("TogglePage");
                RaisePropertyChanged("TogglePageLabel");
            }
        }

        public string TogglePageLabel
        {
            get
            {
                // The label is "V" while TogglePage is true and "H" once it is false.
                if (this.TogglePage)
                {
                    return "V";
                }
                else
                {
                    return "H";
                }

            }
        }

        public ICommand TogglePageCommand
        {
            get
            {
                return this.togglePageCommand ?? (this.togglePageCommand = new RelayCommand(p => this.OnTogglePage(), p => this.OnCanTogglePage()));
            }
        }

        private bool OnCanTogglePage()
        {
            return true;
        }

        private void OnTogglePage()
        {
            if (this.TogglePage)
            {
                this.TogglePage = false;
            }
            else
            {
                this.TogglePage = true;
            }
        }
        /// <summary>
        /// Timer callback; the state argument is unused. It collects the ValueIndex names of the
        /// header, write-protect and info lines, then maps them to the SymbolName of each display
        /// parameter with a matching ValueIndex, keeping each SymbolName once. It reads those
        /// parameters in one request and writes the returned values into ServiceOutput.DataValues
        /// before refreshing the device-info model. The closing check runs before the lookup,
        /// before sending and inside the response callback.
        /// </summary>
        private void RefreshHeaderInfo(object obj)
        {
            if (CheckTimerStop())
                return;

            List<string> names = new List<string>(), ids = new List<string>();
            names.Add(this.FunctionContext.ServiceOutputBackUp.Variables.DeviceInformationFormat.HeaderInfo.ValueIndex);
            names.Add(this.FunctionContext.ServiceOutputBackUp.Variables.DeviceInformationFormat.WriteProtectInfo.ValueIndex);
            names.AddRange(this.FunctionContext.ServiceOutputBackUp.Variables.DeviceInformationFormat.Infos.Select(t => t.ValueIndex));
            foreach (DisplayParameter param in this.FunctionContext.ServiceOutputBackUp.Variables.DisplayParameters.Parameters)
            {
                if (!ids.Contains(param.SymbolName) && names.Contains(param.ValueIndex))
                    ids.Add(param.SymbolName);
            }

            if (CheckTimerStop())
                return;

            var messages = new List<AdvanceFunctionRequestMessage>();
            messages.Add(new ReadParameterRequestMessage()
            {
                Parameters = ids
            });

            FunctionContext.UIDataAccessAgent.ProcessMessage(messages, (responses) =>
                {
                    if (CheckTimerStop())
                        return;


                    var newValues = new Dictionary<string, DataValue>();

                    // Only the first response is used, and only when it is a successful parameter
                    // read. In every other case no values change, but the device-info model is
                    // still refreshed.
                    if (responses[0] is ReadParameterResponseMessage && (responses[0] as AdvFuncResponseMessage).IsSucceed)
                    {
                        var response = responses[0] as ReadParameterResponseMessage;
                        if (response != null && response.Responses != null)
                        {
                            foreach (ReadParameterResponseInfo param in response.Responses)
                            {
                                // Null values are skipped. Dictionary.Add requires each returned
                                // Id to be unique within one response.
                                if (param.Value != null)
                                    newValues.Add(param.Id, param.Value);
                            }
                        }

                    }


                    foreach (var t in newValues)
                    {
                        FunctionContext.ServiceOutput.DataValues[t.Key] = t.Value;
                    }

                    // Values are already stored at this point; only the view refresh is skipped
                    // when the function is closing.
                    if (FunctionContext.IsFunctionClosing)
                    {
                        return;
                    }

                    this.DeviceInfoViewModel.Update(FunctionContext.ServiceOutput);
                }
                );
        }

        /// <summary>
        /// Disables any existing timer with Change(-1, -1) before creating a new one, so at most
        /// one timer stays active. The first tick comes 60 000 ms after the start and then every 60
        /// 000 ms.
        /// </summary>
        private void StartTimer()
        {
            if (timer != null)
            {
                this.timer.Change(-1, -1);
                this.timer = null;
            }

            this.timer = new Timer(this.RefreshHeaderInfo, null, 60 * 1000, 60 * 1000);
        }

        /// <summary>
        /// Change(-1, -1) disables both the due time and the period. Clearing the field lets
        /// StartTimer create a fresh timer later.
        /// </summary>
        private void StopTimer()
        {
            if (this.timer != null)
            {
                this.timer.Change(-1, -1);
                this.timer = null;
            }
        }

        /// <summary>
        /// Returns true, and stops the timer, once the function is closing; callers return
        /// immediately on true.
        /// </summary>
        private bool CheckTimerStop()
        {
            if (FunctionContext.IsFunctionClosing)
            {
                StopTimer();
                return true;
            }

            return false;
        }
    }
}
