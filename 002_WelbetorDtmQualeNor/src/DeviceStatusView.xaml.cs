/*
 * Hosts a device status screen: it creates a DeviceStatusViewModel, makes it the DataContext and
 * builds child views from its data. The short constructor creates the model at once; the longer
 * one loads it on a background task and then builds the process-variable and alarm views on the UI
 * thread. FunctionClose, also reached through Dispose and the finalizer, closes the model and
 * drops the reference. The check box handlers store the filter choices in the model, lock or
 * unlock the opposite box and refresh the filters.
 */
using System;
using Welbetor.Dtm.QualeNor;
using Fdt.Dtm.Infrastructure.UserInterface;
using System.Threading.Tasks;
using System.Windows.Controls;

namespace Welbetor.Dtm.QualeNor
{
    public partial class DeviceStatusView : UserControl, IQualeNorView, IDisposable
    {
        /// <summary>
        /// Backing value for UseDragonX, kept here so it can be passed on to a view model created
        /// later.
        /// </summary>
        private bool useDragonX;
        public bool UseDragonX
        {
            get { return useDragonX; }
            set
            {
                useDragonX = value;
                // The field is read once so the null check and the assignment use the same
                // instance, since the loading task, FunctionClose or the ViewModel setter can
                // replace it.
                var current = viewModel;
                if (current != null) current.UseDragonX = value;
            }
        }
        /// <summary>
        /// Null until a constructor's model is created, and null again after FunctionClose.
        /// </summary>
        DeviceStatusViewModel viewModel;
        public DeviceStatusView(ref IWpfEddlCommunicateFunction mainWindow)
        {
            InitializeComponent();
            viewModel = new DeviceStatusViewModel();
            viewModel.MainWindow = mainWindow;
            // UseDragonX is copied here. A later assignment, including one from an object
            // initializer, is forwarded to the view model by the property setter.
            viewModel.UseDragonX = UseDragonX;

            this.DataContext = viewModel;
        }

        public DeviceStatusView(ref IWpfEddlCommunicateFunction mainWindow, String _model, String _devType, String _devRev)
        {
            InitializeComponent();
            // C# lambdas cannot capture a ref parameter, so the reference is copied into a local
            // that the task and catch block can use.
            IWpfEddlCommunicateFunction _mainWindow = mainWindow;
            // Loading runs off the UI thread. A failure is shown through the frame's message box,
            // and the continuation below still runs.
            Task task1 = Task.Factory.StartNew(() =>
            {
                try
                {
                        viewModel = new DeviceStatusViewModel();
                        viewModel.MainWindow = _mainWindow;
                        // Reads UseDragonX when the task runs, so a value set after construction
                        // may or may not be picked up here; the property setter covers the later
                        // case once the field is set.
                        viewModel.UseDragonX = UseDragonX;

                        viewModel.LoadAsm(_model, _devType, _devRev);
                        viewModel.LoadData();
                        viewModel.InitData();
                }
                catch (System.Exception ex)
                {
                    _mainWindow.ShowMessageBox(ex.Message);
                }
            }
                );

            // ContinueWith runs whether the task succeeded or faulted, and Dispatcher.Invoke moves
            // the view building onto the UI thread, which owns the panels being filled.
            task1.ContinueWith((result) =>
            {
                this.Dispatcher.Invoke((Action)(() =>
                {
                    try
                    {

                        // If loading failed, viewModel may be null or partly loaded; any exception
                        // here is swallowed and the control stays empty.
                        CreateView(ref viewModel);
                        this.DataContext = viewModel;
                    }
                    catch (System.Exception)
                    {
                    }
                }));
            });
        }

        /// <summary>
        /// Runs only if Dispose was never called, because Dispose suppresses finalization.
        /// </summary>
        ~DeviceStatusView()
        {
            this.Dispose();
        }

