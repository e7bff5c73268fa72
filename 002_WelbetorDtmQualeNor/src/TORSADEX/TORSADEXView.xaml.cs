/*
 * Hosts the device settings screen and forwards its buttons and sensitivity selection to a
 * TORSADEXViewModel. The four-argument constructor loads the device assembly and data on a worker
 * thread. Only after that does it bind the loading indicator, set the DataContext and initialise
 * the data on the UI thread. Handlers mostly return early while no view model exists. Dispose
 * releases the view model, clears the DataContext when on the UI thread and suppresses the
 * finalizer.
 */
using Fdt.Dtm.Infrastructure.UserInterface;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Threading.Tasks;
using Welbetor.Dtm.QualeNor.TORSADEX;
using Welbetor.Dtm.QualeNor;


namespace Welbetor.Dtm.QualeNor.TORSADEX
{
    /// <summary>
    /// TORSADEXView.xaml の相互作用ロジック
    /// </summary>
    public partial class TORSADEXView : UserControl, IQualeNorView, IDisposable
    {
        /// <summary>
        /// Stays null with the parameterless constructor or after Dispose, which is why most
        /// handlers test it first.
        /// </summary>
        private TORSADEXViewModel viewModel;
        /// <summary>
        /// View のデータとロジックを管理する IQualeNorViewModelBase 派生クラスを取得または設定します。
        /// </summary>
        public IQualeNorViewModelBase ViewModel
        {
            get { return this.viewModel; }
            // Throws InvalidCastException unless the value is an TORSADEXViewModel or null.
            set { this.viewModel = (TORSADEXViewModel)value; }
        }

        /// <summary>
        /// TORSADEXViewクラスのデフォルトコンストラクタ
        /// </summary>
        public TORSADEXView()
        {
            this.InitializeComponent();
        }

        ~TORSADEXView()
        {
            this.Dispose();
        }

        /// <summary>
        /// TORSADEXViewクラスのコンストラクタ
        /// </summary>
        /// <param name="mainWindow">IWpfEddlCommunicateFunction</param>
        public TORSADEXView(ref IWpfEddlCommunicateFunction mainWindow)
        {
            this.InitializeComponent();
            this.viewModel = new TORSADEXViewModel();
            this.viewModel.MainWindow = mainWindow;
            this.DataContext = this.viewModel;
        }

        public TORSADEXView(ref IWpfEddlCommunicateFunction mainWindow, string _model, string _devType, string _devRev)
        {
            this.InitializeComponent();
            this.viewModel = new TORSADEXViewModel();
            IWpfEddlCommunicateFunction _mainWindow = mainWindow;
            // Device loading runs off the UI thread. Any exception is traced, and a failed load
            // leaves the view with no DataContext.
            Task.Factory.StartNew(() => {
                try
                {
                    this.viewModel.MainWindow = _mainWindow;
                    this.viewModel.LoadAsm(_model, _devType, _devRev);
                    this.viewModel.LoadData();
                    // The binding, DataContext and InitData all touch UI elements, so they are
                    // marshalled back with Dispatcher.Invoke, which blocks the worker until they
                    // finish. The binding is set first so that it resolves against the view model
                    // once the DataContext is assigned.
                    this.Dispatcher.Invoke(new Action(() => {
                        try
                        {
                            Binding myBind = new Binding("LoadingBrushVisibility");
                            this.LoadingBrush.SetBinding(UIElement.VisibilityProperty, myBind);
                            this.DataContext = this.viewModel;
                            this.viewModel.InitData();
                        }
                        catch (Exception) { }
                    }));
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.TraceError(ex.ToString());
                }
            });
        }

        private void btnDownload_Click(object sender, RoutedEventArgs e)
        {
            if(viewModel == null) { return; }
            // Download reports success as a bool, and only a success re-initialises the screen.
            // The current sensitivity index becomes the baseline for ComboBox_SelectionChanged
            // either way.
            if (viewModel.Download())
            {
                viewModel.InitData();
            }
            viewModel.BeforeItemIndex = Sensitivity.SelectedIndex;
        }

        private void TuningButton_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new FlgTempTuningDialog();
            var context = dialog.DataContext as FlgTempTuningDialogViewModel;

            // The dialog is seeded from the view model's display strings. float.Parse uses the
            // current culture, so each string must be numeric in that format.
            context.AT = float.Parse(this.viewModel.VariableData["amp_temp_value"].DisplayValue);
            context.CT = float.Parse(this.viewModel.VariableData["snsr_temp_value"].DisplayValue);
            context.TempUnit = this.viewModel.VariableData["snsr_temp_value"].Unit;

            dialog.ShowDialog();

            if ((dialog.DialogResult == true))
            {
                float Ftc = context.FTC;
                
                var valiable = this.viewModel.VariableData["flg_temp_coef"];
                // The coefficient is formatted to two decimals (1.234 becomes "1.23"), validated
                // and written as display text. RefreshUiData then updates the screen.
                valiable.CheckValidation(Ftc.ToString("F2"));
                valiable.DisplayValue = Ftc.ToString("F2");
                this.viewModel.RefreshUiData();
            }
        }

        /// <summary>
        /// Zoomout ボタン押下時の動作
        /// </summary>
        /// <param name="sender">Button</param>
        /// <param name="e">RoutedEventArgs</param>
        private void BtnZoomOut_Click(object sender, RoutedEventArgs e)
        {
            if(viewModel == null) { return; }
            try
            {
                // Zoom steps come from the slider's own increments: zoom out passes the negated
                // SmallChange, and zoom in passes the positive LargeChange.
                viewModel.ZoomAction(ScaleSlider.SmallChange * -1.0);
            }
            catch (Exception){}
        }
        
        /// <summary>
        /// ZoomInButton_Click
        /// </summary>
        /// <param name="sender">Button</param>
        /// <param name="e">RoutedEventArgs</param>
        private void BtnZoomIn_Click(object sender, RoutedEventArgs e)
        {
            if(viewModel == null) { return; }
            try
            {
                viewModel.ZoomAction(ScaleSlider.LargeChange);
            }
            catch (Exception){}
        }

        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            int item = this.Sensitivity.SelectedIndex;
            if (this.viewModel == null) { return; }
            // The threshold table is reloaded for every selection, including -1 when nothing is
            // selected. The image then flags whether the choice differs from the baseline. For
            // example, with BeforeItemIndex 1, picking 2 shows the image and picking 1 again hides
            // it.
            this.viewModel.LoadThresholdTable(item);

            try
            {
                if (item != this.viewModel.BeforeItemIndex)
                {
                    this.viewModel.SensitivityStateImageVisibility = true;
                }
                else
                {
                    this.viewModel.SensitivityStateImageVisibility = false;
                }
            }
            catch (Exception) { }
        }


        #region IDisposable メンバ

        public void Dispose()
        {
            if (this.viewModel != null)
            {
                this.viewModel.Dispose();
            }
            this.viewModel = null;

            // DataContext can only be cleared on the UI thread; the finalizer thread skips it.
            if (this.CheckAccess())
            {
                this.DataContext = null;
            }
            
            // Dispose can run directly and again from the finalizer. Suppressing finalization
            // after the first call stops the second, and the null check makes a repeated direct
            // call harmless.
            GC.SuppressFinalize( this );
        }
        #endregion
    }
}
