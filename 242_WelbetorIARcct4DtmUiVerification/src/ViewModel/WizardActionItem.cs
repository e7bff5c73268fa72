using Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel;
namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel
{
    /// <summary>
    /// One button the wizard shows at the bottom; its position decides whether it lands in the left
    /// or the right list.
    /// </summary>
    public class WizardActionItem
    {
        /// <summary>
        /// Buttons are enabled, visible and placed on the right unless the caller says otherwise.
        /// </summary>
        public WizardActionItem(int actionID, string label, string descriptor, bool isEnabled = true, bool isVisible = true, ActionItemPostion pos = ActionItemPostion.Right)
        {
            this.ID = actionID;
            this.Label = label;
            this.Descriptor  = descriptor;
            this.Enabled = isEnabled;
            this.IsVisiabled = isVisible;
            this.Postion = pos;
        }

        /// <summary>
        /// The action position.
        /// </summary>
        public ActionItemPostion Postion { get; private set; }

        /// <summary>
        /// The action descriptor.
        /// </summary>
        public string Descriptor { get; private set; }

        /// <summary>
        /// Enable action.
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// The action id.
        /// </summary>
        public int ID { get; private set; }

        /// <summary>
        /// The action label.
        /// </summary>
        public string Label { get; private set; }

        /// <summary>
        /// Visiable action.
        /// </summary>
        public bool IsVisiabled { get; set; }
    }
}
