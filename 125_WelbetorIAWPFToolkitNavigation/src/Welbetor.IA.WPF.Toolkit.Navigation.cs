using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using Welbetor.IA.WPF.Toolkit.MVVM;

namespace Welbetor.IA.WPF.Toolkit.Navigation
{
    /// <summary>
    /// This control implements a Wizard control.
    /// The following several events would be raised :
    /// Navigated :Navigate between pages would raise event Navigated.
    /// Finished :  The event is triggered when all work is done.
    ///             In this case, all history status and data should clear.
    /// Canceled : The event is triggered when wizard work is terminated.
    ///             All history statu,s and data should clear.
    /// The wizard would create page in the PageProvider.Wizard is just do connection instead of implementation of actually user control.
    /// All of the functions related to inside pages, inlcuding Next, Finish, Back etc.
    /// will be called by inside pages. 
    /// </summary>
    public sealed class Wizard : ObservableObject
    {
        /// <summary>
        /// Constructor of Wizard which will take a page provider.PageProvider
        /// would create page and the wizard can use PageProvider to create a new 
        /// page directly via its ID.
        /// </summary>
        /// <param name="pageProvider"></param>
        public Wizard(IWizardPageProvider pageProvider)
        {
            this.PageProvider = pageProvider;

            //
            // Notify that Current changed whenever the wizard navigates.
            // 
            Navigated += (s, e) =>
            {
                // Current is computed from history and has no setter, so this handler is the only
                // place its change is announced; Finish and Cancel clear history without raising
                // it.
                RaisePropertyChanged("Current");
            };
        }

        public IWizardPageProvider PageProvider
        {
            get;
            private set;
        }

        /// <summary>
        /// Current page.
        /// </summary>
        public IWizardPage Current
        {
            get
            {
                // Stack enumeration starts at the top, so the first item is the most recently
                // pushed page; null when history is empty.
                return HistoryStack.FirstOrDefault();
            }
        }

        /// <summary>
        /// Raise Navigated as users click Next, Back and finish.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void RaiseNavigatedEvent(object sender, NavigatedEventArgs args)
        {
            // Copying the delegate to a local is not done here, so a handler removed on another
            // thread between the check and the call could leave it null.
            if (Navigated != null)
            {
                Navigated(sender, args);
            }
        }

        /// <summary>
        /// Create a new page but do not proceed to this page.
        /// This function would simply create a new page.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private IWizardPage CreatePage(int id)
        {
           // The wizard passes itself so pages can call back into GoNext, GoBack, Finish and
           // Cancel.
           return PageProvider.CreatePage(id, this);
        }      

        /// <summary>
        /// Start a new wizard.
        /// Clear all history data and go to the given first page, or to
        /// the first page of the PageProvider if none is given.
        /// </summary>
        /// <param name="firstPage">First page. Usually it has higher priority
        /// as 1st page.</param>
        public void StartWizard( IWizardPage firstPage = null)
        {
            // History is cleared before the first page is created, so Current is null while the
            // provider builds it and the first Navigated event has From set to null.
            HistoryStack.Clear();
            if (firstPage == null)
            {
                firstPage = CreatePage(PageProvider.FirstPage);
            }
            GoNext(firstPage);
        }

        /// <summary>
        /// Go to next page. The given page is pushed to history and
        /// becomes the current page.
        /// </summary>
        /// <param name="next"></param>
        public void GoNext(IWizardPage next)
        {
            IWizardPage current = Current;
            // Push happens before the event so handlers, including the Current property
            // notification, already see the new page. Current is read first so the event and
            // OnNext receive the page being left, which is null on the first page.
            HistoryStack.Push(next);
            RaiseNavigatedEvent(this, new NavigatedEventArgs(NavigateEventTypes.Next, current, next));
            // The page's OnNext runs after Navigated handlers, so it sees any state they changed.
            next.OnNext(current);
        }

        /// <summary>
        /// Go next by id. Wizard would create a page of that id and go next.
        /// </summary>
        /// <param name="next">next page</param>
        public void GoNext(int next)
        {
            IWizardPage page = CreatePage(next);
            GoNext(page);
        }

