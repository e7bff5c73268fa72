/*
 * Adds an attached Boolean property for WPF text boxes. When it is set to true, the text box
 * selects all its text when it gains keyboard focus, and a first mouse click moves focus to it
 * instead of placing the caret. Changing the property adds or removes two static handlers on that
 * text box, so the behavior follows the bound value.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Welbetor.Dtm.EddlViewControl
{
    /// <summary>
    /// TextBoxの拡張Behaviorクラス
    /// </summary>
    public class TextBoxBehaviors
    {
        /// <summary>
        /// マウスまたはキーボードによってTextBoxがフォーカスを獲得した時の全文選択プロパティを設定する。
        /// このプロパティは、MVVMパターンでのViewModel用途を念頭に作られている。
        /// </summary>
        public static readonly DependencyProperty FocusedAndSelectAllProperty =
        DependencyProperty.RegisterAttached("FocusedAndSelectAll", typeof(Boolean),
                    typeof(TextBoxBehaviors), new UIPropertyMetadata(OnPropertyChanged));

        /// <summary>
        /// FocusedAndSelectAllプロパティのゲッター
        /// </summary>
        /// <param name="obj"></param>
        /// <returns>T/F</returns>
        [System.Windows.AttachedPropertyBrowsableForType(typeof(TextBoxBase))]
        public static bool GetFocusedAndSelectAll(DependencyObject obj)
        {
            return (Boolean)obj.GetValue(FocusedAndSelectAllProperty);
        }

        /// <summary>
        /// FocusedAndSelcectAllプロパティのセッター
        /// </summary>
        /// <param name="obj">依存関係オブジェクト</param>
        /// <param name="value">T/F</param>
        [System.Windows.AttachedPropertyBrowsableForType(typeof(TextBoxBase))]
        public static void SetFocusedAndSelectAll(DependencyObject obj, Boolean value)
        {
            obj.SetValue(FocusedAndSelectAllProperty, value);
        }

        /// <summary>
        /// FocuesdAndSelectAllプロパティ値が変更された時のイベントハンドラ
        /// GotKeyboardFocus、 PreviewMouseLeftButtonDownイベントにRegister/Revokeする。
        /// </summary>
        /// <param name="sender">イベントの発信元</param>
        /// <param name="e">ルーテッドイベントデータ</param>
        private static void OnPropertyChanged(DependencyObject sender,
          DependencyPropertyChangedEventArgs e)
        {
            // The cast throws InvalidCastException if the property is set on anything other than a
            // TextBoxBase.
            TextBoxBase textBox = (TextBoxBase)sender;

            // The handlers are attached only when the value really changes. Without this check
            // they could be added twice, and a later removal would take off only one pair.
            if ((Boolean)e.OldValue != (Boolean)e.NewValue)
            {
                if ((Boolean)e.NewValue)
                {
                    // The handlers are static methods, so the same delegates are removed below and
                    // no instance state is kept per text box.
                    textBox.GotKeyboardFocus += textBox_GotKeyboardFocus;
                    textBox.PreviewMouseLeftButtonDown += textBox_PreviewMouseLeftButtonDown;
                }
                else
                {
                    textBox.GotKeyboardFocus -= textBox_GotKeyboardFocus;
                    textBox.PreviewMouseLeftButtonDown -= textBox_PreviewMouseLeftButtonDown;
                }
            }
        }

        /// <summary>
        /// キーボードからフォーカスを受け取った場合に、テキストボックスの文字列を
        /// 全選択するイベントハンドラ。
        /// </summary>
        /// <param name="sender">イベントの発信元</param>
        /// <param name="e">ルーテッドイベントデータ</param>
        private static void textBox_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            ((TextBoxBase)sender).SelectAll();
        }

        /// <summary>
        /// マウスでクリックした場合に、テキストボックスにフォーカスを強制的に移行する。
        /// その場合は、マウスイベントを処理済みにする。
        /// </summary>
        /// <param name="sender">イベントの発信元</param>
        /// <param name="e">ルーテッドイベントデータ</param>
        private static void textBox_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var textBox = (TextBoxBase)sender;
            // Only a click on a text box that does not yet have focus is intercepted; once it has
            // focus, clicks reach it normally and can place the caret.
            if (!textBox.IsKeyboardFocused)
            {
                textBox.Focus();
                // Marking the click handled keeps the text box from processing it. That processing
                // would place the caret and undo the select-all that GotKeyboardFocus has just
                // done.
                e.Handled = true;
            }
        }
    }
}
