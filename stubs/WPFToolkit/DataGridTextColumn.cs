// Stands in for the WPF Toolkit (WPFToolkit.dll): DataGridTextColumn of Microsoft.Windows.Controls, a column that
// shows a text cell and edits it in a TextBox (PrepareCellForEdit selects the text or types the first key). The
// framework's column, the toolkit's carried into WPF 4, does the work.
namespace Microsoft.Windows.Controls
{
    public class DataGridTextColumn : System.Windows.Controls.DataGridTextColumn
    {
    }
}