        /// <summary>
        /// Go back from current page to previous page. The current page
        /// is removed from history.
        /// </summary>
        public void GoBack()
        {
            // Back needs a page below the current one; with one page or none, the call does
            // nothing and no event is raised.
            if (HistoryStack.Count()>1)
            {
                IWizardPage from=HistoryStack.Pop();
                IWizardPage to = Current;
                // After popping with more than one page, Current cannot be null unless a null page
                // was pushed.
                if (to != null)
                {
                    RaiseNavigatedEvent(this,new NavigatedEventArgs(NavigateEventTypes.Back, from, to));
                    to.OnBack(from);
                }
            }
        }

        /// <summary>
        /// Finish the wizard: raise Finished and clear history.
        /// </summary>
        public void Finish()
        {
            // History is cleared only when a Finished handler is attached; with no handler, the
            // history and current page stay as they were.
            if (Finished != null)
            {
                Finished(this, new NavigatedEventArgs(
                    NavigateEventTypes.Finish,Current));
                // Clearing after the handlers run lets them still read Current; afterwards Current
                // is null, but no Navigated event is raised, so no change notification for Current
                // is sent.
                HistoryStack.Clear();
            }
        }

        /// <summary>
        /// Trigger a cancel event and stop current Wizard.
        /// </summary>
        public void Cancel()
        {
            // As in Finish, history is cleared only when a Canceled handler exists, and after
            // handlers have run.
            if (Canceled != null)
            {
                Canceled(this, new NavigatedEventArgs(
                    NavigateEventTypes.Cancel, Current));
                HistoryStack.Clear();
            }
        }

        /// <summary>
        /// Go the head page of current wizard
        /// </summary>
        public void GoHead()
        {
            // LastOrDefault on a Stack returns the bottom item, the first page pushed since the
            // last clear. With an empty history nothing happens.
            IWizardPage page=HistoryStack.LastOrDefault();
            if (page != null)
            {
                // Going back by ID stops at the most recent page with that ID, so if the head's ID
                // was pushed again later, this lands on that later copy rather than the head.
                GoBackTo(page.ID);
            }
        }

        /// <summary>
        /// Go to the page of given id.
        /// </summary>
        /// <param name="id"></param>
        public void GoBackTo(int id)
        {
            // Stack enumerates from top (most recent) to bottom, so this finds the most recent
            // visit of the id when the same id was pushed more than once; older copies below it
            // stay in history.
            IWizardPage page=HistoryStack.FirstOrDefault(p=>id==p.ID);
            if (page != null && !Object.ReferenceEquals(Current, page))
            {
                IWizardPage from = Current;
                // Pops until the found page is on top. Because the page was found in the stack and
                // is not the current one, the loop ends before the stack empties; at least one pop
                // always happens.
                do
                {
                    HistoryStack.Pop();
                }
                while (!Object.ReferenceEquals(Current, page));
                // Current is the found page here, so To is the target and From is the page that
                // was on top before the pops. Only one event is raised however many pages were
                // removed.
                RaiseNavigatedEvent(this,new NavigatedEventArgs(NavigateEventTypes.BackTo,from,Current));
                page.OnBack(from);
            }
        }

        /// <summary>
        /// A stack contains all history pages. 
        /// </summary>
        private Stack<IWizardPage> HistoryStack = new Stack<IWizardPage>();

        /// <summary>
        /// Navigated event. Raised when Wizard Goto Next page.Go previous
        /// </summary>
        public event EventHandler<NavigatedEventArgs> Navigated;

        /// <summary>
        /// Finished event. Raised when the wizard is finished.
        /// </summary>
        public event EventHandler<NavigatedEventArgs> Finished;

        /// <summary>
        /// Canceled event. Raised when the wizard is canceled.
        /// </summary>
        public event EventHandler<NavigatedEventArgs> Canceled;
    }

    /// <summary>
    /// Numeric values are explicit, so code that stores or compares them as integers keeps working
    /// if members are reordered.
    /// </summary>
    public enum NavigateEventTypes
    {
        None=0,
        Next=1,
        Back=2,
        Finish=3,
        Cancel=4,
        BackTo=5,
    }

