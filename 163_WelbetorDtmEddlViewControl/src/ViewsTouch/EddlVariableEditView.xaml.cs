/*
 * Edit panel for a single variable's view model, which holds two copies of the value:
 * EditingValue/EditingValueEnum and DisplayValue/DisplayValueEnum. For ordinary variables the user
 * edits EditingValue, and OK copies it into DisplayValue once validation passes. Bit-enum check
 * boxes write DisplayValueEnum directly, so OK copies the other way and Cancel restores from
 * EditingValue. Validation leaves its text in the view model's ErrorMessage, which is shown in
 * errExpander, and each handler recomputes whether editbthok is enabled.
 * EddlVariableEditViewManager is a static event relay for buttons that request an edit view.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Welbetor.Dtm.EddlViewControl.ViewModelTouch;

namespace Welbetor.Dtm.EddlViewControl.ViewsTouch
{
    public partial class EddlVariableEditView : UserControl
    {
        /// <summary>
        /// Set by Initialize; it stays null until then, and every call site checks for null, so OK
        /// and Cancel then just skip closing.
        /// </summary>
        private Action OnClose;

        public EddlVariableEditView()
        {
            InitializeComponent();
        }

        public void Initialize(Action onClose)
        {
            this.OnClose = onClose;
        }

        private void editbthok_Click(object sender, RoutedEventArgs e)
        {
            // Bit-enum check boxes write into DisplayValueEnum as they change, so here the display
            // copy is the pending edit: it is validated and then committed into the editing copy.
            if ((((Button)sender).DataContext is EddlBitEnumVariableViewModel) || (((Button)sender).DataContext is EddlOfflineBitEnumVariableViewModel))
            {
                EddlVariableViewModelBase variable = ((Button)sender).DataContext as EddlVariableViewModelBase;

                variable.CheckValidation(variable.DisplayValueEnum);

                if (!string.IsNullOrEmpty(variable.ErrorMessage))
                {
                    this.errMessage.Text = variable.ErrorMessage;
                    this.errExpander.Visibility = Visibility.Visible;
                    return;
                }

                // Committing into EditingValue makes it the point a later Cancel restores to.
                variable.EditingValue = variable.DisplayValue;
                variable.EditingValueEnum = variable.DisplayValueEnum;

                this.errExpander.Visibility = Visibility.Collapsed;

                if (this.OnClose != null)
                {
                    this.OnClose();
                }
            }
            else
            {
                // Other variables keep the pending edit in EditingValue; it is validated and only
                // copied into DisplayValue when no error is reported.
                EddlVariableViewModelBase variable = ((Button)sender).DataContext as EddlVariableViewModelBase;

                CheckValidation(variable, true);

                if (!string.IsNullOrEmpty(variable.ErrorMessage))
                {
                    this.errMessage.Text = variable.ErrorMessage;
                    // The error text is copied first, then validation is rerun on the unchanged
                    // DisplayValue so the view model's validation state is recomputed for the
                    // shown value, not the rejected edit.
                    CheckValidation(variable, false);
                    this.errExpander.Visibility = Visibility.Visible;
                    return;
                }

                variable.DisplayValue = variable.EditingValue;
                variable.DisplayValueEnum = variable.EditingValueEnum;

                this.errExpander.Visibility = Visibility.Collapsed;

                if (this.OnClose != null)
                {
                    this.OnClose();
                }
            }
        }

        private void editbthcancel_Click(object sender, RoutedEventArgs e)
        {
            // Cancel for bit enums restores the display copy from the committed EditingValue and
            // then resyncs every check box from the bits. Example: with DisplayValueEnum 0x5, an
            // item with value 0x4 gives 0x5 & 0x4 = 0x4, so it is selected, while an item with 0x2
            // gives 0 and is cleared. An item spanning several bits is selected if any one of them
            // is set.
            if (((Button)sender).DataContext is EddlBitEnumVariableViewModel)
            {
                EddlBitEnumVariableViewModel variable = ((Button)sender).DataContext as EddlBitEnumVariableViewModel;
                variable.DisplayValue = variable.EditingValue;
                variable.DisplayValueEnum = variable.EditingValueEnum;
                uint DisplayValueEnum = variable.DisplayValueEnum;

                foreach (Welbetor.Dtm.EddlViewControl.EddlBitEnumVariableView.SelectableObject<ENUM_VALUE> value in variable.BitEnumValues)
                {
                    if ((DisplayValueEnum & value.ObjectData.value) == 0x0)
                    {
                        value.IsSelected = false;
                    }
                    else
                    {
                        value.IsSelected = true;
                    }
                }

                // Revalidates the restored value so ErrorMessage no longer describes the discarded
                // edit.
                variable.CheckValidation(variable.DisplayValueEnum);

                this.errExpander.Visibility = Visibility.Collapsed;

                if (this.OnClose != null)
                {
                    this.OnClose();
                }
            }
            else if (((Button)sender).DataContext is EddlOfflineBitEnumVariableViewModel)
            {
                EddlOfflineBitEnumVariableViewModel variable = ((Button)sender).DataContext as EddlOfflineBitEnumVariableViewModel;
                variable.DisplayValue = variable.EditingValue;
                variable.DisplayValueEnum = variable.EditingValueEnum;

                foreach (Welbetor.Dtm.EddlViewControl.EddlBitEnumVariableView.SelectableObject<ENUM_VALUE> value in variable.BitEnumValues)
                {
                    if ((variable.DisplayValueEnum & value.ObjectData.value) == 0x0)
                    {
                        value.IsSelected = false;
                    }
                    else
                    {
                        value.IsSelected = true;
                    }
                }

                variable.CheckValidation(variable.DisplayValueEnum);

                this.errExpander.Visibility = Visibility.Collapsed;

                if (this.OnClose != null)
                {
                    this.OnClose();
                }
            }
            else
            {
                // Discards the edit by copying the display copy back into EditingValue; validating
                // with changed=true then checks that restored value.
                EddlVariableViewModelBase variable = ((Button)sender).DataContext as EddlVariableViewModelBase;
                variable.EditingValue = variable.DisplayValue;
                variable.EditingValueEnum = variable.DisplayValueEnum;
                CheckValidation(variable, true);
                this.errExpander.Visibility = Visibility.Collapsed;
                if (this.OnClose != null)
                {
                    this.OnClose();
                }
            }
        }

        /// <summary>
        /// The four enum-type view models are validated on their numeric enum field and all others
        /// on their value field; changed picks the editing copy (true) or the display copy (false).
        /// </summary>
        private void CheckValidation(EddlVariableViewModelBase variable, bool changed)
        {
            if (variable is EddlEnumVariableViewModel || variable is EddlOfflineEnumVariableViewModel || variable is EddlBitEnumVariableViewModel || variable is EddlOfflineBitEnumVariableViewModel)
            {
                if (changed)
                {
                    variable.CheckValidation(variable.EditingValueEnum);
                }
                else
                {
                    variable.CheckValidation(variable.DisplayValueEnum);
                }
            }
            else
            {
                if (changed)
                {
                    variable.CheckValidation(variable.EditingValue);
                }
                else
                {
                    variable.CheckValidation(variable.DisplayValue);
                }
            }
        }

        /// <summary>
        /// The cast to ENUM_VALUE and the cast of this.DataContext both throw if the item or
        /// context has another type.
        /// </summary>
        private void ViewEnumValue_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var target = sender as ComboBox;
            if ((target != null) && (target.SelectedItem != null))
            {
                var enumVaueInfo = (ENUM_VALUE)target.SelectedItem;
                uint selectedValue = enumVaueInfo.value;
                EddlVariableViewModelBase dataContext = (EddlVariableViewModelBase)this.DataContext;

                // When the input state is not None, the upload indicator is hidden and the
                // post-edit actions run, pairing with the pre-edit actions run when the drop-down
                // opens.
                if (dataContext.InputDataStatus != inputDataStates.None)
                {
                    dataContext.RunningUpload = Visibility.Hidden;
                    dataContext.ExecutePostEditActions();
                }

                // OK is enabled only for a writable variable whose value differs.
                editbthok.IsEnabled = !dataContext.IsReadOnly && dataContext.IsChanged;
            }
        }

        /// <summary>
        /// Runs the pre-edit actions when the enum list opens; without a variable view model it
        /// does nothing.
        /// </summary>
        private void ViewEnumValue_DropDownOpened(object sender, EventArgs e)
        {
            EddlVariableViewModelBase dataContext = this.DataContext as EddlVariableViewModelBase;

            if (dataContext == null)
            {
                return;
            }

            dataContext.ExecutePreEditActions();
        }

        /// <summary>
        /// Clears the combo's selection whenever the context is missing or writable, so the
        /// bit-enum list never keeps a selected row and choices are made only through its check
        /// boxes.
        /// </summary>
        private void OnCbObjectsSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            EddlVariableViewModelBase dataContext = this.DataContext as EddlVariableViewModelBase;
            if ((dataContext != null) && dataContext.IsReadOnly)
            {
                return;
            }

            ComboBox cb = (ComboBox)sender;
            cb.SelectedItem = null;
        }

        /// <summary>
        /// Rebuilds the whole bit value from the check boxes. Example: items "A" (0x1) and "B"
        /// (0x4) selected give DisplayValueEnum 0x5, text "A, B, " trimmed to "A, B", and tooltip
        /// "+A\n+B\n" trimmed to "+A\n+B". With nothing selected, both strings end up empty.
        /// </summary>
        private void OnCbObjectCheckBoxChecked(object sender, RoutedEventArgs e)
        {
            if (!(this.DataContext is EddlOfflineBitEnumVariableViewModel) && !(this.DataContext is EddlBitEnumVariableViewModel))
            {
                return;
            }

            EddlVariableViewModelBase dataContext = (EddlVariableViewModelBase)this.DataContext;

            if (dataContext.IsReadOnly)
            {
                return;
            }

            // Reset first so bits of items that were just unchecked drop out of the OR below.
            dataContext.DisplayValueEnum = 0x0;

            StringBuilder sb = new StringBuilder();
            StringBuilder sbOffline = new StringBuilder();
            // The combo box is passed through the check box's CommandParameter; if it is missing,
            // the loop below throws.
            ComboBox myCbObjects = (sender as CheckBox).CommandParameter as ComboBox;

            foreach (Welbetor.Dtm.EddlViewControl.EddlBitEnumVariableView.SelectableObject<ENUM_VALUE> value in myCbObjects.Items)
            {
                if (value.IsSelected)
                {
                    sb.AppendFormat("{0}, ", value.ObjectData.desc);
                    // Values are ORed, so two items sharing a bit count it once.
                    dataContext.DisplayValueEnum |= value.ObjectData.value;
                    sbOffline.AppendFormat("+{0}\n", value.ObjectData.desc);
                }
            }

            // Offline view models get the tooltip in DisplayValueToolTipOffline and online ones in
            // DisplayValueToolTip; each cast assumes the context is the bit-enum type for its
            // branch.
            if (dataContext is EddlOfflineVariableViewModelBase)
            {
                ((EddlOfflineBitEnumVariableViewModel)this.DataContext).DisplayValue = sb.ToString().Trim().TrimEnd(',');
                ((EddlOfflineBitEnumVariableViewModel)this.DataContext).DisplayValueToolTipOffline = sbOffline.ToString().Trim().TrimEnd('\n');
            }
            else
            {
                ((EddlBitEnumVariableViewModel)this.DataContext).DisplayValue = sb.ToString().Trim().TrimEnd(',');
                ((EddlBitEnumVariableViewModel)this.DataContext).DisplayValueToolTip = sbOffline.ToString().Trim().TrimEnd('\n');
            }

            if (dataContext.InputDataStatus != inputDataStates.None)
            {
                dataContext.RunningUpload = Visibility.Hidden;
                dataContext.ExecutePostEditActions();
            }

            editbthok.IsEnabled = !dataContext.IsReadOnly && dataContext.IsChanged;
        }

        private void ViewBitEnumValue_DropDownOpened(object sender, EventArgs e)
        {
            EddlVariableViewModelBase dataContext = this.DataContext as EddlVariableViewModelBase;

            if (dataContext == null)
            {
                return;
            }

            dataContext.ExecutePreEditActions();
        }

        /// <summary>
        /// Walks three visual parents up from the text box and opens the drop-down there, which
        /// relies on the text box sitting exactly three levels inside the combo's template; a
        /// shallower tree throws.
        /// </summary>
        private void ViewVariableValue_GotFocus(object sender, RoutedEventArgs e)
        {
            VisualTreeHelper.GetParent(VisualTreeHelper.GetParent(VisualTreeHelper.GetParent(((TextBox)sender) as DependencyObject))).SetValue(ComboBox.IsDropDownOpenProperty, true);
        }

        private void TextBox_Loaded(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Reapplies the template and refreshes the view model, then enables OK only when the
        /// variable is writable, changed and free of errors.
        /// </summary>
        public void OnRefresh()
        {
            this.OnApplyTemplate();
            EddlVariableViewModelBase dataContext = this.DataContext as EddlVariableViewModelBase;
            if (dataContext != null)
            {
                dataContext.Refresh();
                editbthok.IsEnabled = (!dataContext.IsReadOnly && dataContext.IsChanged && string.IsNullOrEmpty(dataContext.ErrorMessage));
            }
            else
            {
                editbthok.IsEnabled = false;
            }

            this.errMessage.Text = string.Empty;
            // The text was just emptied, so this always collapses the expander.
            this.errExpander.Visibility = (string.IsNullOrEmpty(this.errMessage.Text)) ? Visibility.Collapsed : Visibility.Visible;
        }

        /// <summary>
        /// Focuses the first TextBox found in the visual tree and selects its text so that typing
        /// replaces the value.
        /// </summary>
        public void SetTextBoxFocus()
        {
            TextBox target = FindVisualChild<TextBox>(this);
            if (target != null)
            {
                target.Focus();
                target.SelectAll();
            }
        }

        /// <summary>
        /// Depth-first, pre-order search: each child is tested before its own subtree is searched,
        /// and the first match wins; it returns null when nothing matches or the tree has not been
        /// built yet.
        /// </summary>
        private ChildType FindVisualChild<ChildType>(DependencyObject obj) where ChildType : DependencyObject
        {
            for (int count = 0; count < VisualTreeHelper.GetChildrenCount(obj); count++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(obj, count);

                if ((child != null) && child is ChildType)
                {
                    return child as ChildType;
                }
                else
                {
                    ChildType childOfChild = FindVisualChild<ChildType>(child);

                    if (childOfChild != null)
                    {
                        return childOfChild;
                    }
                }
            }

            return default(ChildType);
        }

        private void strtext_TextChanged(object sender, TextChangedEventArgs e)
        {
            EddlVariableViewModelBase dataContext = ((TextBox)sender).DataContext as EddlVariableViewModelBase;
            dataContext.CheckValidation(dataContext.EditingValue);

            if (!string.IsNullOrEmpty(dataContext.ErrorMessage))
            {
                this.errMessage.Text = dataContext.ErrorMessage;

                dataContext.CheckValidation(dataContext.DisplayValue);

                this.errExpander.Visibility = Visibility.Visible;
                this.editbthok.IsEnabled = false;
            }
            else
            {
                dataContext.CheckValidation(dataContext.DisplayValue);
                this.errExpander.Visibility = Visibility.Collapsed;
                editbthok.IsEnabled = (!dataContext.IsReadOnly && dataContext.IsChanged);
            }
        }

        /// <summary>
        /// Copies the wheel delta into a new MouseWheel event raised on the ScrollViewer itself, so
        /// it scrolls even over children that would consume the wheel; the original preview event
        /// is not marked handled and still reaches them.
        /// </summary>
        private void ScrollViewer_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            MouseWheelEventArgs eventArg = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta);
            eventArg.RoutedEvent = ScrollViewer.MouseWheelEvent;
            eventArg.Source = sender;
            ScrollViewer parent = (ScrollViewer)sender;
            parent.RaiseEvent(eventArg);
        }

        private bool CheckValidition()
        {
            return true;
        }
    }

    /// <summary>
    /// A single process-wide event: subscribers stay attached until they remove themselves, and
    /// handlers run synchronously on the raising thread.
    /// </summary>
    public static class EddlVariableEditViewManager
    {
        public static event EventHandler<EditTypeEventArgs> EddlVariableEditViewClickEvent;

        /// <summary>
        /// Raises the event only when a handler is attached; VariableButtonBehavior passes the
        /// clicked button as sender.
        /// </summary>
        public static void OnEddlVariableEditViewClick(object sender, EditTypeEventArgs args)
        {
            if (EddlVariableEditViewClickEvent != null)
            {
                EddlVariableEditViewClickEvent(sender, args);
            }
        }
    }
}
