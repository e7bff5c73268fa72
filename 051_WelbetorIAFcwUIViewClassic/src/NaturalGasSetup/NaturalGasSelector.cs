/*
 * Maps a natural gas calculation method, read from the item's display text, to the named data
 * template that shows that method's inputs. The container supplies the template resources, and
 * text that matches no case yields no template.
 */
using System.Windows;
using System.Windows.Controls;

namespace Welbetor.IA.Fcw.UI.ViewClassic.NaturalGasSetup
{
    class NaturalGasSelector : DataTemplateSelector
  {
     public override DataTemplate SelectTemplate(object item, DependencyObject container)
     {
        FrameworkElement element = container as FrameworkElement;
        DataTemplate selectedTemplate = null;

        if(item != null)
        {
            string category = item.ToString();
            // Matching uses exact strings with matching case, so these labels must stay identical
            // to the text the bound items produce.
            switch(category)
            {
                // The ISO12213 molar-composition analysis and the AGA8 detail method share one
                // template.
                case "ISO12213 molar-composition analysis":
                case "AGA8 Detail Characterization Method":
                    selectedTemplate = element.FindResource("AGA8DetailCharacterizationMethodView") as DataTemplate;
                    break;
                case "AGA8 Gross Characterization Method 1":
                    selectedTemplate = element.FindResource("AGA8GrossCharacterizationMethod1View") as DataTemplate;
                    break;
                case "AGA8 Gross Characterization Method 2":
                    selectedTemplate = element.FindResource("AGA8GrossCharacterizationMethod2View") as DataTemplate;
                    break;
                case "ISO12213 physical properties":
                    // FindResource throws if a key is not found, so each name here must exist
                    // where the container can reach it.
                    selectedTemplate = element.FindResource("ISO12213View") as DataTemplate;
                    break;
            }
        }

        // Null is returned for a null item or for any text not listed above.
        return selectedTemplate;
     }
  }
}