    /// <summary>
    /// Event handler of Navigated. Would be raised as Wizard navigates
    /// between different pages. All message of navigation was contained in its
    /// argument.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public delegate void NavigatedEventHandler(object sender, NavigatedEventArgs e);
    /// <summary>
    /// Contains all event information about Navigated event.
    /// </summary>
    public class NavigatedEventArgs : EventArgs
    {
        /// <summary>
        /// To defaults to null; Finish and Cancel events set only From, the page that was current.
        /// </summary>
        public NavigatedEventArgs(NavigateEventTypes eventType, IWizardPage from,
             IWizardPage to=null)
        {
            this.From = from;
            this.To = to;
            this.EventType = eventType;
        }

        public IWizardPage From
        {
            get;
            private set;
        }

        public IWizardPage To
        {
            get;
            private set;
        }

        public NavigateEventTypes EventType
        {
            get;
            private set;
        }
    }

    /// <summary>
    /// Event handler of Finished event emited by Wizard class.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public delegate void FinishedEventHandler(object sender, FinishedEventArgs e);
    /// <summary>
    /// Event arg of Finished event raised by Wizard class.
    /// Contains extra data.Data was sent by pages.It could be
    /// MessageBoxResult, 
    /// </summary>
    public class FinishedEventArgs : EventArgs
    {
       public FinishedEventArgs(object extraData)
       {
           this.ExtraData = extraData;
       }

       public object ExtraData
       {
           get;
           private set;
       }
    }


    /// <summary>
    /// Event handler of Canceled event emited by Wizard class.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public delegate void CancelEventHandler(object sender, CanceledEventArgs e);
    /// <summary>
    /// Event arg of Canceled event raised by Wizard class.
    /// Contains extra data.Data was sent by pages.It could be
    /// MessageBoxResult, etc.
    /// </summary>
    public class CanceledEventArgs : EventArgs
    {
        /// <summary>
        /// No constructor sets ExtraData, so it always stays null.
        /// </summary>
        public CanceledEventArgs()
        {
        }


        public object ExtraData
        {
            get;
            private set;
        }
    }


    /// <summary>
    /// Page provider is responsible for providing pages for Wizard class.
    /// </summary>
    public interface IWizardPageProvider
    {
        /// <summary>
        /// First page ID
        /// </summary>
        int FirstPage
        {
            get;
        }

        /// <summary>
        /// Create page from ID and Wizard.
        /// </summary>
        /// <param name="id">Page ID</param>
        /// <param name="wizard">Wizard instance.</param>
        /// <returns>New page.</returns>
        IWizardPage CreatePage(int id, Wizard wizard);

        /// <summary>
        /// All page names. Using this provide to locate page.
        /// </summary>
        IList<String> PageNames
        {
            get;
        }     
    }
 
    /// <summary>
    /// Interface of Wizard Page. Page class that implements this interface
    /// has ability to connect with Wizard class and navigate to other pages.
    /// We recommand all stuffs that uses this navigation should implement it.
    /// </summary>
    public interface IWizardPage
    {
        /// <summary>
        /// ID of the page
        /// </summary>
        int ID
        {
            get;
        }

        /// <summary>
        /// Name of the page.
        /// </summary>
        String Name
        {
            get;
        }

        /// <summary>
        /// Go to next page. Is page wants to navigate to next page,
        /// page must call this method.
        /// </summary>
        void GoNext();  

        /// <summary>
        /// Be called by before page to yield a chance to do something 
        /// when created.
        /// </summary>
        /// <param name="from">Previous page.</param>
        void OnNext(IWizardPage from);

        /// <summary>
        /// Go previous page. Is page wants to navigate to previous page,
        /// page must call this method.
        /// </summary>
        void GoBack();

        /// <summary>
        /// Be called by the future page to yield a chance to do something 
        /// when navigate back to this page.
        /// </summary>
        /// <param name="from">Sourc page.</param>
        void OnBack(IWizardPage from);


        /// <summary>
        /// Indicate this wizard finished.
        /// </summary>
        void Finish();

        /// <summary>
        /// Call this method when user select cancel.
        /// </summary>
        void Cancel();
    }   
}
