/*
 * Custom action item that adds a visibility flag to the base action item. CustomActionModes copies
 * that flag into each button model.
 */
using Welbetor.IA.AdvanceFunction.UI.DataTypes;

namespace Welbetor.IA.SELVATRA.Verification.UI.ViewModel
{
    public class YApplicationSpecificActionItemCustom : YApplicationSpecificActionItem
    {
        public YApplicationSpecificActionItemCustom(int actionID, string label, string descriptor, bool isEnabled = true, bool isVisible = true)
            : base(actionID, label, descriptor, isEnabled)
        {
            // Stored here because the base constructor takes only the enabled state. The flag
            // defaults to visible.
            IsVisiabled = isVisible;
        }

        /// <summary>
        /// Get/Set the state of button visible or invisible
        /// </summary>
        public bool IsVisiabled {get;set;}
    }
}
