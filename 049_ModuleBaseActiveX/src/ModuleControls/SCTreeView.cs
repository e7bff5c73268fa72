using System.Windows.Forms;

namespace ModuleControls
{
    /// <summary>Tree view of the modules (the status trees); the standard tree view.</summary>
    public class SCTreeView : TreeView
    {
    }
}
