/*
 * Code-behind for an offline time-value editor view. CreateInstance builds the view and creates
 * its view model from the reference and edit items, setting both qualifiers to the given value. It
 * then lets the view model attach to the main frame and view, and only afterwards sets it as
 * DataContext, which every event handler casts back. Text edits, the copy button and losing focus
 * each push data through that view model.
 */
namespace Welbetor.Dtm.EddlViewControl
{
    using Fdt.Dtm.Infrastructure;
    using Fdt.Dtm.Infrastructure.UserInterface;
    using System;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Controls;
    using Welbetor.Dds.Hart;

    public partial class EddlOfflineTimeValueVariableView : UserControl
    {
        public EddlOfflineTimeValueVariableView()
        {
            this.InitializeComponent();
        }

        public static ContentControl CreateInstance(IWpfEddlCommunicateFunction mainFrame,
            IItemBaseInformation refItem, IItemBaseInformation editItem,
            QualifierType qual)
        {
            ContentControl contentContol = new EddlOfflineTimeValueVariableView();

            var viewModel = (EddlOfflineTimeValueVariableViewModel)EddlOfflineTimeValueVariableViewModel.CreateInstance(refItem, editItem);
            viewModel.Qual = qual;
            viewModel.QualOffline = qual;
            viewModel.Create(ref mainFrame, ref contentContol);
            contentContol.DataContext = viewModel;

            return contentContol;
        }

        /// <summary>
        /// The order matters here: the text is stored first, and then validation and parameter
        /// state are both computed from that stored value.
        /// </summary>
        private void ViewVariableValue_TextChanged(object sender, TextChangedEventArgs e)
        {
            var _tbView = sender as TextBox;
            if (_tbView != null)
            {
                var _viewVariable = this.DataContext as EddlOfflineTimeValueVariableViewModel;
                _viewVariable.DisplayValueOffline = _tbView.Text;
                _viewVariable.CheckValidation(_viewVariable.DisplayValueOffline);
                _viewVariable.SetParameterState(_viewVariable.DisplayValueOffline);
            }
        }

        /// <summary>
        /// Copies the loaded values into the offline ones first, so PresetDragonXData works on the
        /// copied values.
        /// </summary>
        private void Copy_Click(object sender, RoutedEventArgs e)
        {
            var viewModel = (EddlOfflineTimeValueVariableViewModel)this.DataContext;
            viewModel.CopyLoadVariables2OfflineVariables();

            viewModel.PresetDragonXData();

        }

        /// <summary>
        /// PresetDragonXData runs on a task, with SyncDataSet held false while it runs; the
        /// continuation sets it back to true whether the task finished or threw. The catch sees
        /// only exceptions raised before the task starts, such as from the DataContext cast, and in
        /// that case runs the preset on the calling thread.
        /// </summary>
        private void ViewUserVariableValue_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                EddlOfflineTimeValueVariableViewModel viewModel = (EddlOfflineTimeValueVariableViewModel)this.DataContext;
                IOfflineCommunicateFunction mainFrameOffline = viewModel.MainFrame as IOfflineCommunicateFunction;
                 Task.Factory.StartNew(() =>
                {
                    mainFrameOffline.SyncDataSet = false;
                    viewModel.PresetDragonXData();
                }).ContinueWith((result) =>
                {
                    mainFrameOffline.SyncDataSet = true;
                });
            }
            catch (Exception)
            {
                EddlOfflineTimeValueVariableViewModel viewModel = (EddlOfflineTimeValueVariableViewModel)this.DataContext;
                viewModel.PresetDragonXData();

                IOfflineCommunicateFunction mainFrameOffline = viewModel.MainFrame as IOfflineCommunicateFunction;
                mainFrameOffline.SyncDataSet = true;
            }


        }
    }
}
