using System;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.Windows;
using System.Windows.Controls;

using Fdt.Dtm.Infrastructure;
using Welbetor.Dds.Hart;              // for IItemBaseInformation
using Fdt.Dtm.Infrastructure.UserInterface; // for IWpfEddlCommunicateFunction
using Welbetor.Dtm.EddlViewControl.ViewModelTouch;
using Welbetor.Dtm.EddlViewControl.Controls;

namespace Welbetor.Dtm.EddlViewControl.ViewsTouch
{
    /// <summary>
    /// Class for BitEnumType EDDL Variable.
    /// </summary>
    public partial class EddlBitEnumVariableView : UserControl
    {
        /// <summary>
        /// This wraps one enum bit for the check box list. Only IsSelected raises PropertyChanged,
        /// so changes to ObjectData or IsEnabled do not refresh the bindings.
        /// </summary>
        public class SelectableObject<T> : System.ComponentModel.INotifyPropertyChanged
        {
            public SelectableObject(T objectData)
            {
                this.ObjectData = objectData;
            }

            public SelectableObject(T objectData, bool isSelected)
            {
                this.IsSelected = isSelected;
                this.ObjectData = objectData;
            }

            public SelectableObject(T objectData, bool isSelected, bool isEnabled)
            {
                this.IsSelected = isSelected;
                this.ObjectData = objectData;
                this.IsEnabled = isEnabled;
            }

            private bool _isSelected;
            public bool IsSelected
            {
                get
                {
                    return this._isSelected;
                }

                set
                {
                    this._isSelected = value;
                    this.OnPropertyChanged("IsSelected");
                }
            }

            public T ObjectData { get; set; }

            public bool IsEnabled { get; set; }

            public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

            protected void OnPropertyChanged(string propertyName)
            {
                System.ComponentModel.PropertyChangedEventHandler handler = this.PropertyChanged;
                if (handler != null)
                {
                    handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                }
            }

        }

        #region Contructor
        /// <summary>
        /// Initializes a new instance of the EddlBitEnumVariableView class
        /// </summary>
        private EddlBitEnumVariableView()
        {
            this.InitializeComponent();
        }
        #endregion

        #region Create
        /// <summary>
        /// Create the EddlBitEnumVariableView instance
        /// </summary>
        /// <param name="mainFrame">mainFrame</param>
        /// <param name="_item">item</param>
        /// <param name="qual">qual</param>
        /// <returns>Returns a ContentControl object.</returns>
        public static ContentControl CreateInstance(IWpfEddlCommunicateFunction mainFrame, IItemBaseInformation _item, QualifierType qual)
        {
            // The constructor is private, so CreateInstance is the only way to build this view. It
            // always attaches the view model as DataContext.
            ContentControl item = new EddlBitEnumVariableView();

            // Viewmodel≂öCreate
            EddlBitEnumVariableViewModel viewmodel = (EddlBitEnumVariableViewModel)EddlBitEnumVariableViewModel.CreateInstance(_item);
            // Qual is set before Create, so Create can see the qualifier when it builds the view.
            viewmodel.Qual = qual;

            // View Create
            viewmodel.Create(ref mainFrame, ref item);

            // View≈öViewmodel Associate
            item.DataContext = viewmodel;

            return item;
        }
        #endregion

        /// <summary>
        /// Handles SelectionChanged event of the combo box and clears its selection.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnCbObjectsSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cbObjects = (ComboBox)sender;
            // The selection is cleared on every change, so the combo box works only as a host for
            // the check boxes and never keeps a single chosen item.
            cbObjects.SelectedItem = null;
        }

        /// <summary>
        /// Handles the check box of an enum bit and updates the displayed value.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnCbObjectCheckBoxChecked(object sender, RoutedEventArgs e)
        {
            EddlBitEnumVariableViewModel viewmodel = (EddlBitEnumVariableViewModel)this.DataContext;
            // In read-only mode the check box state can still change, but the value and text are
            // not rebuilt.
            if (viewmodel.IsReadOnly)
            {
                return;
            }

            // The value is rebuilt from zero as the OR of the selected bit values. For example,
            // selected bits 0x01 and 0x04 give 5, and the text "A, C".
            viewmodel.DisplayValueEnum = 0;
            StringBuilder displayValueStrB = new StringBuilder();
            StringBuilder displayToolTipStrB = new StringBuilder();
            foreach (SelectableObject<ENUM_VALUE> enumValue in this.ViewEnumValue.Items)
            {
                if (enumValue.IsSelected)
                {
                    displayValueStrB.AppendFormat("{0}, ", enumValue.ObjectData.desc);
                    viewmodel.DisplayValueEnum |= enumValue.ObjectData.value;
                    displayToolTipStrB.AppendFormat("+{0}\n", enumValue.ObjectData.desc);
                }
            }

            // Update value displayed on textbox.
            ((EddlBitEnumVariableViewModel)this.DataContext).DisplayValue = displayValueStrB.ToString().Trim().TrimEnd(',');
            ((EddlBitEnumVariableViewModel)this.DataContext).DisplayValueToolTip = displayToolTipStrB.ToString().Trim().TrimEnd('\n');

            //// Check input data.
            viewmodel.CheckValidation(viewmodel.DisplayValueEnum);
            // Post-edit actions run here only when validation fails. The success path is left to
            // the view model.
            if (viewmodel.InputDataStatus != inputDataStates.None)
            {
                viewmodel.RunningUpload = Visibility.Hidden;
                viewmodel.ExecutePostEditActions();
            } 
        }

        private void ViewEnumValue_DropDownOpened(object sender, EventArgs e)
        {

            // The DataContext may not be set yet or may be of another type. In that case pre-edit
            // is skipped.
            EddlBitEnumVariableViewModel viewmodel = this.DataContext as EddlBitEnumVariableViewModel;

            if (viewmodel == null)
            {
                return;
            }

            // execute preedit 
            viewmodel.ExecutePreEditActions();

        }

    }
}
