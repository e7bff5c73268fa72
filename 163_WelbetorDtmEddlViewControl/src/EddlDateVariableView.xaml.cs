/*
 * Shows a date variable in a text box bound to an EddlDateVariableViewModel. Focusing the box runs
 * the view model's pre-edit actions. Every text change revalidates the value and runs the
 * post-edit actions whenever validation reports a status other than None.
 */
using Fdt.Dtm.Infrastructure;
using Fdt.Dtm.Infrastructure.UserInterface;
using System;
using System.Windows;
using System.Windows.Controls;
using Welbetor.Dds.Hart;
using ValueType = Welbetor.Dds.Hart.ValueType;

namespace Welbetor.Dtm.EddlViewControl
{
    /// <summary>
    /// EddlDateVariableView.xaml の相互作用ロジック
    /// </summary>
    public partial class EddlDateVariableView : UserControl
    {
        private EddlDateVariableView()
        {
            InitializeComponent();
        }

        public static ContentControl CreateInstance(IWpfEddlCommunicateFunction mainFrame, IItemBaseInformation _item, QualifierType qual)
        {
            ContentControl view = new EddlDateVariableView();
            var viewModel = (EddlDateVariableViewModel)EddlDateVariableViewModel.CreateInstance(_item);
            viewModel.Qual = qual;
            viewModel.Create(ref mainFrame, ref view);
            //create data context
            view.DataContext = viewModel;
            return view;
        }

        /// <summary>
        /// Validation reads the view model's DisplayValue, not the TextBox text, so it depends on
        /// DisplayValue already holding the new text when this handler runs.
        /// </summary>
        private void ViewVariableValue_TextChanged(object sender, TextChangedEventArgs e)
        {
            var obj = sender as TextBox;
            if (obj != null)
            {
                var viewModel = this.DataContext as EddlDateVariableViewModel;
                viewModel.CheckValidation(viewModel.DisplayValue);
                if (viewModel.InputDataStatus != inputDataStates.None)
                {
                    viewModel.RunningUpload = Visibility.Hidden;
                    viewModel.ExecutePostEditActions();
                }
            }
        }
        /// <summary>
        /// Pre-edit actions run on each focus, before any typing.
        /// </summary>
        private void ViewVariableValue_GotFocus(object sender, RoutedEventArgs e)
        {
            var viewModel = this.DataContext as EddlDateVariableViewModel;
            if (viewModel != null)
            {
                viewModel.ExecutePreEditActions();
            }
        }
    }
}
