/*
 * Hosts a SignalCharacterizerViewModel as a WPF user control, passing UI events such as text
 * edits, selection changes and the zoom and download buttons on to it, and redrawing scLineChart
 * from its PointList and NumOfPoints. The constructor that takes model and device arguments runs
 * LoadAsm and LoadData on a background task. It then, on the UI thread, binds the DummyBrush and
 * LoadingBrush visibilities, sets DataContext and calls InitData. If loading fails, it hides
 * LoadingBrush and shows the exception message instead. Each handler returns early once Dispose
 * has cleared the view model, and swallows any exception it raises.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;


using Fdt.Dtm.Infrastructure.UserInterface;
using System.Threading.Tasks;

namespace Welbetor.Dtm.QualeNor.SignalCharacterizer
{
    /// <summary>
    /// Interaction logic for SignalCharacterizerView.xaml
    /// </summary>
    public partial class SignalCharacterizerView : UserControl, IQualeNorView, IDisposable
    {
        #region fields
        /// <summary>
        /// Null until a constructor assigns it and again after Dispose, which is why every event
        /// handler checks it first.
        /// </summary>
        SignalCharacterizerViewModel viewModel;
        #endregion

        #region constructor
        public SignalCharacterizerView()
        {
            InitializeComponent();
            viewModel = new SignalCharacterizerViewModel();
            this.DataContext = viewModel;
        }

        /// <summary>
        /// The mainWindow argument is not used here, so this does the same as the parameterless
        /// constructor.
        /// </summary>
        public SignalCharacterizerView(ref IWpfEddlCommunicateFunction mainWindow)
        {
            InitializeComponent();
            viewModel = new SignalCharacterizerViewModel();
            this.DataContext = viewModel;
        }

        /// <summary>
        /// Runs on the finalizer thread, so the CheckAccess test in Dispose fails and DataContext
        /// is left alone there.
        /// </summary>
        ~SignalCharacterizerView()
        {
            this.Dispose();
        }

        public SignalCharacterizerView(ref IWpfEddlCommunicateFunction mainWindow
                                      , string _model, string _devType, string _devRev)
        {
            InitializeComponent();

            try
            {
                viewModel = new SignalCharacterizerViewModel();
                viewModel.MainWindow = mainWindow;
                // Construction returns at once while LoadAsm and LoadData run off the UI thread;
                // DataContext stays unset until they finish, so XAML bindings have no source until
                // then.
                Task.Factory.StartNew(() => {
                    try
                    {
                        viewModel.LoadAsm(_model, _devType, _devRev);
                        viewModel.LoadData();
                    }
                    catch (Exception loadEx)
                    {
                        // Dispatcher.Invoke blocks the background task until the UI thread has run
                        // this; after a failure no bindings are made, DataContext stays unset and
                        // InitData is never called.
                        this.Dispatcher.Invoke(new Action(() =>
                        {
                            LoadingBrush.Visibility = Visibility.Collapsed;
                            MessageBox.Show(loadEx.Message);
                        }));
                        return;
                    }
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        try
                        {
                            // Both Visibility bindings are created before DataContext is assigned
                            // and resolve against the view model once it is set below.
                            Binding binding = new Binding("DummyBrushVisibility");
                            DummyBrush.SetBinding(Grid.VisibilityProperty, binding);
                            binding = new Binding("LoadingBrushVisibility");
                            LoadingBrush.SetBinding(Grid.VisibilityProperty, binding);
                            this.DataContext = viewModel;
                            // InitData runs last, on the UI thread, after the view model has
                            // become the DataContext.
                            viewModel.InitData();
                        }
                        catch (Exception)
                        {
                        }
                    }));
                });
            }
            catch (Exception eX)
            {
            }
        }

        public void FunctionClose()
        {
            try
            {
                viewModel.FunctionClose();
            }
            catch (Exception eX)
            {
            }
        }
        #endregion

        #region events
        /// <summary>
        /// Recomputes the point values from the edited input, then redraws the chart with the new
        /// points and point count.
        /// </summary>
        private void ChartInputValueTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (viewModel == null)
                return;

            try
            {
                viewModel.SetXYValue();
                this.scLineChart.RefreshChart(viewModel.PointList, viewModel.NumOfPoints);
            }
            catch (Exception eX)
            {
            }
        }

        private void BtnDownload_Click(object sender, RoutedEventArgs e)
        {
            if (viewModel == null)
                return;

            try
            {
                viewModel.Download();
            }
            catch (Exception eX)
            {
            }
        }

        /// <summary>
        /// Unlike NOP_SelectionChanged, this only recomputes the values and does not redraw the
        /// chart.
        /// </summary>
        private void SC_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (viewModel == null)
                return;

            try
            {
                viewModel.SetXYValue();
            }
            catch (Exception eX)
            {
            }
        }

        private void BtnZoomOut_Click(object sender, RoutedEventArgs e)
        {
            if (viewModel == null)
                return;

            try
            {
                // Passes SmallChange negated, e.g. -1 when the slider's SmallChange is 1.
                viewModel.ZoomAction(this.ScaleSlider.SmallChange * -1);
            }
            catch (Exception eX)
            {
            }
        }

        private void BtnZoomIn_Click(object sender, RoutedEventArgs e)
        {
            if (viewModel == null)
                return;

            try
            {
                // Passes LargeChange unchanged, e.g. +10 when the slider's LargeChange is 10.
                viewModel.ZoomAction(this.ScaleSlider.LargeChange);
            }
            catch (Exception eX)
            {
            }
        }

        private void NOP_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (viewModel == null)
                return;

            try
            {
                viewModel.SetXYValue();
                this.scLineChart.RefreshChart(viewModel.PointList, viewModel.NumOfPoints);
            }
            catch (Exception eX)
            {
            }
        }
        #endregion

        #region properties
        public IQualeNorViewModelBase ViewModel
        {
            get
            {
                return viewModel;
            }
            set
            {
                // The cast throws InvalidCastException for any view model of another type; null
                // passes through and disables the handlers.
                viewModel = (SignalCharacterizerViewModel)value;
            }
        }

        #endregion

        #region methods
        public void Dispose()
        {
            if (viewModel != null)
            {
                viewModel.Dispose();
            }
            viewModel = null;

            // CheckAccess is false off the UI thread, so DataContext is only cleared when Dispose
            // is called from the dispatcher's thread.
            if (this.CheckAccess())
                this.DataContext = null;
            // Stops the finalizer from calling Dispose again after an explicit call.
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
