/*
 * Code-behind for the offline editor of a string variable; it mirrors the numeric editor and
 * differs only in its view model type. CreateInstance sets Qual and QualOffline from the same
 * qualifier and calls Create before DataContext is set. Typing stores the text in
 * DisplayValueOffline and validates it, with no upload. Leaving the text box uploads and refreshes
 * on a background task while the main frame's SyncDataSet is false; a failed task is retried once,
 * and the flag is always restored.
 */
#pragma warning disable 1591

// The code of the checked-in src/EddlOfflineStrVariableView.g.cs that the XAML compiler does not generate; the named elements, their events and
// InitializeComponent come from Views/EddlOfflineStrVariableView.xaml, which is built in its place.

namespace Welbetor.Dtm.EddlViewControl {
    using System;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Controls;
    using EddlOfflineStrVariableViewModel = Welbetor.Dtm.EddlViewControl.ViewModelTouch.EddlOfflineStrVariableViewModel;

    /// <summary>
    /// EddlOfflineStrVariableView
    /// </summary>
    public partial class EddlOfflineStrVariableView : System.Windows.Controls.UserControl {

        /// <summary>
        /// EddlOfflineStrVariableView
        /// </summary>
        public EddlOfflineStrVariableView() {
            this.InitializeComponent();
        }
        
        public static ContentControl CreateInstance(Fdt.Dtm.Infrastructure.UserInterface.IWpfEddlCommunicateFunction mainFrame, Welbetor.Dds.Hart.IItemBaseInformation refItem, Welbetor.Dds.Hart.IItemBaseInformation editItem, Welbetor.Dds.Hart.QualifierType qual)
        {
            ContentControl content = new EddlOfflineStrVariableView();

            var vm = (EddlOfflineStrVariableViewModel)EddlOfflineStrVariableViewModel.CreateInstance(refItem, editItem);
            // Both qualifiers take the same value here; the online string view sets only Qual.
            vm.Qual = qual;
            vm.QualOffline = qual;
            vm.Create(ref mainFrame, ref content);
            content.DataContext = vm;
            return content;
        }
        
        /// <summary>
        /// Runs on each keystroke: typing "ab" validates "a" and then "ab", and neither is uploaded
        /// until focus leaves or Copy is clicked.
        /// </summary>
        private void ViewVariableValue_TextChanged(object sender, TextChangedEventArgs e)
        {
            var txt = sender as TextBox;
            if(txt != null)
            {
                var viewModel = this.DataContext as EddlOfflineStrVariableViewModel;
                //Offline Editでは、Inputがぶつからない為、UserVariableにいれる
                viewModel.DisplayValueOffline = txt.Text;
                viewModel.CheckValidation(viewModel.DisplayValueOffline);
            }
        }
        
        private void Copy_Click(object sender, RoutedEventArgs e)
        {
            var viewModel = (EddlOfflineStrVariableViewModel)this.DataContext;

            viewModel.CopyLoadVariables2OfflineVariables();
            // The copied values are uploaded straight away.
            viewModel.UploadDragonXData();
        }
        
        private void ViewUserVariableValue_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                var viewModel = (EddlOfflineStrVariableViewModel)this.DataContext;
                var MainFrameOffline = viewModel.MainFrame as Fdt.Dtm.Infrastructure.IOfflineCommunicateFunction;
                // SyncDataSet is lowered inside the task, so it only changes once the task starts
                // on a pool thread.
                System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    MainFrameOffline.SyncDataSet = false;

                    viewModel.UploadDragonXData();
                    MainFrameOffline.RefreshEditBaseItem();

                }).ContinueWith(result =>
                {
                    try
                    {
                        // A fault gets one retry; a second failure is left to the finally below.
                        if (result.Exception != null)
                        {
                            viewModel.UploadDragonXData();
                            MainFrameOffline.RefreshEditBaseItem();
                        }
                    }
                    finally
                    {
                        // Restored on every path through the continuation.
                        MainFrameOffline.SyncDataSet = true;
                    }
                });
            }
            catch(Exception)
            {
                // Fallback when starting the task throws: the upload and refresh run
                // synchronously, and then SyncDataSet is set to true.
                var viewModel = (EddlOfflineStrVariableViewModel)this.DataContext;
                viewModel.UploadDragonXData();
                var MainFrameOffline = viewModel.MainFrame as Fdt.Dtm.Infrastructure.IOfflineCommunicateFunction;
                MainFrameOffline.RefreshEditBaseItem();

                MainFrameOffline.SyncDataSet = true;
            }
        }

    }
}

#pragma warning restore 1591
