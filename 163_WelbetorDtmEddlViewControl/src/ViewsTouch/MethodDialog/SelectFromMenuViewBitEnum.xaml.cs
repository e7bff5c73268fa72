/*
 * Lets the user pick several bit-enumeration entries at once during method execution. Create binds
 * a SelectFromMenuBitEnumViewModel and keeps the bit values, check-box events add or subtract each
 * entry's bit in Answer, and GetResult returns that accumulated mask.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using Welbetor.Dtm.EddlViewControl.MethodDialog;
using System.Diagnostics;
using System;
using System.Linq;

namespace Welbetor.Dtm.EddlViewControl.ViewsTouch.MethodDialog
{
    /// <summary>
    /// Interaction logic for SelectFromMenuViewBitEnum.xaml
    /// </summary>
    public partial class SelectFromMenuViewBitEnum : UserControl, IMethodManager
    {
        protected SelectFromMenuBitEnumViewModel viewModel = new SelectFromMenuBitEnumViewModel();
        /// <summary>
        /// Bit values matched to the view model's SelectList by index, so this array must be at
        /// least as long as that list.
        /// </summary>
        private uint[] bitEnums;

        public SelectFromMenuViewBitEnum()
        {
            this.InitializeComponent();
        }

        public void Create(string title, string prompt, string[] selectList, uint[] _bitEnums, uint ans)
        {
            this.viewModel.Create(title, prompt, selectList, _bitEnums, ans);
            System.Diagnostics.Debug.Assert(DataContext == null);
            this.DataContext = this.viewModel;
            bitEnums = _bitEnums;
        }

        public object GetResult()
        {
            return viewModel.Answer;
        }

        public void SetInitialFocus()
        {
            this.ListValue.IsEnabled = true;
            this.ListValue.Focusable = true;
            this.ListValue.Focus();
            this.ListValue.UpdateLayout();
            System.Windows.Input.Keyboard.Focus(ListValue);
        }

        private void ListValue_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (ListValue.SelectedValue != null)
            {
                this.viewModel.Answer = Convert.ToUInt32(ListValue.SelectedValue);
            }
        }

        private void OnCbObjectsSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cb = (ComboBox)sender; 
            // Clearing the selection keeps the combo box from holding a chosen row; choices are
            // recorded through the check boxes instead.
            cb.SelectedItem = null;            
        }

        private void OnCbObjectCheckBoxChecked(object sender, RoutedEventArgs e)
        {
            // Handles checking and unchecking alike: every SelectList entry whose ItemName equals
            // the check box's Content gets its bit added or removed. With bits {1,2,4} and Answer
            // 0, checking the second then the third item gives 2 then 6, and unchecking the second
            // gives 4.
            for (int intCount = 0; intCount < viewModel.SelectList.Count(); intCount++)
            {
                CheckBox chechbox = (CheckBox)sender;

                SelectFromMenuBitEnumViewModel.BitEnumSelectItem item = viewModel.SelectList[intCount];

                if (item.ItemName == (string)chechbox.Content)
                {
                    if( chechbox.IsChecked == true )
                        viewModel.Answer += bitEnums[intCount];
                    else
                        viewModel.Answer -= bitEnums[intCount];
                }
            }          
        }
    }
}
