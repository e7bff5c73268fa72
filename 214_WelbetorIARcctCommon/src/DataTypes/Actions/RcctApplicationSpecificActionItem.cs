/*
 * Holds one custom action that a function offers to its host. It has a numeric id, a label, a
 * descriptor string and an enabled flag. The constructor sets all four, and each can still be
 * changed afterward.
 */
namespace Welbetor.IA.Rcct.Common.DataTypes.Actions
{
    public class RcctApplicationSpecificActionItem
    {
        public int ActionId { get; set; }

        public string Descriptor { get; set; }

        public bool Enabled { get; set; }

        public string Label { get; set; }

        public RcctApplicationSpecificActionItem(int actionId, string label, string descriptor, bool enabled)
        {
            this.Enabled = enabled;
            this.ActionId = actionId;
            this.Label = label;
            this.Descriptor = descriptor;
        }
    }
}
