/*
 * Code-behind for the offline editor of a numeric variable, built by CreateInstance in the same
 * way as the enum editor, with Qual and QualOffline both set from the qualifier. Each text change
 * stores the text in DisplayValueOffline and validates it without uploading; upload waits for
 * LostFocus or Copy. On LostFocus a background task clears SyncDataSet on the main frame, uploads
 * and refreshes. Its continuation retries both once on failure and always sets SyncDataSet back to
 * true.
 */
#pragma warning disable 1591

// The code of the checked-in src/EddlOfflineNumericVariableView.g.cs that the XAML compiler does not generate; the named elements, their events and
// InitializeComponent come from Views/EddlOfflineNumericVariableView.xaml, which is built in its place.

namespace Welbetor.Dtm.EddlViewControl {
    using System;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Controls;
    using EddlOfflineNumericVariableViewModel = Welbetor.Dtm.EddlViewControl.ViewModelTouch.EddlOfflineNumericVariableViewModel;

    /// <summary>
    /// EddlOfflineNumericVariableView
    /// </summary>
    public partial class EddlOfflineNumericVariableView : System.Windows.Controls.UserControl {

        /// <summary>
        /// EddlOfflineNumericVariableView
        /// </summary>
        public EddlOfflineNumericVariableView() {
            this.InitializeComponent();
        }
        
        public static ContentControl CreateInstance(Fdt.Dtm.Infrastructure.UserInterface.IWpfEddlCommunicateFunction mainFrame, Welbetor.Dds.Hart.IItemBaseInformation refItem, Welbetor.Dds.Hart.IItemBaseInformation editItem, Welbetor.Dds.Hart.QualifierType qual)
        {
            ContentControl content = new EddlOfflineNumericVariableView(); 

            var vm = (EddlOfflineNumericVariableViewModel)EddlOfflineNumericVariableViewModel.CreateInstance(refItem, editItem);
            vm.Qual = qual;
            vm.QualOffline = qual;
            vm.Create(ref mainFrame, ref content);
            content.DataContext = vm;
            return content;
        }
        
        /// <summary>
        /// Runs on every keystroke, so it only stores and checks the value; typing 12.5 validates
        /// 1, 12, 12. and 12.5 in turn.
        /// </summary>
        private void ViewVariableValue_TextChanged(object sender, TextChangedEventArgs e)
        {
            var txt = sender as TextBox;
            if (txt != null)
            {
                var viewModel = this.DataContext as EddlOfflineNumericVariableViewModel;
                //Offline Editでは、Inputがぶつからない為、UserVariableにいれる
                viewModel.DisplayValueOffline = txt.Text;
                viewModel.CheckValidation(viewModel.DisplayValueOffline);
            }
        }
        
        private void Copy_Click(object sender, RoutedEventArgs e)
        {
            var viewModel = (EddlOfflineNumericVariableViewModel)this.DataContext;

            viewModel.CopyLoadVariables2OfflineVariables();
            // The upload follows the copy at once, without the SyncDataSet handling that LostFocus
            // uses.
            viewModel.UploadDragonXData();
        }
        
        private void ViewUserVariableValue_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                var viewModel = (EddlOfflineNumericVariableViewModel)this.DataContext;
                var MainFrameOffline = viewModel.MainFrame as Fdt.Dtm.Infrastructure.IOfflineCommunicateFunction;
                // SyncDataSet stays false from the start of the task until the continuation's
                // finally, which covers the retry too.
                System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    MainFrameOffline.SyncDataSet = false;

                    viewModel.UploadDragonXData();
                    MainFrameOffline.RefreshEditBaseItem();

                }).ContinueWith(result =>
                {
                    try
                    {
                        // A faulted first attempt gets one retry of the same upload and refresh;
                        // nothing is retried after that.
                        if (result.Exception != null)
                        {
                            viewModel.UploadDragonXData();
                            MainFrameOffline.RefreshEditBaseItem();
                        }
                    }
                    finally
                    {
                        // Runs whether the task succeeded, the retry succeeded, or the retry
                        // threw.
                        MainFrameOffline.SyncDataSet = true;
                    }
                });
            }
            catch (Exception)
            {
                // If starting the task throws, the upload and refresh run directly on the UI
                // thread, and then SyncDataSet is set to true.
                var viewModel = (EddlOfflineNumericVariableViewModel)this.DataContext;
                viewModel.UploadDragonXData();
                var MainFrameOffline = viewModel.MainFrame as Fdt.Dtm.Infrastructure.IOfflineCommunicateFunction;
                MainFrameOffline.RefreshEditBaseItem();

                MainFrameOffline.SyncDataSet = true;
            }
        }

    }
}

#pragma warning restore 1591
