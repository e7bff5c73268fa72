/*
 * A TextBox with a Watermark string property. It switches between the Empty and NotEmpty visual
 * states on every text change, so a template can show the watermark only while the box is empty.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Welbetor.Dtm.EddlViewControl.Views
{
    public class WatermarkTextBox : TextBox
    {
        public static readonly DependencyProperty WatermarkProperty = DependencyProperty.Register("Watermark", typeof(string), typeof(WatermarkTextBox), new FrameworkPropertyMetadata(String.Empty, FrameworkPropertyMetadataOptions.AffectsRender));

        string watermark = String.Empty;

        public string Watermark
        {
            get { return (string)GetValue(WatermarkProperty); }
            // Null becomes an empty string only through this setter. Bindings and direct SetValue
            // calls skip the wrapper.
            set { SetValue(WatermarkProperty, (value == null) ? String.Empty : value); }
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);

            // Only an exact empty string counts as Empty, so whitespace gives NotEmpty. If the
            // template lacks the state, GoToState returns false and nothing changes.
            if (Text == "")
            {
                VisualStateManager.GoToState(this, "Empty", true);
            }
            else
            {
                VisualStateManager.GoToState(this, "NotEmpty", true);
            }
        }

    }
}
