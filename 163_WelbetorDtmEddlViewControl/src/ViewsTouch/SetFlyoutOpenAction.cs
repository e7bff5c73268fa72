/*
 * A trigger action that opens or closes its target Flyout according to Value. On opening it
 * switches the current input language to the first installed layout whose name starts with "en".
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Interactivity;

namespace Welbetor.Dtm.EddlViewControl.ViewsTouch
{
    /// <summary>
    /// Open for Flyout
    /// </summary>
    public class SetFlyoutOpenAction : TargetedTriggerAction<FrameworkElement>
    {
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(bool), typeof(SetFlyoutOpenAction), new PropertyMetadata(false));

        public bool Value
        {
            get { return (bool)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        protected override void Invoke(object parameter)
        {
            // The target must be a Flyout, since any other target leaves flyout null and the next
            // line throws.
            var flyout = TargetObject as Flyout;
            flyout.IsOpen = Value;

            //Default English When open Flyout
            if (Value)
            {
                // ToLower makes the prefix match case-insensitive. If no layout matches, the
                // current input language stays as it was.
                var lstLanguages = InputLanguage.InstalledInputLanguages.Cast<InputLanguage>().Where(language => language.LayoutName.ToLower().StartsWith("en"));
                if (lstLanguages != null && lstLanguages.FirstOrDefault() != null)
                    InputLanguage.CurrentInputLanguage = lstLanguages.FirstOrDefault();
            }
        }
    }
}
