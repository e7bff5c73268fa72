// Stand-in for the FDT 2 standard library type Fdt.Dtm.Functions.ApplicationSpecificActionItem: a DTM-defined action shown in the frame's button bar: its id, label, descriptor (tooltip) and whether it is enabled.
namespace Fdt.Dtm.Functions
{
    public class ApplicationSpecificActionItem
    {
        public ApplicationSpecificActionItem(bool enabled, int actionId, string label, string descriptor)
        {
            Enabled = enabled;
            ActionId = actionId;
            Label = label;
            Descriptor = descriptor;
        }

        public bool Enabled { get; set; }

        public int ActionId { get; set; }

        public string Label { get; set; }

        public string Descriptor { get; set; }
    }
}
