/*
 * Picks one of two named data templates from the container's resources, depending on whether the
 * item's text reads as true or false.
 */
using System.Windows;
using System.Windows.Controls;

namespace Welbetor.IA.Fcw.UI.ViewClassic.FluidPhysicalPropertySetup
{
    class SaturatedTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            FrameworkElement element = container as FrameworkElement;
            DataTemplate selectedTemplate = null;

            if(item != null)
            {
                // Convert.ToBoolean accepts "True" or "False" in any letter case, with surrounding
                // spaces ignored; any other text throws a FormatException.
                bool isSaturated = System.Convert.ToBoolean(item.ToString());

                if(isSaturated)
                {
                    // FindResource throws if the key is not found in the element's resource
                    // lookup.
                    selectedTemplate = element.FindResource("cboTemperatureUnit") as DataTemplate;
                }
                else
                {
                    selectedTemplate = element.FindResource("txtSingle") as DataTemplate;
                }

            }

            // The result is null only when the item is null.
            return selectedTemplate;

        }
    }
}
