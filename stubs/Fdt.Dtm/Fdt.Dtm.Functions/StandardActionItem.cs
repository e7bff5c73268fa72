// Stand-in for the FDT 2 standard library type Fdt.Dtm.Functions.StandardActionItem: a standard action (Apply, Close, Help ...) a DTM user interface offers in the frame's button bar, and whether it is enabled.
namespace Fdt.Dtm.Functions
{
    public class StandardActionItem
    {
        public StandardActionItem(bool enabled, StandardActionId actionId)
        {
            Enabled = enabled;
            ActionId = actionId;
        }

        public bool Enabled { get; set; }

        public StandardActionId ActionId { get; set; }
    }
}
