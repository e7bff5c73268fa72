/*
 * Code-behind for the offline editor of an enumerated variable. CreateInstance builds the view and
 * its view model from a reference item and an edit item, puts the qualifier into both Qual and
 * QualOffline, calls Create with the main frame and view, and only then sets DataContext. Picking
 * a combo box entry stores and validates its value, calls UploadDragonXData and refreshes the
 * edited item on a background task; picking the first entry calls InputNoneStatus instead. Copy
 * copies the loaded values into the offline values and uploads them.
 */
#pragma warning disable 1591

// The code of the checked-in src/EddlOfflineEnumVariableView.g.cs that the XAML compiler does not generate; the named elements, their events and
// InitializeComponent come from Views/EddlOfflineEnumVariableView.xaml, which is built in its place.

namespace Welbetor.Dtm.EddlViewControl {
    using System;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Controls;

    /// <summary>
    /// EddlOfflineEnumVariableView
    /// </summary>
    public partial class EddlOfflineEnumVariableView : System.Windows.Controls.UserControl {

        /// <summary>
        /// EddlOfflineEnumVariableView
        /// </summary>
        public EddlOfflineEnumVariableView() {
            this.InitializeComponent();
        }
        
        public static ContentControl CreateInstance(Fdt.Dtm.Infrastructure.UserInterface.IWpfEddlCommunicateFunction mainFrame, Welbetor.Dds.Hart.IItemBaseInformation refItem, Welbetor.Dds.Hart.IItemBaseInformation editItem, Welbetor.Dds.Hart.QualifierType qual)
        {
            ContentControl content = new EddlOfflineEnumVariableView();

            var vm = (EddlOfflineEnumVariableViewModel)EddlOfflineEnumVariableViewModel.CreateInstance(refItem, editItem);
            vm.Qual = qual;
            vm.QualOffline = qual;
            vm.Create(ref mainFrame, ref content);
            content.DataContext = vm;
            return content;
        }
        private void ViewEnumValue_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var cbx = sender as ComboBox;
            // Index 0 takes the branch below; any other selected entry is a value to store, e.g.
            // the entry at index 2 stores its own value field.
            if (cbx != null && cbx.SelectedItem != null && cbx.SelectedIndex != 0)
            {
                var selectedItem = (ENUM_VALUE)cbx.SelectedItem;
                
                var viewModel = (EddlOfflineEnumVariableViewModel)this.DataContext;

                // Offline Editでは、Inputがぶつからない為、UserVariableにいれる
                viewModel.DisplayValueEnumOffline = selectedItem.value;
                viewModel.CheckValidation(viewModel.DisplayValueEnumOffline);
                viewModel.UploadDragonXData();

                    var MainFrameOffline = viewModel.MainFrame as Fdt.Dtm.Infrastructure.IOfflineCommunicateFunction;
                    // The refresh runs on a pool thread, so the handler returns before it ends.
                    System.Threading.Tasks.Task.Factory.StartNew(() =>
                    {
                        // An entry whose value is UInt32.MaxValue is still stored and uploaded,
                        // but it gets no refresh.
                        if (selectedItem.value != UInt32.MaxValue)
                        {
                            MainFrameOffline.RefreshEditBaseItem();
                        }
                    }).ContinueWith(result =>
                    {
                    });
            }
            else if(cbx != null && cbx.SelectedItem != null && cbx.SelectedIndex == 0) 
            {
               var viewModel = (EddlOfflineEnumVariableViewModel)this.DataContext;
               viewModel.InputNoneStatus();
            }
        }
        
        private void Copy_Click(object sender, RoutedEventArgs e)
        {
            var viewModel = (EddlOfflineEnumVariableViewModel)this.DataContext;
            // The copy comes before the upload, so the upload sends the copied values.
            viewModel.CopyLoadVariables2OfflineVariables();
            viewModel.UploadDragonXData();
        }

    }
}

#pragma warning restore 1591
