/*
 * Builds the write-protect panel. A worker task loads the device assembly, the data and the method
 * data into the view model. It then returns to the UI thread to add one ProcessVariablesViewItem
 * per variable and to set DataContext last. The buttons and FunctionClose forward to the view
 * model. Dispose releases the view model and sets the field to null, so later clicks do nothing.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Fdt.Dtm.Infrastructure.UserInterface;

namespace Welbetor.Dtm.QualeNor.WriteProtect
{
    /// <summary>
    /// Write-protect panel: shows the write_protect state and the device's variables, and starts
    /// the device methods that enable writing for 10 minutes or change the password.
    /// </summary>
    public partial class WriteProtectView : UserControl, IQualeNorView, IDisposable
    {
        private WriteProtectViewModel viewModel;

        public IQualeNorViewModelBase ViewModel
        {
            get { return this.viewModel; }
            set { this.viewModel = (WriteProtectViewModel)value; }
        }

        public WriteProtectView(ref IWpfEddlCommunicateFunction mainWindow, string _model, string _devType, string _devRev)
        {
            this.InitializeComponent();
            this.viewModel = new WriteProtectViewModel();
            // C# does not let a lambda capture a ref parameter, so the task uses this local copy.
            IWpfEddlCommunicateFunction _mainWindow = mainWindow;
            // Device loading runs off the UI thread; a failed load leaves the view without data.
            Task.Factory.StartNew(() =>
            {
                try
                {
                    this.viewModel.MainWindow = _mainWindow;
                    // When the assembly does not load, the view is left with no rows and no
                    // DataContext.
                    if (!this.viewModel.LoadAsm(_model, _devType, _devRev)) return;
                    this.viewModel.LoadData();
                    this.viewModel.LoadMethodData();
                    // The rows are UI elements, so they are created on the UI thread; Invoke makes
                    // the worker wait until they have been added.
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        try
                        {
                            foreach (var item in this.viewModel.VariableData)
                            {
                                var variableView = new ProcessVariablesViewItem();
                                variableView.DataContext = item.Value;
                                this.VariableItems.Children.Add(variableView);
                            }
                            // The bindings to the view model take effect only here, after the rows
                            // exist; an exception before this point leaves the panel unbound.
                            this.DataContext = this.viewModel;
                        }
                        catch (Exception) { }
                    }));
                }
                catch (Exception) { }
            });
        }

        /// <summary>
        /// The finalizer reaches Dispose only when Dispose was never called, because Dispose
        /// suppresses finalization.
        /// </summary>
        ~WriteProtectView()
        {
            this.Dispose();
        }

        /// <summary>
        /// Ends the screen's periodic reading (the view model's timer) when the function closes.
        /// </summary>
        public void FunctionClose()
        {
            if (this.viewModel == null) { return; }
            this.viewModel.FunctionClose();
        }

        private void enableWrtButton_Click(object sender, RoutedEventArgs e)
        {
            // The field is null after Dispose, so a click after that is ignored.
            if (viewModel == null) { return; }
            viewModel.enableWrtButton_Click(null);
        }

        private void newPasswordButton_Click(object sender, RoutedEventArgs e)
        {
            if (viewModel == null) { return; }
            viewModel.newPasswordButton_Click(null);
        }

        #region IDisposable メンバ

        public void Dispose()
        {
            if (this.viewModel != null)
            {
                this.viewModel.Dispose();
            }
            this.viewModel = null;

            // Dispose can run on the finalizer thread, so clearing DataContext is queued to the UI
            // thread and not waited for.
            this.Dispatcher.BeginInvoke((Action)(() =>
            {
                this.DataContext = null;
            }));

            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
