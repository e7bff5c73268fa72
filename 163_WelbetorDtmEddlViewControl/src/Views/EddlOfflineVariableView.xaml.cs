#pragma warning disable 1591

// The code of the checked-in src/EddlOfflineVariableView.g.cs that the XAML compiler does not generate; the named elements, their events and
// InitializeComponent come from Views/EddlOfflineVariableView.xaml, which is built in its place.

namespace Welbetor.Dtm.EddlViewControl {
    using System;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Controls;

    /// <summary>
    /// EddlOfflineVariableView
    /// </summary>
    public partial class EddlOfflineVariableView : System.Windows.Controls.UserControl {

        /// <summary>
        /// EddlOfflineVariableView
        /// </summary>
        public EddlOfflineVariableView() {
            this.InitializeComponent();
        }
        
        public static ContentControl CreateInstance(Fdt.Dtm.Infrastructure.UserInterface.IWpfEddlCommunicateFunction mainFrame, Welbetor.Dds.Hart.IItemBaseInformation refItem, Welbetor.Dds.Hart.IItemBaseInformation editItem, Welbetor.Dds.Hart.QualifierType qual) {
            ContentControl content = new EddlOfflineVariableView();

            var vm = (EddlOfflineVariableViewModelBase)EddlOfflineVariableViewModelBase.CreateInstance(refItem, editItem);
            vm.Qual = qual;
            vm.QualOffline = qual;
            vm.Create(ref mainFrame, ref content);
            content.DataContext = vm;
            return content;

        }
        
        private void ViewVariableValue_TextChanged(object sender, TextChangedEventArgs e)
        {

        }
        
        private void Copy_Click(object sender, RoutedEventArgs e)
        {
            var viewModel = (EddlOfflineVariableViewModelBase)this.DataContext;

            viewModel.CopyLoadVariables2OfflineVariables();
        }

    }
}

#pragma warning restore 1591
