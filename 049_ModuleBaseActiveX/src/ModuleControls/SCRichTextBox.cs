using System.Windows.Forms;

namespace ModuleControls
{
    /// <summary>Rich text box of the modules (message and log panes); the standard rich text box.</summary>
    public class SCRichTextBox : RichTextBox
    {
    }
}
