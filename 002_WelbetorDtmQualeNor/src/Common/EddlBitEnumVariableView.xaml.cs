/*
 * Editor for a bit-enumerated variable. CreateInstance pairs the control with its view model, and
 * a checkbox handler rebuilds the variable's value from whichever enum entries are checked. Each
 * entry is wrapped in SelectableObject so its checked state can notify bindings. The combined
 * number, a comma list of descriptions and a tooltip are written back to the view model, which
 * then validates the number.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
// For WPF
using Fdt.Dtm.Infrastructure;
using Fdt.Dtm.Infrastructure.UserInterface;
using Welbetor.Dds.Hart;
using Welbetor.Dtm.QualeNor.Common;

/*
 * +--------------------- ViewModel ---------------------+
 * |                                                     |
 * |  +-------------------- View -------------------+    |
 * |  |                                              |    |
 * |  +----------------------------------------------+    |
 * |                                                     |
 * +-----------------------------------------------------+
 */

namespace Welbetor.Dtm.QualeNor.Common
{
    public partial class EddlBitEnumVariableView : UserControl
    {
        private EddlBitEnumVariableView()
        {
            InitializeComponent();
        }

        public static ContentControl CreateInstance(IWpfEddlCommunicateFunction mainFrame, IItemBaseInformation _item, QualifierType qual)
        {
            ContentControl returnValue = new EddlBitEnumVariableView();

            EddlBitEnumVariableViewModel _bitEnumVariableViewModel;
            _bitEnumVariableViewModel = EddlBitEnumVariableViewModel.CreateInstance(_item) as EddlBitEnumVariableViewModel;
            _bitEnumVariableViewModel.Qual = qual;

            // Create runs before the view model becomes the DataContext, so bindings first see it
            // only after Create has run.
            _bitEnumVariableViewModel.Create(ref mainFrame, ref returnValue);

            returnValue.DataContext = _bitEnumVariableViewModel;

            return returnValue;
        }

        /// <summary>
        /// Wraps one list entry with a checked flag. Only IsSelected raises PropertyChanged, so
        /// later changes to ObjectData or IsEnabled do not reach bound views. The one-argument
        /// constructor leaves both flags false.
        /// </summary>
        public class SelectableObject<T> : INotifyPropertyChanged
        {
            private bool _isSelected;
            public bool IsSelected
            {
                get { return _isSelected; }
                set
                {
                    _isSelected = value;
                    OnPropertyChanged("IsSelected");
                }
            }

            public T ObjectData { get; set; }

            public bool IsEnabled { get; set; }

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

            public event PropertyChangedEventHandler PropertyChanged;

            protected void OnPropertyChanged(string propertyName)
            {
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        void OnCbObjectsSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var comboBoxSender = (ComboBox)sender;
            // Clearing the selection keeps the combo box from showing a chosen entry; which
            // entries are chosen is held in each item's IsSelected.
            comboBoxSender.SelectedItem = null;
        }

        void OnCbObjectCheckBoxChecked(object sender, RoutedEventArgs e)
        {
            var viewModel = this.DataContext as EddlBitEnumVariableViewModel;
            // Read-only variables keep their current value and texts untouched.
            if (viewModel.IsReadOnly)
            {
                return;
            }

            // The value is rebuilt from scratch on every check change, not adjusted by the single
            // toggled bit.
            viewModel.DisplayValueEnum = 0;
            // Each checked entry appends "desc, " here and "+desc" plus a newline to the tooltip,
            // and the trailing separators are trimmed afterwards. For example, entries A and B
            // give "A, B" and "+A", newline, "+B". With nothing checked, both texts are empty.
            StringBuilder sbDisplayValue = new StringBuilder();
            StringBuilder sbDisplayToolTip = new StringBuilder();

            // Every item in ViewEnumValue must be a SelectableObject of ENUM_VALUE, because the
            // foreach casts each one.
            foreach (SelectableObject<ENUM_VALUE> item in this.ViewEnumValue.Items)
            {
                if (item.IsSelected)
                {
                    sbDisplayValue.AppendFormat("{0}, ", item.ObjectData.desc);
                    // Bit values are OR-ed, so two entries sharing a bit count it once; e.g.
                    // checked values 1 and 4 give 5.
                    viewModel.DisplayValueEnum |= item.ObjectData.value;
                    sbDisplayToolTip.AppendFormat("+{0}\n", item.ObjectData.desc);
                }
            }

            ((EddlBitEnumVariableViewModel)this.DataContext).DisplayValue = sbDisplayValue.ToString().Trim().TrimEnd(',');
            ((EddlBitEnumVariableViewModel)this.DataContext).DisplayValueToolTip = sbDisplayToolTip.ToString().Trim().TrimEnd('\n');

            // Validation runs on the combined number, after both texts are updated.
            viewModel.CheckValidation(viewModel.DisplayValueEnum);
        }
    }
}
