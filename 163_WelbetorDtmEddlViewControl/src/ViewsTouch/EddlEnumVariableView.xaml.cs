using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Xml.Serialization;

using Fdt.Dtm.Infrastructure;
using Welbetor.Dds.Hart;              // for IItemBaseInformation
using Fdt.Dtm.Infrastructure.UserInterface; // for IWpfEddlCommunicateFunction
using Welbetor.Dtm.EddlViewControl.ViewModelTouch;


namespace Welbetor.Dtm.EddlViewControl.ViewsTouch
{
    /// <summary>
    /// Class for EnumType EDDL Variable.
    /// </summary>
    public partial class EddlEnumVariableView : UserControl
    {

        #region Contructor
        /// <summary>
        /// Initializes a new instance of the EddlEnumVariableView class
        /// </summary>
        private EddlEnumVariableView()
        {
            this.InitializeComponent();
            // Marking wheel events as handled stops the wheel from changing the selection, so a
            // value can change only through a deliberate pick.
            this.combobox.PreviewMouseWheel += (sender, e) => e.Handled = true;
        }
        #endregion

        #region Create
        /// <summary>
        /// Create the EddlEnumVariableView instance
        /// </summary>
        /// <param name="mainFrame">mainFrame</param>
        /// <param name="_item">item</param>
        /// <param name="qual">qual</param>
        /// <returns>Returns a ContentControl object.</returns>
        public static ContentControl CreateInstance(IWpfEddlCommunicateFunction mainFrame, IItemBaseInformation _item, QualifierType qual)
        {
            // The constructor is private. Every instance comes from here with Qual set before
            // Create, and the view model set as DataContext afterwards.
            ContentControl item = new EddlEnumVariableView();

            // Viewmodel≂öCreate
            EddlEnumVariableViewModel viewmodel = (EddlEnumVariableViewModel)EddlEnumVariableViewModel.CreateInstance(_item);
            viewmodel.Qual = qual;

            // View Create
            viewmodel.Create(ref mainFrame, ref item);

            // View≈öViewmodel Associate
            item.DataContext = viewmodel;

            return item;
        }
        #endregion


        /// <summary>
        /// Handles SelectionChanged event of ComboBox control.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ViewEnumValue_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            if (cb != null)
            {
                // A null selection can occur when the items are reset. It is ignored, so no check
                // runs for it.
                if(cb.SelectedItem != null)
                {
                    // The selected item must be an ENUM_VALUE, or this cast throws.
                    uint outputValue = ((ENUM_VALUE)cb.SelectedItem).value;

                    // Check input data.
                    EddlEnumVariableViewModel viewmodel = (EddlEnumVariableViewModel)this.DataContext;
                    viewmodel.CheckValidation(outputValue);
                    
                    // Execute postedit        
                    if (viewmodel.InputDataStatus != inputDataStates.None)
                    {
                        // Post-edit actions run only when the check does not succeed.
                        viewmodel.RunningUpload = Visibility.Hidden;
                        viewmodel.ExecutePostEditActions();
                    }
                }
            }
        }

        /// <summary>
        /// Handles DropDownOpened event of ComboBox control. 
        /// Execute preedit action of viewmodel corresponding to this control.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ViewEnumValue_DropDownOpened(object sender, EventArgs e)
        {
            // Pre-edit runs when the list opens, which is before any SelectionChanged check.
            EddlEnumVariableViewModel viewmodel = this.DataContext as EddlEnumVariableViewModel;

            if (viewmodel == null)
            {
                return;
            }

            // execute preedit
            viewmodel.ExecutePreEditActions();
        }
    }
}
