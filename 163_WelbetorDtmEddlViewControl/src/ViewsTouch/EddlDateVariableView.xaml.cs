using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

using Fdt.Dtm.Infrastructure;
using Welbetor.Dds.Hart;              // for IItemBaseInformation
using Fdt.Dtm.Infrastructure.UserInterface; // for IWpfEddlCommunicateFunction
using Welbetor.Dtm.EddlViewControl.ViewModelTouch;

namespace Welbetor.Dtm.EddlViewControl.ViewsTouch
{
    /// <summary>
    /// Class for Date EDDL Variable.
    /// </summary>
    public partial class EddlDateVariableView : UserControl
    {
        #region Contructor
        /// <summary>
        /// Initializes a new instance of the EddlDateVariableView class
        /// </summary>
        private EddlDateVariableView()
        {
            this.InitializeComponent();
        }
        #endregion

        #region Create
        /// <summary>
        /// Create the EddlDateVariableView instance
        /// </summary>
        /// <param name="mainFrame">mainFrame</param>
        /// <param name="_item">item</param>
        /// <param name="qual">qual</param>
        /// <returns>Returns a ContentControl object.</returns>
        public static ContentControl CreateInstance(IWpfEddlCommunicateFunction mainFrame,IItemBaseInformation _item, QualifierType qual)
        {
            // The constructor is private. Every instance comes from here with Qual set before
            // Create, and the view model set as DataContext afterwards.
            ContentControl item = new EddlDateVariableView();

            // Viewmodel≂öCreate
            EddlDateVariableViewModel viewmodel = (EddlDateVariableViewModel)EddlDateVariableViewModel.CreateInstance(_item);
            viewmodel.Qual = qual;

            // View Create
            viewmodel.Create(ref mainFrame, ref item);

            // View≈öViewmodel Associate
            item.DataContext = viewmodel;

            return item;
        }
        #endregion


        private void ViewVariableValue_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The check uses the view model's DisplayValue, not textBox.Text, so it relies on the
            // binding having already pushed the text.
            TextBox textBox = sender as TextBox;
            if (textBox != null)
            {
                // This cast uses "as" but is not null-checked, unlike the GotFocus handler below.
                EddlDateVariableViewModel viewmodel = this.DataContext as EddlDateVariableViewModel;

                // Check input data.
                viewmodel.CheckValidation(viewmodel.DisplayValue);

                // Post-edit actions run here only on a failed check, and the upload indicator is
                // hidden first.
                if (viewmodel.InputDataStatus != inputDataStates.None)
                {
                    viewmodel.RunningUpload = Visibility.Hidden;
                    viewmodel.ExecutePostEditActions();
                }
            }
        }

        /// <summary>
        /// Handles GotFocus event of ViewVariableValue control. 
        /// Execute preedit action of viewmodel corresponding to this control.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ViewVariableValue_GotFocus(object sender, RoutedEventArgs e)
        {
            // Pre-edit runs when the field gains focus, so it comes before any TextChanged check
            // from typing.
            EddlDateVariableViewModel viewmodel = this.DataContext as EddlDateVariableViewModel;

            if (viewmodel == null)
            {
                return;
            }

            // execute preedit
            viewmodel.ExecutePreEditActions();                
        }        
    }
}
