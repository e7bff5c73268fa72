/*
 * Drives Wizard through next, back, back-to-first, finish and cancel with recording pages.
 * Provider creates a new Page for each id the wizard asks for and keeps it in Made. Each Page logs
 * which page handed over to it, so the tests can check the order of OnNext and OnBack calls, the
 * Navigated events and the final Current page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.WPF.Toolkit.Navigation;
using Xunit;

namespace Welbetor.Tests
{
    /// <summary>
    /// Part 125 (Welbetor.IA.WPF.Toolkit.Navigation): the page wizard that the verification tools
    /// drive through Next, Back, Back-to, Finish and Cancel.
    /// </summary>
    public class WizardNavigationTests
    {
        /// <summary>
        /// Logs each arrival as "next&lt;id" or "back&lt;id". It writes "-" when there is no
        /// previous page, which is how the first page is entered.
        /// </summary>
        private sealed class Page : IWizardPage
        {
            public Page(int id) { ID = id; }
            public int ID { get; }
            public string Name => "P" + ID;
            public List<string> Calls { get; } = new List<string>();
            public void GoNext() { }
            public void GoBack() { }
            public void Finish() { }
            public void Cancel() { }
            public void OnNext(IWizardPage from) => Calls.Add("next<" + (from?.ID.ToString() ?? "-"));
            public void OnBack(IWizardPage from) => Calls.Add("back<" + from.ID);
        }

        /// <summary>
        /// FirstPage is 1. Every CreatePage call stores a fresh page, so Made holds the most recent
        /// page for each id.
        /// </summary>
        private sealed class Provider : IWizardPageProvider
        {
            public readonly Dictionary<int, Page> Made = new Dictionary<int, Page>();
            public int FirstPage => 1;
            public IList<string> PageNames => new[] { "P1", "P2", "P3" };
            public IWizardPage CreatePage(int id, Wizard wizard) => Made[id] = new Page(id);
        }

        /// <summary>
        /// Navigated is subscribed before StartWizard, so the opening navigation is captured too.
        /// </summary>
        private static (Wizard wizard, Provider provider, List<NavigatedEventArgs> events) Start()
        {
            var provider = new Provider();
            var wizard = new Wizard(provider);
            var events = new List<NavigatedEventArgs>();
            wizard.Navigated += (s, e) => events.Add(e);
            wizard.StartWizard();
            return (wizard, provider, events);
        }

        [Fact]
        public void StartsOnTheProvidersFirstPageAndAnnouncesCurrent()
        {
            var provider = new Provider();
            var wizard = new Wizard(provider);
            var changed = new List<string>();
            // Subscribed before the start, so the only change announced is "Current".
            wizard.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            wizard.StartWizard();

            Assert.Same(provider.Made[1], wizard.Current);
            // The first page is entered with no previous page, hence "-".
            Assert.Equal(new[] { "next<-" }, provider.Made[1].Calls);
            Assert.Equal(new[] { "Current" }, changed);
        }

        [Fact]
        public void GoesNextAndBackWithHistory()
        {
            var (wizard, provider, events) = Start();
            wizard.GoNext(2);
            wizard.GoBack();

            Assert.Same(provider.Made[1], wizard.Current);
            var back = events.Last();
            Assert.Equal(NavigateEventTypes.Back, back.EventType);
            Assert.Same(provider.Made[2], back.From);
            Assert.Same(provider.Made[1], back.To);
            Assert.Equal(new[] { "next<-", "back<2" }, provider.Made[1].Calls);

            wizard.GoBack();   // only the first page is left: nothing happens
            Assert.Same(provider.Made[1], wizard.Current);
            // Three events: start, next and back. The second GoBack adds none.
            Assert.Equal(3, events.Count);
        }

        [Fact]
        public void GoesBackToAnEarlierPageInOneStep()
        {
            var (wizard, provider, events) = Start();
            wizard.GoNext(2);
            wizard.GoNext(3);
            events.Clear();

            // Returns from page 3 to the first page with a single BackTo event, and page 1 is told
            // it came from page 3.
            wizard.GoHead();

            Assert.Same(provider.Made[1], wizard.Current);
            var e = Assert.Single(events);
            Assert.Equal(NavigateEventTypes.BackTo, e.EventType);
            Assert.Same(provider.Made[3], e.From);
            Assert.Equal("back<3", provider.Made[1].Calls.Last());

            // Page 1 is now the only page in history, so GoBack raises no event.
            wizard.GoBack();   // pages 2 and 3 left history
            Assert.Single(events);
        }

        // Finish and Cancel report the current page and clear the history, but only when someone
        // listens to them.
        [Theory]
        [InlineData(true, true)]
        [InlineData(true, false)]
        [InlineData(false, true)]
        [InlineData(false, false)]
        public void FinishOrCancelClearsHistoryWhenHandled(bool finish, bool handled)
        {
            var (wizard, provider, _) = Start();
            wizard.GoNext(2);
            NavigatedEventArgs seen = null;
            // Subscribing only in the handled cases lets the test compare the wizard with and
            // without a listener.
            if (handled)
            {
                if (finish) wizard.Finished += (s, e) => seen = e;
                else wizard.Canceled += (s, e) => seen = e;
            }

            if (finish) wizard.Finish(); else wizard.Cancel();

            if (handled)
            {
                Assert.Equal(finish ? NavigateEventTypes.Finish : NavigateEventTypes.Cancel, seen.EventType);
                Assert.Same(provider.Made[2], seen.From);
                // A handled finish or cancel clears Current.
                Assert.Null(wizard.Current);
            }
            else
            {
                // With no listener, the wizard stays on page 2.
                Assert.Same(provider.Made[2], wizard.Current);
            }
        }
    }
}
