/*
 * Wizard page that renders the trend chart, captures it as a grayscale PNG for the report and,
 * when online, reads device information before moving on. When the bound chart control raises
 * Loaded, a BackgroundWorker refreshes the chart model off the UI thread. Its completion handler
 * then captures the control, converts it to gray and stores the bytes in the TrendWizard's
 * TrendBitmap. Online, a ReadDeviceInfo request follows, and its reply decides between GoNext and
 * GoBack; offline, the page goes straight on. The busy indicator is started and ended in pairs
 * across these steps.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Windows;

using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Common.DataTypes.Verification;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Request;
using Welbetor.IA.Rcct.Dtm.Message.Verification.Response;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Model;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties;
using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.WPF.Toolkit.Navigation;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel.Trend
{
    public class TuhcReportGraphViewModel : WizardPageBase
    {
        /// <summary>
        /// The chart model is built from the shared setting with its flag set to true and is given
        /// the provider at once, so it holds data before the control loads.
        /// </summary>
        public TuhcReportGraphViewModel(Wizard wizard, int id, ITrendDataProvider dataProvider, TrendSetting setting)
            : base(wizard, id)
        {
            wizardActions = new List<WizardActionItem>();

            chartModel = new TrendChartModel(setting, true)
            {
                ValueProvider = dataProvider
            };

            DataProvider = dataProvider;
        }

        /// <summary>
        /// Only stores the provider; unlike TrendDataProvider, assigning it later does not reach
        /// the chart model.
        /// </summary>
        public ITrendDataProvider DataProvider
        {
            get;
            set;
        }

        public override void OnNext(IWizardPage from)
        {
            base.OnNext(from);
        }

        private AttachedBehavior<FrameworkElement> trendCtrl = null;

        /// <summary>
        /// Created once on first access. Binding hooks the control's Loaded event and unbinding
        /// unhooks it; AttachedObject is the element that OnGenerateTrendReport renders.
        /// </summary>
        public AttachedBehavior<FrameworkElement> TrendCtrl
        {
            get
            {
                if (trendCtrl == null)
                {
                    trendCtrl = new AttachedBehavior<FrameworkElement>()
                    {
                        OnBinding = c =>
                        {
                            c.Loaded += C_Loaded;
                        },
                        OnUnbinding = c =>
                        {
                            c.Loaded -= C_Loaded;
                        }
                    };
                }

                return trendCtrl;
            }
        }

        private BackgroundWorker updateWorker = null;

        private void C_Loaded(object sender, RoutedEventArgs e)
        {
            // A new worker is made on every Loaded, so each load of the control refreshes the
            // chart and regenerates the image.
            updateWorker = new BackgroundWorker();
            updateWorker.DoWork += new DoWorkEventHandler(UpdateWorker_DoWork);
            updateWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(UpdateWorker_RunWorkerCompleted);
            updateWorker.RunWorkerAsync();
        }

        private void UpdateWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Ends the busy state begun in DoWork. The worker was started from the Loaded handler,
            // so this handler runs back on the UI thread, where the control can be rendered.
            FunctionContext.EndBusy();
            OnGenerateTrendReport();
        }

        private void UpdateWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on a worker thread; the two 100 ms pauses lengthen this step by about 0.2 s.
            Thread.Sleep(100);

            FunctionContext.StartBusy();

            if (ChartModel != null)
            {
                ChartModel.RefreshData(RefreshEnums.Refresh | RefreshEnums.Create, false);
            }

            Thread.Sleep(100);
        }

        private void OnGenerateTrendReport()
        {
            // Started here and ended either in the offline branch below or in
            // OnReadDeviceInfoItemsCompleted.
            FunctionContext.StartBusy();

            try
            {
                // Any failure in capture or conversion is swallowed, TrendBitmap stays unchanged,
                // and the flow continues.
                using (System.Drawing.Bitmap src = new System.Drawing.Bitmap(GetImageFromControl(TrendCtrl.AttachedObject), false))
                {
                    (Wizard.PageProvider as TrendWizard).TrendBitmap = CopyToImage(ToGray(src));
                }
            }
            catch
            {

            }

            if (FunctionContext.IsOnlineState)
            {
                // Online, the device info for the report is read asynchronously, and the reply
                // callback chooses the next page.
                ProcessMessage(new ReadDeviceInfoRequestMessage(invokeId), OnReadDeviceInfoItemsCompleted);
            }
            else
            {
                FunctionContext.EndBusy();
                GoNext();
            }
        }

        private void OnReadDeviceInfoItemsCompleted(Fdt.Dtm.DtmResponseMessage responseMessage)
        {
            FunctionContext.EndBusy();
            if (responseMessage != null
                && responseMessage is ReadDeviceInfoResponseMessage)
            {
                ReadDeviceInfoResponseMessage message = responseMessage as ReadDeviceInfoResponseMessage;
                // Success needs a ReadDeviceInfoResponseMessage with IsSuccessed and non-null
                // DeviceInfoItems. Anything else, including a null reply after a failed send,
                // shows the error box and goes back.
                if (message.IsSuccessed && message.DeviceInfoItems != null)
                {
                    vfResult.DeviceInfoItems = message.DeviceInfoItems;
                    GoNext();
                }
                else
                {
                    FunctionContext.FrameUi.ShowMessageBox(Resources.VerificationReportGenerationError, Resources.Rotamass,
                        MessageBoxButton.OK, MessageBoxImage.Hand);
                    GoBack();
                }
            }
            else
            {

                FunctionContext.FrameUi.ShowMessageBox(Resources.VerificationReportGenerationError, Resources.Rotamass,
                    MessageBoxButton.OK, MessageBoxImage.Hand);
                GoBack();
            }
        }

        private byte[] CopyToImage(System.Drawing.Bitmap image)
        {
            // The bitmap is decoded from GetImageFromControl's PNG stream, so RawFormat is PNG and
            // it is saved as PNG. For any other format nothing is written and an empty array is
            // returned.
            System.Drawing.Imaging.ImageFormat imgFormat = image.RawFormat;

            using (System.IO.MemoryStream mm = new System.IO.MemoryStream())
            {
                if (imgFormat.Equals(System.Drawing.Imaging.ImageFormat.Png))
                {
                    image.Save(mm, System.Drawing.Imaging.ImageFormat.Png);
                }

                byte[] data = new byte[mm.Length];
                // Save leaves the position at the end, so the stream is rewound before all Length
                // bytes are copied out.
                mm.Seek(0, SeekOrigin.Begin);
                mm.Read(data, 0, data.Length);

                return data;
            }
        }

        private Stream GetImageFromControl(UIElement element)
        {
            MemoryStream memStream = null;

            // Fixed 900 x 578 pixel target at 96 DPI, where one WPF unit is one pixel; any part of
            // the element outside that area is cut off.
            const int height = 578;
            const int width = 900;

            System.Windows.Media.Imaging.RenderTargetBitmap rtb = new System.Windows.Media.Imaging.RenderTargetBitmap(
                width, height, 96d, 96d, System.Windows.Media.PixelFormats.Pbgra32);

            rtb.Render(element);

            var bitmapEncoder = new System.Windows.Media.Imaging.PngBitmapEncoder();
            bitmapEncoder.Frames.Add(System.Windows.Media.Imaging.BitmapFrame.Create((System.Windows.Media.Imaging.BitmapSource)rtb));

            memStream = new MemoryStream();
            // The returned stream is rewound to its start position; the caller disposes it via the
            // Bitmap it builds.
            bitmapEncoder.Save(memStream);
            memStream.Seek(0, SeekOrigin.Begin);

            return memStream;
        }

        private static System.Drawing.Bitmap ToGray(System.Drawing.Bitmap bmp)
        {
            for (int i = 0; i < bmp.Width; i++)
            {
                for (int j = 0; j < bmp.Height; j++)
                {
                    System.Drawing.Color color = bmp.GetPixel(i, j);
                    // Weighted luminance; for example, (100, 200, 50) gives 30 + 118 + 5.5 =
                    // 153.5, which truncates to 153.
                    int rgb = (int)(color.R * 0.3 + color.G * 0.59 + color.B * 0.11);

                    // Values from 221 to 254 are raised to 255; for example, 230 becomes white
                    // while 220 stays 220.
                    rgb = (rgb > 220) ? 255 : rgb;

                    // The three-argument FromArgb gives a fully opaque colour, so any source alpha
                    // is dropped. The bitmap is changed in place and the same instance is
                    // returned.
                    System.Drawing.Color newColor = System.Drawing.Color.FromArgb(rgb,
                        rgb, rgb);

                    bmp.SetPixel(i, j, newColor);
                }
            }

            return bmp;
        }

        private VFResult vfResult
        {
            get { return FunctionContext.VFResult; }
        }

        #region Trend

        private ITrendDataProvider trendDataProvider = null;
        public ITrendDataProvider TrendDataProvider
        {
            get { return trendDataProvider; }
            set
            {
                // Keeps the chart model's ValueProvider in step with this property.
                trendDataProvider = value;
                if (chartModel != null)
                {
                    chartModel.ValueProvider = trendDataProvider;
                }
            }
        }

        private TrendChartModel chartModel = null;
        public TrendChartModel ChartModel
        {
            get
            {
                return chartModel;
            }
        }
        #endregion

        #region TRendReportデータ

        public override string Name
        {
            get { return null; }
        }

        public override string Header
        {
            get { return null; }
        }

        #endregion
    }
}
