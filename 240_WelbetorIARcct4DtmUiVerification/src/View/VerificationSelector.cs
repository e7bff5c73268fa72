/*
 * Picks the WPF data template for a VerificationState value by resolving a named resource through
 * the container element, so the view shows the screen for the current state.
 */
namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification.View
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using Welbetor.IA.Rcct4.Dtm.Ui.Verification.ViewModel;

    /// <summary>
    /// DataTemplate Selector for the process values view of the selected channel.
    /// </summary>
    public class VerificationSelector : DataTemplateSelector
    {
        /// <summary>
        /// Selects the template.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="container">The container.</param>
        /// <returns>SelectTemplate</returns>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            FrameworkElement element = container as FrameworkElement;
            DataTemplate dataTemplate = null;
            // Only a boxed VerificationState matches this exact type check; null or any other item
            // returns null.
            if (item != null && item.GetType() == typeof(VerificationState))
            {
                // Parsing the value's name yields the same enum value the item already holds.
                VerificationState state = (VerificationState)Enum.Parse(typeof(VerificationState), item.ToString());
                switch (state)
                {
                    case VerificationState.Activate:
                        // FindResource searches the element's resource tree upward and throws if
                        // the key is absent.
                        dataTemplate = element.FindResource("ActivateDataTemplate") as DataTemplate;
                        break;
                    case VerificationState.GenerateReport:
                        dataTemplate = element.FindResource("GenerateReportDataTemplate") as DataTemplate;
                        break;
                    case VerificationState.ReportViewer:
                    // Both report states share one template.
                    case VerificationState.ReportViewerStandard:
                        dataTemplate = element.FindResource("ReportDataTemplate") as DataTemplate;
                        break;
                    default:
                        // Any other state value gets the NullDataTemplate resource.
                        dataTemplate = element.FindResource("NullDataTemplate") as DataTemplate;
                        break;
                }
            }
            return dataTemplate;
        }
    }
}
