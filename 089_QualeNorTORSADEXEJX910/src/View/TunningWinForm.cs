using System.Windows;
using System.Windows.Forms;
using System.Windows.Forms.Integration;

namespace QualeNor.TORSADEX.EJX910.View
{
    /// <summary>
    /// Modal Windows Forms dialog that hosts the WPF tuning view. The view ends ShowDialog by
    /// setting DialogResult through its CloseAction.
    /// </summary>
    public class TunningWinForm : Form
    {
        private readonly ElementHost host = new ElementHost { Dock = DockStyle.Fill };

        public TunningWinForm()
        {
            Text = "Tuning";
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new System.Drawing.Size(420, 240);
            Controls.Add(host);
        }

        /// <summary>
        /// Puts the WPF control into the dialog, replacing any control set before.
        /// </summary>
        public void SetWpfControl(UIElement control)
        {
            host.Child = control;
        }
    }
}
