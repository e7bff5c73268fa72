/*
 * Code-behind for the event type tab control. Its mouse-down handler stops the user from leaving
 * the selected tab while the view model reports pending changes. Instead, the handler shows the
 * view model's warning and puts the selection back on the original tab.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Welbetor.IA.Rcct4.Dtm.Ui.EventManagement.Model;
using Welbetor.IA.Rcct4.Dtm.Ui.EventManagement.ViewModel;

namespace Welbetor.IA.Rcct4.Dtm.Ui.EventManagement.View
{
    /// <summary>
    /// Interaction logic for EventTypeTabControl.xaml
    /// </summary>
    public partial class EventTypeTabControl : UserControl
    {
        public EventTypeTabControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs for a tab item, which is the sender. DataContext must be an
        /// EventTypeTabControlViewModel, because vm is used without a null check.
        /// </summary>
        private void PreviewMouseDownHandler(object sender, MouseButtonEventArgs e)
        {
            EventTypeTabControlViewModel vm = DataContext as EventTypeTabControlViewModel;
            if (vm.HasPendingChanges)
            {
                var tabItem = sender as TabItem;
                int currentIndex = this.EventsTabControl.SelectedIndex;
                // A click on the tab that is already selected is let through unchanged.
                if (tabItem != EventsTabControl.Items[currentIndex] as TabItem)
                {
                    // BeginInvoke queues this work so it runs after the current click is handled.
                    // By then the click may already have changed the selection, and this work sets
                    // it back.
                    this.Dispatcher.BeginInvoke(new System.Action(() =>
                    {
                        vm.ShowPendingChangesWarning();
                        this.EventsTabControl.SelectedIndex = currentIndex;
                        (this.EventsTabControl.Items[currentIndex] as TabItem).Focus();

                    }));                    
                }              
            }
        }
    }
}
