/*
 * Builds the touch view for a time-value variable with the same steps as the string view. When the
 * text changes, the view model validates its DisplayValue; any status other than None hides the
 * upload indicator. This handler does not run post-edit actions. Gaining focus runs the pre-edit
 * actions on the view model.
 */
using System.Windows.Controls;
using System.Windows;
using Welbetor.Dds.Hart;

namespace Welbetor.Dtm.EddlViewControl.ViewsTouch
{
    /// <summary>
    /// EddlTimeValueVariableView.xaml の相互作用ロジック
    /// </summary>
    public partial class EddlTimeValueVariableView : UserControl
    {
        /// <summary>
        /// The private constructor means instances come only from CreateInstance, which also sets
        /// up the view model.
        /// </summary>
        private EddlTimeValueVariableView()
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
            ContentControl boxOpened = new EddlTimeValueVariableView();

            // Initialize ViewModel.
            var viewModel = (ViewModelTouch.EddlTimeValueVariableViewModel)ViewModelTouch.EddlTimeValueVariableViewModel.CreateInstance(_item);
            viewModel.Qual = qual;
            // Qual is set before Create, and DataContext is set only after Create returns.
            viewModel.Create(ref mainFrame, ref boxOpened);

            boxOpened.DataContext = viewModel;
            return boxOpened;
        }


        private void ViewVariableValue_TextChanged(object sender, TextChangedEventArgs e)
        {
            var txt = sender as TextBox;
            if (txt != null)
            {
                var viewModel = this.DataContext as ViewModelTouch.EddlTimeValueVariableViewModel;
                // Validation reads the view model's DisplayValue, not the sender's text, and
                // writes its result to InputDataStatus.
                viewModel.CheckValidation(viewModel.DisplayValue);
                if (viewModel.InputDataStatus != inputDataStates.None)
                {
                    // Only the upload indicator changes here; nothing else happens after the edit.
                    viewModel.RunningUpload = Visibility.Hidden;
                }
            }
        }

        private void ViewVariableValue_GotFocus(object sender, RoutedEventArgs e)
        {
            var viewModel = this.DataContext as ViewModelTouch.EddlTimeValueVariableViewModel;
            // The handler does nothing when DataContext is not an EddlTimeValueVariableViewModel.
            if (viewModel == null)
                return; // do nothing.

            viewModel.ExecutePreEditActions();
        }

    }
}
