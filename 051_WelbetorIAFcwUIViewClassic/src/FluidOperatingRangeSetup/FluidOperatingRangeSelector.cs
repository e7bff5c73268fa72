/*
 * Chooses the liquid or gas data template for a fluid operating range item. It parses the item's
 * text as a fluid category, then looks up a named template resource from the container.
 */
using Welbetor.IA.Fcw.Datatypes.FluidTypeSetup;
using System.Windows;
using System.Windows.Controls;

namespace Welbetor.IA.Fcw.UI.ViewClassic.FluidOperatingRangeSetup
{
    class FluidOperatingRangeSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            FrameworkElement element = container as FrameworkElement;
            DataTemplate selectedTemplate = null;

            if(item != null)
            {
                // The item's text must be a CategoryType member name with matching case, or a
                // numeric value; any other text makes Enum.Parse throw.
                Datatypes.FluidTypeSetup.CategoryType category = (CategoryType)CategoryType.Parse(typeof(CategoryType), item.ToString());
                switch(category)
                {
                    case CategoryType.LiquidDippr:
                    case CategoryType.LiquidCustomDataTable:
                        // FindResource searches upward from this element and throws if the key is
                        // not found.
                        selectedTemplate = element.FindResource("LiquidTemplate") as DataTemplate;
                        break;
                    case CategoryType.GasDippr:
                    case CategoryType.GasCustomDataTable:
                    case CategoryType.NaturalGas:
                    case CategoryType.Steam:
                        selectedTemplate = element.FindResource("GasTemplate") as DataTemplate;
                        break;
                }
            }
            // Null is returned for a null item and for categories not listed above.
            return selectedTemplate;
        }
    }
}
