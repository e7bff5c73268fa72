/*
 * Lets a Button declare a flyout type as an attached property, and turns its clicks into a
 * process-wide open-flyout request. Setting the property hooks the button's Click. Each click
 * publishes the FlyoutManager static event with the type, the button's IsHitTestVisible as the
 * show flag, and a callback that ignores results. Whatever hosts the flyouts must subscribe to
 * FlyoutManager.OpenFlyoutEvent.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Welbetor.Dtm.EddlViewControl.ViewsTouch
{
    public static class FlyoutBehavior
    {
        /// <summary>
        /// Defaults to FlyoutType.Null. OnShowFlyout runs on every value change, not only the
        /// first.
        /// </summary>
        public static readonly DependencyProperty SetFlyoutTypeProperty =
           DependencyProperty.RegisterAttached("SetFlyoutType", typeof(FlyoutType), typeof(FlyoutBehavior),
           new PropertyMetadata(FlyoutType.Null, OnShowFlyout));

        public static FlyoutType GetSetFlyoutType(Button obj)
        {
            return (FlyoutType)obj.GetValue(SetFlyoutTypeProperty);
        }

        /// <summary>
        /// Takes a string so XAML can pass the enum name. Enum.Parse is case-sensitive here and
        /// throws ArgumentException for a name not in FlyoutType.
        /// </summary>
        public static void SetSetFlyoutType(Button obj, string value)
        {
            obj.SetValue(SetFlyoutTypeProperty, (FlyoutType)Enum.Parse(typeof(FlyoutType), value));
        }

        private static void OnShowFlyout(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var btn = sender as Button;
            if (btn != null)
            {
                // Each value change adds another Click subscription, and nothing here removes one.
                btn.Click += btn_Click;
            }
        }

        private static void btn_Click(object sender, RoutedEventArgs e)
        {
            var btn = sender as Button;
            if (btn != null)
            {
                // The button's IsHitTestVisible decides IsShow, so a button that is not hit-test
                // visible sends a request with IsShow false.
                ShowFlyout(btn, btn.IsHitTestVisible);
            }
        }



        private static void ShowFlyout(Button btn, bool isShow)
        {
            var strFlyoutType = GetSetFlyoutType(btn);
            // A no-op callback, so any result a flyout reports back through ResultChanged is
            // dropped.
            Action<string> resultChangeEvent = new Action<string>(str => { });
            FlyoutManager.RaiseOpenKeypadEvent(btn, new FlyoutLoadEventArgs(strFlyoutType, isShow, resultChangeEvent));
        }
    }


    public class FlyoutLoadEventArgs : EventArgs
    {
        public FlyoutLoadEventArgs(FlyoutType flyout, bool isShow, Action<string> resultChanged)
        {
            this.CurrentTargetFlyoutType = flyout;
            this.IsShow = isShow;
            this.ResultChanged = resultChanged;
        }

        public FlyoutType CurrentTargetFlyoutType { get; private set; }
        // It is using to show the flyout data when opening flyout
        public bool IsShow { get; private set; }

        public Action<string> ResultChanged;
    }


    public static class FlyoutManager
    {
        public static event EventHandler<FlyoutLoadEventArgs> OpenFlyoutEvent;

        public static void RaiseOpenKeypadEvent(object sender, FlyoutLoadEventArgs arg)
        {
            // With no subscribers, raising is a no-op. Subscribers are held by a static event for
            // the life of the process.
            if (OpenFlyoutEvent != null)
            {
                OpenFlyoutEvent(sender, arg);
            }
        }
    }
}
