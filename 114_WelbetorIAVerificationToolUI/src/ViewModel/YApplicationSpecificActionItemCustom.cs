/*
 * Adds a visibility flag to the base action item. The enabled flag goes to the base constructor,
 * and both flags default to true.
 */
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.VerificationTool.UI.Model;

namespace Welbetor.IA.VerificationTool.UI.ViewModel
{
    public class YApplicationSpecificActionItemCustom : YApplicationSpecificActionItem
    {
        public YApplicationSpecificActionItemCustom(int actionID, string label, string descriptor, bool isEnabled = true, bool isVisible = true)
            : base(actionID, label, descriptor, isEnabled)
        {
            IsVisiabled = isVisible;
        }

        public bool IsVisiabled { get; set; }
    }
}
