/*
 * A data grid text column that changes how editing starts when the keystroke that opens the cell
 * is a backspace. In that case the editing text box is focused and emptied, and the cell's
 * previous text is returned as the unedited value. Every other way of starting an edit goes to the
 * base column unchanged.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;


namespace Welbetor.IA.Fcw.UI.ViewClassic.Custom
{
    public class CustomDataGridTextColumn : global::Microsoft.Windows.Controls.DataGridTextColumn
    {
        protected override object PrepareCellForEdit(FrameworkElement editingElement, RoutedEventArgs editingEventArgs)
        {
            TextCompositionEventArgs arg = editingEventArgs as TextCompositionEventArgs;
            if (arg != null)
            {
                // Backspace arrives as text input with the string "\b".
                if (arg.Text == "\b")
                {
                    TextBox textBox = editingElement as TextBox;
                    if(textBox != null)
                    {
                        textBox.Focus(); 
                        string selectedValue = textBox.Text;
                        textBox.Text = string.Empty;
                        // Placing the caret at the start of the now-empty box lets typing begin at
                        // once.
                        textBox.Select(0, 0);
                        // The grid keeps this value as the text from before the edit.
                        return selectedValue;
                    } 
                    
                }
            }
            return base.PrepareCellForEdit(editingElement, editingEventArgs); 
        }
    }
}
