/*
 * Holds two template selectors that provide no templates of their own. The fluid type selector
 * returns null for every item, and the natural gas selector passes each call on to the base
 * selector.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.TextFormatting;

namespace Welbetor.IA.Fcw.UI.ViewClassic.TemplateSelector
{
    public class FluidTypeSetupTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            FrameworkElement element = container as FrameworkElement;

            // Both this branch and the final return give null, so the container check does not
            // change the result.
            if (element == null)
            {
                return null;
            }

            return null;
        }
    }

    public class NaturalGasTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            return base.SelectTemplate(item, container);
        }
    }
}
