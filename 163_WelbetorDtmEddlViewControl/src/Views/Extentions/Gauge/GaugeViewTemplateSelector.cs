/*
 * Picks the data template for a gauge display according to how many gauge items the source holds.
 */
using System.Windows;
using System.Windows.Controls;
using Welbetor.Dtm.EddlViewControl.ViewModels.Extentions;

namespace  Welbetor.Dtm.EddlViewControl.Views.Extentions.Gauge
{
    public class GaugeViewTemplateSelector : DataTemplateSelector
    {
        public DataTemplate SingleVariableSource { get; set; }
        public DataTemplate MultiVariableSource { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var o = item as DisplayGaugeSource;
            if (o != null)
            {
                // A null GaugeItems list, or any count other than one, uses the multi-variable
                // template.
                if (o.GaugeItems != null && o.GaugeItems.Count == 1)
                {
                    return SingleVariableSource;
                }
                return MultiVariableSource;
            }
            // Items that are not a DisplayGaugeSource fall back to the base selector's choice.
            return base.SelectTemplate(item, container);
        }
    }
}
