using System;
using System.Windows.Controls;
using System.Windows;
using Welbetor.IA.Rcct4.Dtm.Ui.DownloadParameters.ViewModel;

namespace Welbetor.IA.Rcct4.Dtm.Ui.DownloadParameters.View
{
    /// <summary>
    /// DataTemplate Selector to choose for the step on which user parameter download process currently is.
    /// </summary>
    public class DownloadParametersContentSelector : DataTemplateSelector
    {
        /// <summary>
        /// Overriden method to select a data template based on incoming property.
        /// </summary>
        /// <param name="item">Selected item.</param>
        /// <param name="container">Container object.</param>
        /// <returns></returns>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // The container is used as a FrameworkElement so the templates can be found through
            // its resource scope.
            FrameworkElement element = container as FrameworkElement;
            DataTemplate template = null;
            // Only DownloadUserParametersSteps items get a template. Any other item, or a step
            // outside the three cases, returns null, and WPF then falls back to default
            // presentation.
            if ((item != null) &&
                (item.GetType() == typeof(DownloadUserParametersSteps)))
            {
                //// Checking the current step in the wizard.
                DownloadUserParametersSteps step = (DownloadUserParametersSteps)Enum.Parse(typeof(DownloadUserParametersSteps), item.ToString());
                switch (step)
                {
                    case DownloadUserParametersSteps.Step1:
                        // FindResource throws if the key is not found in the element's resource
                        // scope, so all three keys must be defined there.
                        template = element.FindResource("Step1RestoreDataTemplate") as DataTemplate;
                        break;
                    case DownloadUserParametersSteps.Step2:
                        template = element.FindResource("Step2RestorationSchemeDataTemplate") as DataTemplate;
                        break;
                    case DownloadUserParametersSteps.Step3:
                        template = element.FindResource("Step3ProgressDataTemplate") as DataTemplate;
                        break;
                }
            }

            return template;
        }
    }
}
