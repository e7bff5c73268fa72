/*
 * Pairs a Variable with its FlowLabelInfo so a view can bind both together.
 */
using QualeNor.Service.EJX910.Model;
using QualeNor.Model.Variables;

namespace QualeNor.Service.EJX910.ViewModel
{
    public class FlowDisplayVariable
    {
        public Variable Item { get; set; }
        public FlowLabelInfo LabelInfo { get; set; }

    }
}
