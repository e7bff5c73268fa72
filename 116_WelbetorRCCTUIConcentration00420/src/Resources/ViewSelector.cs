/*
 * Template selector that maps an item's string form to one of two templates. Text matching the
 * localized Coefficient resource picks CoefficientView, and text matching AccuracyReport picks
 * AccuracyReportView.
 */
using System.Windows;
using System.Windows.Controls;
using Welbetor.RCCT.UI.Concentration_004204.Properties;
namespace Welbetor.RCCT.UI.Concentration_004204.Resources
{
    public class ViewSelector : DataTemplateSelector
    {
        public DataTemplate CoefficientView
        {
            get;
            set;
        }

        public DataTemplate AccuracyReportView
        {
            get;
            set;
        }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            DataTemplate template = null;

            // The comparison is ordinal and case-sensitive. A null item, an empty string or any
            // other text returns a null template.
            if (item!=null&&!string.IsNullOrEmpty(item.ToString()))
            {
                if (item.ToString().Equals(Properties.Resources.Coefficient))
                {
                    template = CoefficientView;
                }
                else if (item.ToString().Equals(Properties.Resources.AccuracyReport))
                {
                    template = AccuracyReportView;
                }
            }
            return template;
        }
    }
}
