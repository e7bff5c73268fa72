/*
 * Lets XAML give a Button an attached EditType. A change from the Null default hooks a click
 * handler that raises EddlVariableEditViewManager's event with the button and its EditType read at
 * click time, so a listener elsewhere can open the matching edit view.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Welbetor.Dtm.EddlViewControl.ViewModelTouch;

namespace Welbetor.Dtm.EddlViewControl.ViewsTouch
{
    public static class VariableButtonBehavior
    {
        public static readonly DependencyProperty EditTypeProperty =
            DependencyProperty.RegisterAttached("EditType", typeof(EditType), typeof(VariableButtonBehavior), new PropertyMetadata(EditType.Null, OnShowEditView));

        public static EditType GetEditType(Button obj)
        {
            return (EditType)obj.GetValue(EditTypeProperty);
        }

        /// <summary>
        /// Takes the enum name as a string and parses it; an unknown name throws ArgumentException.
        /// </summary>
        public static void SetEditType(Button obj, string value)
        {
            obj.SetValue(EditTypeProperty, (EditType)Enum.Parse(typeof(EditType), value));
        }

        /// <summary>
        /// A handler is added on every value change and never removed, so a value changed twice
        /// raises the event twice per click, and setting Null back does not unhook it.
        /// </summary>
        private static void OnShowEditView(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            Button target = sender as Button;
            if (target != null)
            {
                target.Click += btn_Click;
            }
        }

        private static void btn_Click(object sender, RoutedEventArgs e)
        {
            Button btn = sender as Button;
            if (btn != null)
            {
                ShowFlyout(btn);
            }
        }

        private static void ShowFlyout(Button btn)
        {
            // Read at click time, so the latest EditType is sent even after later changes.
            EditType editTypeValue = GetEditType(btn);

            EddlVariableEditViewManager.OnEddlVariableEditViewClick(btn, new EditTypeEventArgs(editTypeValue));
        }
    }

    #region Prop.

    public class EditTypeEventArgs : EventArgs
    {
        public EditType EditType
        {
            get;
            private set;
        }

        public EditTypeEventArgs(EditType edittype)
        {
            this.EditType = edittype;
        }
    }

    #endregion Prop.
}
