/*
 * A numeric up/down control that keeps an int in _numValue and mirrors it in the txtNum text box.
 * The buttons change the value through NumValue, whose setter rewrites the text. Each text change
 * re-parses into the field, so the field and the text stay in step whichever side is edited.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Welbetor.Dtm.QualeNor
{
    /// <summary>
    /// Interaction logic for NumericUpDownView
    /// </summary>
    public partial class NumericUpDownView : UserControl
    {
        private int _numValue;

        public int NumValue
        {
            get
            {
                return this._numValue;
            }

            set
            {
                this._numValue = value;
                // Writing Text raises txtNum_TextChanged, which parses the same number back into
                // _numValue.
                this.txtNum.Text = value.ToString();
                Binding b = (object)value as Binding;
                if (b != null)
                {
                    this.txtNum.SetBinding(TextBox.TextProperty, b);
                }
            }
        }

        //
        // 概要:
        //     NumericUpDownView クラスの新しいインスタンスを初期化します。
        public NumericUpDownView()
        {
            InitializeComponent();
            // The field starts at its default 0, so the box initially shows "0".
            this.txtNum.Text = this._numValue.ToString();
        }

        //
        // 概要:
        //     上ボタンをクリックすると、値を 1 増加させます。
        //
        // パラメーター:
        //   sender:
        //     送信元のオブジェクト。
        //
        //   e:
        //     イベントの発生に使用された RoutedEventArgs。
        private void cmdUp_Click(object sender, RoutedEventArgs e)
        {
            // Goes through the setter, so the text box is updated along with the field.
            this.NumValue++;
        }
        //
        // 概要:
        //     下ボタンをクリックすると、値を 1 減少させます。
        //
        // パラメーター:
        //   sender:
        //     送信元のオブジェクト。
        //
        //   e:
        //     イベントの発生に使用された RoutedEventArgs。
        private void cmdDown_Click(object sender, RoutedEventArgs e)
        {
            this.NumValue--;
        }
        //
        // 概要:
        //     テキストボックスの値を変更した場合、入力不可能な文字を設定出来ないようにする。
        //
        // パラメーター:
        //   sender:
        //     送信元のオブジェクト。
        //
        //   e:
        //     イベントの発生に使用された RoutedEventArgs。
        private void txtNum_TextChanged(object sender, TextChangedEventArgs e)
        {
            // TryParse writes straight into the field and stores 0 on failure, so text such as
            // "1a" or an empty box becomes "0". Setting "0" raises this handler again, and that
            // parse succeeds, which ends the repeat.
            if (!Int32.TryParse(this.txtNum.Text, out this._numValue))
            {
                this.txtNum.Text = this._numValue.ToString();
            }
        }
    }
}