        public void FunctionClose()
        {
            try
            {
                if (viewModel != null)
                {
                    viewModel.FunctionClose();
                }
            }
            catch (System.Exception)
            {
            }

            // DataContext is cleared through BeginInvoke, so it is queued on the UI thread from
            // any calling thread, while the field below is cleared at once. A second call skips
            // the model close because the field is then null.
            this.Dispatcher.BeginInvoke((Action)(() =>
            {
                this.DataContext = null;
            }));

            viewModel = null;

        }

        public void RefreshItemValue()
        {
            // Needs a loaded view model whose StatusItems holds the "DeviceStatusItems" entry;
            // every item in that list is reset to 0.
            RefreshStatusItemValue(viewModel.StatusItems["DeviceStatusItems"], 0);
        }

        public void RefreshStatusItemValue(System.Collections.Generic.List<StatusViewModelItem> source, uint value)
        {

            foreach (var item in source)
            {
                item.ItemValue = value;
            }

        }

        private void CreateView(ref DeviceStatusViewModel viewModel)
        {

            // Only variables whose Validity is Valid get a row in the ProcessVariableItems panel.
            CreateProcessVariablesView(viewModel.VariableData, ref ProcessVariableItems);

            // One StatusView per alarm entry, filled with the StatusItems list stored under the
            // same key.
            foreach (var item in viewModel.AlarmList)
            {
                var target = new StatusView(viewModel, item);
                CreateStatusView(viewModel.StatusItems[item.Key], ref target);
                DiagListView.Children.Add(target);
            }

        }

        private void CreateProcessVariablesView(
            System.Collections.Generic.Dictionary<string, EddlVariableViewModelBase> source,
            ref StackPanel target)
        {
            foreach (var item in source)
            {
                if (item.Value.Validity == Validations.Valid)
                {
                    var variableView = new ProcessVariablesViewItem();
                    variableView.DataContext = item.Value;
                    target.Children.Add(variableView);
                }
            }
        }

        private void CreateStatusView(
            System.Collections.Generic.List<StatusViewModelItem> source,
            ref StatusView target)
        {
            foreach (var item in source)
            {
                var statusView = new StatusViewItem();
                statusView.DataContext = item;
                target.StatusItems.Children.Add(statusView);
            }
        }

        private void WarningStateCheckBox_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            var targetCheckBox = (CheckBox)sender;

            // Without a model the click changes only the box itself; no filter is refreshed.
            if (viewModel == null) return;

            viewModel.WarningStateCheckBox = targetCheckBox.IsChecked;

            CheckBoxVisibilityChange();

            viewModel.RefreshViewFilter();
            //Error filter will be changed by Filter of the warning status,
            //so reresh error filter by terminaton from the above function.
            viewModel.RefreshErrorString();

        }

        private void NormalStateCheckBox_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            var targetCheckBox = (CheckBox)sender;

            if (viewModel == null) return;

            viewModel.NormalStateCheckBox = targetCheckBox.IsChecked;

            CheckBoxVisibilityChange();

            viewModel.RefreshViewFilter();
            //Error filter no need change by Filter of the normal status
        }

        /// <summary>
        /// The normal box can be used only while the warning box is checked, and the warning box
        /// only while the normal box is unchecked. Example: both checked leaves normal usable and
        /// warning locked.
        /// </summary>
        private void CheckBoxVisibilityChange()
        {
            NormalStateCheckBox.IsTabStop = viewModel.WarningStateCheckBox.Value;
            NormalStateCheckBox.IsHitTestVisible = viewModel.WarningStateCheckBox.Value;

            WarningStateCheckBox.IsTabStop = !(viewModel.NormalStateCheckBox.Value);
            WarningStateCheckBox.IsHitTestVisible = !(viewModel.NormalStateCheckBox.Value);
        }

        #region IQualeNorView members

        public IQualeNorViewModelBase ViewModel 
        {
            get { return viewModel; }
            // The cast throws InvalidCastException for any other view model type; null is
            // accepted.
            set { viewModel = (DeviceStatusViewModel)value; }
        }

        #endregion

        #region IDisposable members

        public void Dispose()
        {
            this.FunctionClose();
            GC.SuppressFinalize(this);
        }

        #endregion

    }
}
