/*
 * Plain settable data for one action: its label, ID, enabled and visible flags, and the ICommand
 * it runs.
 */
using System.Windows.Input;

namespace Welbetor.IA.VerificationTool.UI.ViewModel
{
    public class ActionModel
    {
        public string Label { get; set; }

        public bool IsEnabled { get; set; }

        public bool IsVisiabled { get; set; }

        public int ID { get; set; }

        public ICommand Command { get; set; }
    }
}
