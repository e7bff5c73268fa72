/*
 * Shows a bit-enumeration value as a drop-down of check boxes, one for each enumeration entry,
 * bound to an EddlBitEnumVariableViewModel. CreateInstance builds the view and its view model
 * together. The check-box handler rebuilds the bit mask, display text and tooltip from the items'
 * IsSelected flags, then passes the mask to the view model's validation. Opening the drop-down
 * runs the view model's pre-edit actions, and a mask that differs from the value read runs its
 * post-edit actions.
 */
using Fdt.Dtm.Infrastructure;
using Fdt.Dtm.Infrastructure.UserInterface;
using System;
using System.ComponentModel;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using Welbetor.Dds.Hart;

namespace Welbetor.Dtm.EddlViewControl
{
    /// <summary>
    /// EddlBitEnumVariableView.xaml の相互作用ロジック
    /// </summary>
    public partial class EddlBitEnumVariableView : UserControl
    {
        private EddlBitEnumVariableView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Qual is assigned before Create runs, and DataContext is assigned only after Create has
        /// filled BitEnumValues.
        /// </summary>
        public static ContentControl CreateInstance(IWpfEddlCommunicateFunction mainFrame, IItemBaseInformation _item, QualifierType qual)
        {
            ContentControl view = new EddlBitEnumVariableView();
            var viewModel = (EddlBitEnumVariableViewModel)EddlBitEnumVariableViewModel.CreateInstance(_item);
            viewModel.Qual = qual;
            viewModel.Create(ref mainFrame, ref view);
            //create data context
            view.DataContext = viewModel;
            return view;
        }

        /// <summary>
        /// Clears the combo box's selection after every change, so clicking an item never leaves a
        /// selected entry; the choice is held only in each item's check box.
        /// </summary>
        private void OnCbObjectsSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var cb = (ComboBox)sender;
            cb.SelectedItem = null;
        }

        /// <summary>
        /// Rebuilds the mask from zero by OR-ing the value of every checked item, and read-only
        /// views are left unchanged. Example: with entries 0x01 "Low" and 0x04 "High" checked,
        /// DisplayValueEnum becomes 5. The display text "Low, High, " loses its trailing space
        /// through Trim and its trailing comma through TrimEnd, giving "Low, High". The tooltip
        /// becomes "+Low" and "+High" on two lines.
        /// </summary>
        private void OnCbObjectCheckBoxChecked(object sender, RoutedEventArgs e)
        {
            var viewModel = (EddlBitEnumVariableViewModel)DataContext;
            if (viewModel.IsReadOnly)
            {
                return;
            }
            viewModel.DisplayValueEnum = 0;
            var displayString = new StringBuilder();
            var tooltipString = new StringBuilder();
            foreach (var cbo in ViewEnumValue.Items)
            {
                var cbobj = (SelectableObject<ENUM_VALUE>)cbo;
                if (cbobj.IsSelected)
                {
                    displayString.AppendFormat("{0}, ", cbobj.ObjectData.desc);
                    viewModel.DisplayValueEnum |= cbobj.ObjectData.value;
                    tooltipString.AppendFormat("+{0}\n", cbobj.ObjectData.desc);
                }
            }
            ((EddlBitEnumVariableViewModel)DataContext).DisplayValue = displayString.ToString().Trim().TrimEnd(',');
            ((EddlBitEnumVariableViewModel)DataContext).DisplayValueToolTip = tooltipString.ToString().Trim().TrimEnd('\n');
            // Post-edit actions run only when validation reports a status other than None, meaning
            // the mask differs from the value last read.
            viewModel.CheckValidation(viewModel.DisplayValueEnum);
            if (viewModel.InputDataStatus != inputDataStates.None)
            {
                viewModel.RunningUpload = Visibility.Hidden;
                viewModel.ExecutePostEditActions();
            }
        }

        /// <summary>
        /// Wraps one list entry with a selection flag for the check-box binding. Only IsSelected
        /// raises PropertyChanged, so changes made to ObjectData or IsEnabled after construction
        /// are not pushed to the view.
        /// </summary>
        public class SelectableObject<T> : INotifyPropertyChanged
        {
            public SelectableObject(T objectData)
            {
                ObjectData = objectData;
            }

            public SelectableObject(T objectData, bool isSelected)
            {
                IsSelected = isSelected;
                ObjectData = objectData;
            }

            public SelectableObject(T objectData, bool isSelected, bool isEnabled)
            {
                IsSelected = isSelected;
                ObjectData = objectData;
                IsEnabled = isEnabled;
            }

            private bool _isSelected;
            public bool IsSelected
            {
                get { return _isSelected; }
                set { _isSelected = value; OnPropertyChanged("IsSelected"); }
            }

            public T ObjectData { get; set; }
            public bool IsEnabled { get; set; }

            /// <summary>
            /// Implementation of INotifyPropertyChanged interface
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged;

            protected void OnPropertyChanged(String propertyName)
            {
                var handler = PropertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        private void ViewEnumValue_DropDownOpened(object sender, EventArgs e)
        {
            var viewModel = this.DataContext as EddlBitEnumVariableViewModel;
            if (viewModel != null)
            {
                viewModel.ExecutePreEditActions();
            }
        }
    }
}
