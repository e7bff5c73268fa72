/*
 * A WPF control shows device header information bound to a HeaderViewModel. The HeaderExpanded
 * dependency property switches between an expanded grid and a shrunk grid. Create with a
 * communication function starts a one-shot timer that refreshes the device icon and info one
 * second later, then re-arms itself for every 60 seconds. If a refresh throws, the timer is
 * disposed and refreshes stop. Dispose stops the timer and drops the view model, so the members
 * that use viewModel must not be called after it.
 */
using System;
using System.Threading;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows;
using Welbetor.Dtm.EddlViewControl.Common;
using Welbetor.Dtm.EddlViewControl.ViewModelTouch;
using System.Windows.Markup;
using System.Diagnostics.CodeAnalysis;
using Fdt.Dtm.Infrastructure.UserInterface;

namespace Welbetor.Dtm.EddlViewControl.ViewsTouch
{
    using HeaderViewModel = Welbetor.Dtm.EddlViewControl.ViewModelTouch.HeaderViewModel;
    public partial class HeaderView : UserControl, IDisposable
    {
        /// <summary>
        /// Defaults to true, so the header starts expanded. Changes are routed through
        /// OnHeaderExpandedChanged to swap grid visibility.
        /// </summary>
        public static readonly DependencyProperty HeaderExpandedProperty =
            DependencyProperty.Register(
                "HeaderExpanded",
                typeof(bool),
                typeof(HeaderView),
                new PropertyMetadata(true, OnHeaderExpandedChanged)
            );

        private Timer Timer;
        public void SetRequestDds(bool requestDds)
        {
           viewModel.RequestDds = requestDds;
        }

        public void ChangeHeaderTextColor(SolidColorBrush labelColor, SolidColorBrush valueColor)
        {
            viewModel.LabelForeground = labelColor;
            viewModel.ValueForeground = valueColor;
        }

        protected HeaderViewModel viewModel = new HeaderViewModel();

        public HeaderView()
        {
            InitializeComponent();
            this.DataContext = viewModel;
            Loaded += HeaderView_Loaded;
        }

        public void Create(ref IWpfEddlCommunicateFunction _eddlCommFunc)
        {
            viewModel.Create(ref _eddlCommFunc);
            // The Timer(TimerCallback) constructor passes the timer itself as the callback state,
            // which TimerCallback relies on when it casts state. Change(1000, -1) fires once after
            // one second with no period.
            Timer = new Timer(TimerCallback);

            if (Timer == null)
            {
                return;
            }

            Timer.Change(1000, -1);            
        }

        public void Create(ref string model, ref string devType, ref string devRev)
        {
            viewModel.Create(ref model, ref devType, ref devRev);
            this.DataContext = viewModel;
        }

        /// <summary>
        /// Runs on a thread-pool thread. The timer is re-armed as one-shot only after a successful
        /// refresh, so refreshes never overlap.
        /// </summary>
        public void TimerCallback(Object state)
        {
            try
            {
                viewModel.SetDeviceIcon();
                viewModel.SetDeviceInfo();

                Timer _timer = (Timer)state;
                _timer.Change(60000, -1);
            }
            catch(Exception)
            {
                // Any failure in the refresh or the re-arm stops all further refreshes.
                if (Timer != null)
                {
                    Timer.Dispose();
                    Timer = null;
                }
            }
        }

        public void Dispose()
        {
            if (Timer != null)
            {
                // Cancels any pending firing before the timer is released.
                Timer.Change(-1, -1);
                Timer.Dispose();
                Timer = null;
            }

            this.DataContext = null;
            viewModel = null;
        }

        public bool HeaderExpanded
        {
            get { return (bool)GetValue(HeaderExpandedProperty); }
            set { SetValue(HeaderExpandedProperty, value); }
        }

        private static void OnHeaderExpandedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var view = d as HeaderView;
            if (view != null)
            {
                view.UpdateHeaderView((bool)e.NewValue);
            }
        }

        private void UpdateHeaderView(bool expanded)
        {
            if (expanded)
            {
                expandedHeaderGrid.Visibility = System.Windows.Visibility.Visible;
                shrinkHeaderGrid.Visibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
                expandedHeaderGrid.Visibility = System.Windows.Visibility.Collapsed;
                shrinkHeaderGrid.Visibility = System.Windows.Visibility.Visible;
            }
        }

        private void HeaderView_Loaded(object sender, RoutedEventArgs e)
        {
            // The property-changed callback does not run for the default value, so the current
            // value is applied once the control has loaded.
            UpdateHeaderView(HeaderExpanded);
        }
    }
}
