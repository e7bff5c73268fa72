/*
 * A wizard page that reacts when its bound chart element loads by refreshing the trend chart data
 * on a background worker. When the refresh completes, it renders the chart to a grayscale PNG and
 * stores the bytes on the TrendWizard page provider. In the online state it then requests device
 * information, copies the items into the shared verification result on success, and advances;
 * offline, it advances directly. A failed or missing response shows an error box and steps back.
 * Busy state is started and ended around each phase through FunctionContext.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.WPF.Toolkit.Navigation;
using Fdt.Dtm;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification2.Model;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification2.View.Trend;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Drawing;
using System.IO;
using System.Drawing.Imaging;
using System.Threading;
using System.Windows.Controls.DataVisualization.Charting;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Response;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Request;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel.Trend;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel.Trend
{
    public class TuhcReportGraphViewModel : WizardPageBase
    {
        public TuhcReportGraphViewModel(Wizard wizard, int id, ITrendDataProvider dataProvider, TrendSetting setting)
            : base(wizard, id)
        {
            this.wizardActions = new List<WizardActionItem>();
            // The constructor's provider goes into both the chart model and DataProvider; the
            // separate trendDataProvider field stays null until TrendDataProvider is assigned.
            this.chartModel = new TrendChartModel(setting, true) { ValueProvider = dataProvider };
            this.DataProvider = dataProvider;
        }

        /// <summary>
        /// Gets or sets the data provider.
        /// </summary>
        /// <value>The data provider.</value>
        public ITrendDataProvider DataProvider { get; set; }

        public override void OnNext(IWizardPage from)
        {
            base.OnNext(from);
        }

        AttachedBehavior<System.Windows.FrameworkElement> trendCtrl;
        public AttachedBehavior<System.Windows.FrameworkElement> TrendCtrl
        {
            get
            {
                // Created lazily once; binding attaches and unbinding detaches the Loaded handler,
                // so every load of the bound element starts a new refresh and capture.
                if (this.trendCtrl == null)
                    this.trendCtrl = new AttachedBehavior<FrameworkElement>()
                    {
                        OnBinding = C =>
                        {
                            C.Loaded += C_Loaded;
                        },
                        OnUnbinding = C =>
                        {
                            C.Loaded -= C_Loaded;
                        }
                    };

                return this.trendCtrl;
            }
        }

        void C_Loaded(object sender, RoutedEventArgs e)
        {
            // A new worker is created on each load; RunWorkerAsync is called on the UI thread, so
            // the completed handler runs back on that thread, where the control can be rendered.
            this.updateWorker = new BackgroundWorker();
            updateWorker.DoWork += UpdateWorker_DoWork;
            updateWorker.RunWorkerCompleted += UpdateWorker_RunWorkerCompleted;
            updateWorker.RunWorkerAsync();
        }

        void UpdateWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.FunctionContext.EndBusy();
            this.OnGenerateTrendReport();
        }

        void UpdateWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            Thread.Sleep(100);
            // StartBusy here is balanced by EndBusy in the completed handler, which then starts a
            // second busy phase for report generation.
            this.FunctionContext.StartBusy();
            if (this.ChartModel != null)
                this.ChartModel.RefreshData(RefreshEnums.Refresh | RefreshEnums.Create, false);
            Thread.Sleep(100);
        }

        BackgroundWorker updateWorker;

        private void OnGenerateTrendReport()
        {
            this.FunctionContext.StartBusy();

            // Any exception during capture or gray conversion is swallowed, leaving TrendBitmap
            // unassigned and continuing to the device-info step.
            try
            {
                using (Bitmap bitmap = new Bitmap(this.GetImageFromControl(TrendCtrl.AttachedObject), false))
                    ((this.Wizard.PageProvider as TrendWizard).TrendBitmap) = this.CopyToImage(ToGray(bitmap));
            }
            catch { }
            if (this.FunctionContext.IsOnlineState)
            {
                // Completion is handled in OnReadDeviceInfoItemsCompleted, which ends the busy
                // phase started at the top of this method.
                this.ProcessMessage(new ReadDeviceInfoRequestMessage(this.invokeId), OnReadDeviceInfoItemsCompleted);
            }
            else
            {
                this.FunctionContext.EndBusy();
                this.GoNext();
            }
        }

        private void OnReadDeviceInfoItemsCompleted(DtmResponseMessage responseMessage)
        {
            this.FunctionContext.EndBusy();

            if (responseMessage != null && responseMessage is ReadDeviceInfoResponseMessage)
            {
                ReadDeviceInfoResponseMessage resp = responseMessage as ReadDeviceInfoResponseMessage;
                if (resp.IsSuccessed && resp.DeviceInfoItems != null)
                {
                    this.vfResult.DeviceInfoItems = resp.DeviceInfoItems;
                    this.GoNext();
                    return;
                }
            }
            // Reached on a null response, a response of another type, a failure flag, or null
            // items.
            this.FunctionContext.FrameUi.ShowMessageBox(Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.VerificationReportGenerationError, Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties.Resources.Rotamass, System.Windows.MessageBoxButton.OK, MessageBoxImage.Hand);
            this.GoBack();
        }

        /// <summary>
        /// Copy to bitmap.
        /// </summary>
        /// <param name="image">The image.</param>
        /// <returns>System.Byte[][].</returns>
        private byte[] CopyToImage(System.Drawing.Bitmap image)
        {
            // Find the image extension
            System.Drawing.Imaging.ImageFormat format = image.RawFormat;
            // The bitmap comes from the PNG stream built by GetImageFromControl, so its RawFormat
            // is PNG; for any other format nothing is written and a zero-length array is returned.
            using (MemoryStream mStream = new MemoryStream())
            {
                if (format.Equals(System.Drawing.Imaging.ImageFormat.Png))
                {
                    image.Save(mStream, System.Drawing.Imaging.ImageFormat.Png);
                }
                byte[] pData = new byte[mStream.Length];
                mStream.Seek(0, SeekOrigin.Begin);
                mStream.Read(pData, 0, pData.Length);
                return pData;
            }
        }

        private Stream GetImageFromControl(UIElement element)
        {
            System.IO.MemoryStream ms = null;
            // The element is rendered at a fixed 900×578 pixels and 96 DPI whatever its actual
            // size, then encoded as a single-frame PNG.
            RenderTargetBitmap rtb = new RenderTargetBitmap(900, 578, 96, 96, System.Windows.Media.PixelFormats.Pbgra32);
            rtb.Render(element);
            PngBitmapEncoder png = new PngBitmapEncoder();
            png.Frames.Add(BitmapFrame.Create(rtb));
            ms = new System.IO.MemoryStream();
            png.Save(ms);
            ms.Position = 0;
            // The stream is returned positioned at its start; the Bitmap constructor receiving it is
            // responsible for reading it.
            return ms;
        }

        /// <summary>
        /// Converts in place and returns the same instance. Each pixel gets the weighted sum 0.3R +
        /// 0.59G + 0.11B, and any value above 220 becomes pure white. For example, (200,210,230)
        /// gives 209, while (240,240,240) gives 240 and becomes 255. Alpha is dropped, so every
        /// pixel ends up opaque. The outer variable walks the columns and the inner one the rows.
        /// </summary>
        private static Bitmap ToGray(Bitmap bmp)
        {
            for (int y = 0; y < bmp.Width; y++)
            {
                for (int h = 0; h < bmp.Height; h++)
                {
                    var color = bmp.GetPixel(y, h);
                    int gray = (int)(color.R * 0.3 + color.G * 0.59 + color.B * 0.11);
                    gray = gray > 220 ? 255 : gray;
                    var c = System.Drawing.Color.FromArgb(gray, gray, gray);
                    bmp.SetPixel(y, h, c);
                }
            }

            return bmp;
        }

        private VFResult vfResult
        {
            get
            {
                // Read through FunctionContext each time, so device information is stored in the
                // shared result that later pages use.
                return this.FunctionContext.VFResult;
            }
        }
        ITrendDataProvider trendDataProvider;
        
        public ITrendDataProvider TrendDataProvider
        {
            get { return this.trendDataProvider; }
            set
            {
                this.trendDataProvider=value;
                // Keeps the chart model's source in step whenever the provider is replaced after
                // construction.
                if(this.chartModel != null)
                {
                    this.chartModel.ValueProvider = this.trendDataProvider;
                }
            }
        }
        TrendChartModel chartModel;
        public TrendChartModel ChartModel
        {
            get { return this.chartModel; }
        }


        /// <summary>
        /// Both Name and Header return null for this page.
        /// </summary>
        public override string Name
        {
            get
            {
                return null;
            }
        }

        public override string Header
        {
            get
            {
                return null;
            }
        }
    }
}
