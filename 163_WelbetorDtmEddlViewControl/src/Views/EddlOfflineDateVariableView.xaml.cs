/*
 * Edits a date variable offline. CreateInstance builds the view and its view model, passes the
 * same qualifier to both the online and offline qualifier properties, lets the view model attach
 * to the main frame, and returns the content with the view model as its DataContext. Typing stores
 * the text as the offline display value and validates it. Copy moves the loaded values into the
 * offline values and uploads them. Leaving the edit box uploads and refreshes the frame's edit
 * item on a background task, with the frame's SyncDataSet held false while that runs.
 */
#pragma warning disable 1591

// The code of the checked-in src/Views/EddlOfflineDateVariableView.g.cs that the XAML compiler does not generate; the named elements, their events and
// InitializeComponent come from Views/EddlOfflineDateVariableView.xaml, which is built in its place.

namespace Welbetor.Dtm.EddlViewControl.Views {
    using System;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Controls;

    /// <summary>
    /// EddlOfflineDateVariableView
    /// </summary>
    public partial class EddlOfflineDateVariableView : System.Windows.Controls.UserControl {

        /// <summary>
        /// EddlOfflineDateVariableView
        /// </summary>
        public EddlOfflineDateVariableView() {
            this.InitializeComponent();
        }
        
        public static ContentControl CreateInstance(Fdt.Dtm.Infrastructure.UserInterface.IWpfEddlCommunicateFunction mainFrame, Welbetor.Dds.Hart.IItemBaseInformation refItem, Welbetor.Dds.Hart.IItemBaseInformation editItem, Welbetor.Dds.Hart.QualifierType qual) {
            ContentControl content = new EddlOfflineDateVariableView();

            var vm = (EddlOfflineDateVariableViewModel)EddlOfflineDateVariableViewModel.CreateInstance(refItem, editItem);
            vm.Qual = qual;
            vm.QualOffline = qual;
            // Create gets mainFrame and content by ref, so it may replace either; the DataContext
            // is set on the content as it stands after the call, and that is what is returned.
            vm.Create(ref mainFrame, ref content);
            content.DataContext = vm;
            return content;
        }
        
        private void ViewVariableValue_TextChanged(object sender, TextChangedEventArgs e)
        {
            var txt = sender as TextBox;
            if (txt != null)
            {
                var viewModel = this.DataContext as EddlOfflineDateVariableViewModel;
                //Offline Editでは、Inputがぶつからない為、UserVariableにいれる
                viewModel.DisplayValueOffline = txt.Text;
                viewModel.CheckValidation(viewModel.DisplayValueOffline);
            }
        }
        
        private void Copy_Click(object sender, RoutedEventArgs e)
        {
            var viewModel = (EddlOfflineDateVariableViewModel)this.DataContext;

            // The copy must come first so that the upload sends the copied values.
            viewModel.CopyLoadVariables2OfflineVariables();
            viewModel.UploadDragonXData();
        }
        
        private void ViewUserVariableValue_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                var viewModel = (EddlOfflineDateVariableViewModel)this.DataContext;
                var MainFrameOffline = viewModel.MainFrame as Fdt.Dtm.Infrastructure.IOfflineCommunicateFunction;
                System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    // The continuation's finally sets this back to true whether the task ran to
                    // completion or faulted.
                    MainFrameOffline.SyncDataSet = false;

                    viewModel.UploadDragonXData();
                    MainFrameOffline.RefreshEditBaseItem();

                }).ContinueWith(result =>
                {
                    try
                    {
                        // A faulted task gets one more upload and refresh; because this is inside
                        // the try, SyncDataSet is still reset if that retry throws.
                        if (result.Exception != null)
                        {
                            viewModel.UploadDragonXData();
                            MainFrameOffline.RefreshEditBaseItem();
                        }
                    }
                    finally
                    {
                        MainFrameOffline.SyncDataSet = true;
                    }
                });
            }
            catch (Exception)
            {
                // Runs only if reading the view model or starting the task throws; the upload and
                // refresh then run directly on this thread.
                var viewModel = (EddlOfflineDateVariableViewModel)this.DataContext;
                viewModel.UploadDragonXData();
                var MainFrameOffline = viewModel.MainFrame as Fdt.Dtm.Infrastructure.IOfflineCommunicateFunction;
                MainFrameOffline.RefreshEditBaseItem();

                MainFrameOffline.SyncDataSet = true;
            }
        }

    }
}

#pragma warning restore 1591
