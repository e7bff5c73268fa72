/*
 * Holds a name, a label and a sub-label, all set together by the constructor and each changeable
 * later.
 */
using QualeNor.Model.Variables;
using QualeNor.Model;


namespace QualeNor.Service.EJX910.Model
{
    public class FlowLabelInfo
    {
        public FlowLabelInfo(string name, string label, string subLabel)
        {
            this.Name = name;
            this.Label = label;
            this.SubLabel = subLabel;
        }
        public string Name { get; set; }
        public string Label { get; set; }
        public string SubLabel { get; set; }
    }
}
