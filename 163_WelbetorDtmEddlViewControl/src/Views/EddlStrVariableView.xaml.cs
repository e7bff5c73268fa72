/*
 * Code-behind for the online string editor. The constructor is private, so CreateInstance is the
 * only way to build it; it takes one item and sets only Qual. Focus runs the view model's pre-edit
 * actions. Each text change validates and, unless the input status is None, runs the post-edit
 * actions.
 */
#pragma warning disable 1591

// The code of the checked-in src/EddlStrVariableView.g.cs that the XAML compiler does not generate; the named elements, their events and
// InitializeComponent come from Views/EddlStrVariableView.xaml, which is built in its place.

namespace Welbetor.Dtm.EddlViewControl {
    using System;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Controls;

    /// <summary>
    /// EddlStrVariableView
    /// </summary>
    public partial class EddlStrVariableView : System.Windows.Controls.UserControl {

        /// <summary>
        /// EddlStrVariableView
        /// </summary>
        private EddlStrVariableView() {
            this.InitializeComponent();
        }
        
        public static ContentControl CreateInstance(Fdt.Dtm.Infrastructure.UserInterface.IWpfEddlCommunicateFunction mainFrame, Welbetor.Dds.Hart.IItemBaseInformation _item, Welbetor.Dds.Hart.QualifierType qual) {
            ContentControl content = new EddlStrVariableView();

            var vm = (EddlStrVariableViewModel)EddlStrVariableViewModel.CreateInstance(_item);
            vm.Qual = qual;
            vm.Create(ref mainFrame, ref content);
            content.DataContext = vm;
            return content;
        }
        
        private void ViewVariableValue_TextChanged(object sender, TextChangedEventArgs e)
        {
            var txt = sender as TextBox;
            if(txt != null)
            {
                var viewModel = this.DataContext as EddlStrVariableViewModel;
                // Validates the view model's DisplayValue, not txt.Text, so it checks the
                // property's current value rather than the text in the box.
                viewModel.CheckValidation(viewModel.DisplayValue);
                // With status None nothing more happens; any other status hides RunningUpload and
                // runs the post-edit actions.
                if (viewModel.InputDataStatus != inputDataStates.None)
                {
                    viewModel.RunningUpload = Visibility.Hidden;
                    viewModel.ExecutePostEditActions();
                }
            }
        }
        
        private void ViewVariableValue_GotFocus(object sender, RoutedEventArgs e)
        {
            var viewModel = this.DataContext as EddlStrVariableViewModel;
            // Returns quietly when DataContext is not this view model type.
            if (viewModel == null)
            {
                return;
            }
            viewModel.ExecutePreEditActions();

        }

    }
}

#pragma warning restore 1591
