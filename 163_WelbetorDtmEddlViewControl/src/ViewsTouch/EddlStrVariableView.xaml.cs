/*
 * Builds the touch view for a string variable and ties it to its view model. CreateInstance makes
 * the control, builds the view model from the item, sets its qualifier, passes it the main frame
 * and the control, and then makes it the DataContext. When the text changes, the view model
 * validates its DisplayValue; any status other than None hides the upload indicator and runs the
 * post-edit actions. Gaining focus runs the pre-edit actions.
 */
using System.Windows.Controls;
using System.Windows;
using Welbetor.Dds.Hart;

namespace Welbetor.Dtm.EddlViewControl.ViewsTouch
{
    /// <summary>
    /// EddlStrVariableView.xaml の相互作用ロジック
    /// </summary>
    public partial class EddlStrVariableView : UserControl
    {
        /// <summary>
        /// The constructor has no access modifier, so it is private and instances come only from
        /// CreateInstance.
        /// </summary>
        EddlStrVariableView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Create instance.
        /// </summary>
        /// <param name="mainFrame">Object of mainFrame.</param>
        /// <param name="_item">A variable for hart device item base information.</param>
        /// <param name="qual">A qualifier type of data.</param>
        /// <returns></returns>
        public static ContentControl CreateInstance(Fdt.Dtm.Infrastructure.UserInterface.IWpfEddlCommunicateFunction mainFrame, IItemBaseInformation _item, QualifierType qual)
        {
            ContentControl boxOpened = new EddlStrVariableView();

            // Initialize ViewModel.
            var viewModel = (ViewModelTouch.EddlStrVariableViewModel)ViewModelTouch.EddlStrVariableViewModel.CreateInstance(_item);
            viewModel.Qual = qual;
            // Qual is assigned first, so it is already set when Create runs with the main frame
            // and the new control.
            viewModel.Create(ref mainFrame, ref boxOpened);

            // Both handlers below read DataContext as this view model type, so this assignment
            // links the events to the view model.
            boxOpened.DataContext = viewModel;
            return boxOpened;
        }


        private void ViewVariableValue_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox txt = sender as TextBox;
            if (txt != null)
            {
                var viewModel = this.DataContext as ViewModelTouch.EddlStrVariableViewModel;
                // The view model validates its own DisplayValue, not txt.Text, and records the
                // result in InputDataStatus.
                viewModel.CheckValidation(viewModel.DisplayValue);
                // A None status leaves the indicator and the post-edit actions untouched.
                if (viewModel.InputDataStatus != inputDataStates.None)
                {
                    viewModel.RunningUpload = Visibility.Hidden;
                    viewModel.ExecutePostEditActions();
                }
            }
        }

        private void ViewVariableValue_GotFocus(object sender, RoutedEventArgs e)
        {
            var viewModel = this.DataContext as ViewModelTouch.EddlStrVariableViewModel;
            // The handler returns without action if DataContext is missing or is not this view
            // model type.
            if (viewModel == null)
                return; // do nothing.

            viewModel.ExecutePreEditActions();
        }

    }
}
