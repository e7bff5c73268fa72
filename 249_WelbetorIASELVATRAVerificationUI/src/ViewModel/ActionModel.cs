/*
 * Plain data holder for one action button: its label, enabled and visible state, numeric ID and
 * bound command.
 */
using System.Windows.Input;

namespace Welbetor.IA.SELVATRA.Verification.UI.ViewModel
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
