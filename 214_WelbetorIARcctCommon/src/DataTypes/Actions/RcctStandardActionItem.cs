/*
 * Pairs one RcctStandardActionId with a flag that says whether that standard action is enabled.
 * Both values can be changed after construction.
 */
namespace Welbetor.IA.Rcct.Common.DataTypes.Actions
{
    public class RcctStandardActionItem
    {
        public RcctStandardActionId ActionId { get; set; }

        public bool IsEnabled { get; set; }

        public RcctStandardActionItem(RcctStandardActionId actionId, bool isEnabled)
        {
            this.ActionId = actionId;
            this.IsEnabled = isEnabled;
        }
    }
}
