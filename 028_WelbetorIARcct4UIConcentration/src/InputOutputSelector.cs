/*
 * Chooses a DataTemplate by reading the bound item's string form as a ViewState name, so both a
 * ViewState value and its name as a string select a template. Input, Output and Report map to the
 * three settable template properties. Any other case returns null.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct4.UI.Concentration.Standard;
using Welbetor.IA.Rcct4.UI.Concentration.Resources;

namespace Welbetor.IA.Rcct4.UI.Concentration
{
    /// <summary>
    /// Class that selects the template set in advance for the given view state
    /// </summary>
    public class InputOutputSelector : DataTemplateSelector
    {
        public DataTemplate InputView { get; set; }
        public DataTemplate OutputView { get; set; }
        public DataTemplate ReportView { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            DataTemplate retVal = null;
            ViewState state;
            // TryParse is case-sensitive here and also accepts numeric strings. A null item, text
            // that does not parse, or a parsed value outside the three cases leaves retVal null.
            if (item != null && Enum.TryParse(item.ToString(), out state))
            {
                switch (state)
                {
                    case ViewState.Input:
                        retVal = InputView;
                        break;
                    case ViewState.Output:
                        retVal = OutputView;
                        break;
                    case ViewState.Report:
                        retVal = ReportView;
                        break;
                    default:
                        break;
                }
            }
            return retVal;
        }
    }
}
