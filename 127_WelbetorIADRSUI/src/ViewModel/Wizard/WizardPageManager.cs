/*
 * Drives a wizard made of page view models kept in insertion order and tracked by a current index.
 * Next and Back let the current page choose the target index and call back into ActivePage.
 * ActivePage deactivates the old page, moves the index and starts a BackgroundWorker that posts
 * back to the UI dispatcher to activate the new page. Actions shown in the host come from the
 * current page, and custom action ids 1 and 2 are reserved for Back and Next.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;

namespace Welbetor.IA.DRS.UI.ViewModel.Wizard
{
    public class WizardPageManager:DRSFunctionViewModel
    {
        /// <summary>
        /// List order is the step order; indices passed to ActivePage are positions in this list.
        /// </summary>
        List<WizardPageBaseViewModel> pages = new List<WizardPageBaseViewModel>();
        int currentPageIndex = 0;

        /// <summary>
        /// Its DoWork handler only posts work to the dispatcher, so page activation runs on the UI
        /// thread after ActivePage has returned.
        /// </summary>
        BackgroundWorker activeWorker;


        public WizardPageManager()
        {
            activeWorker = new BackgroundWorker();
            activeWorker.DoWork += OnActivePage; 
        }


        public IList<ProgressItem> Progress
        {
            get
            {
                // Built anew on every read from the pages whose IsActiveStep is true; inactive
                // pages take no slot in the progress list.
                var progress = new List<ProgressItem>();
                foreach(var page in pages)
                {
                    if(page.IsActiveStep)
                    {
                        progress.Add(new ProgressItem()
                        {
                            Name = page.Step,
                            IsCurrent = (page== CurrentPage)
                        });
                    }    
                }
                return progress;
            }

        }

        public int PagesCount
        {
            get
            {
                if(pages != null )
                {
                    return pages.Count();
                }
                return 0; 
            }
        }

        public void AddPage(WizardPageBaseViewModel page)
        {
            if(page != null )
                pages.Add(page);
        }

        public void ClearPages()
        {
            pages.Clear();
            currentPageIndex = 0;
            // Raises Progress so bound views drop the old steps; CurrentPage is not raised here.
            UpdateProgress();
        }

        public int FindPageIndex(WizardPageBaseViewModel page)
        {
           // Returns -1 when the page is not in the list.
           return pages.FindIndex(0,  PagesCount, (p) => { return p == page; });
        }

        public void ActivePage(int page)
        {
            // Selecting the current index again does nothing, so the page is not deactivated and
            // reactivated.
            if (page == currentPageIndex) return;
            if (page < 0 || page >= pages.Count || currentPageIndex >= pages.Count) return; 

            var oldPage = currentPageIndex;
            // OnDeactivePage receives the index being moved to, while the new page later receives
            // the index it came from.
            if(CurrentPage != null)
                CurrentPage.OnDeactivePage(page);

            currentPageIndex = page;

            UpdateProgress();

            // The old index travels as the worker argument, since currentPageIndex already holds
            // the new one when the handler runs.
            activeWorker.RunWorkerAsync(oldPage);
        }

        public WizardPageBaseViewModel  CurrentPage
        {
            get
            {
                if(pages != null && pages.Count > 0 && currentPageIndex >= 0 )
                {
                    return pages[currentPageIndex];
                }
                return null; 
            }
        }

        public void UpdateProgress()
        {
            RaisePropertyChanged("Progress");
        }

        private void OnActivePage(object sender, DoWorkEventArgs e)
        {
            // Without a FunctionContext there is no dispatcher to use, so the new page is not
            // activated and CurrentPage is not raised.
            if (this.FunctionContext == null) return;

            // ContextIdle priority lets higher-priority dispatcher work finish before the new page
            // activates and the view switches to it.
            this.FunctionContext.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (CurrentPage != null)
                    CurrentPage.OnActivePage(Convert.ToInt32(e.Argument));

                RaisePropertyChanged("CurrentPage");

                FunctionProviderManager.Instance.RaiseOnFunctionChangedEvents();

            }), System.Windows.Threading.DispatcherPriority.ContextIdle, null);
        }

        public void OnNext()
        {
            // The current page calls back with the index to show, so every move passes the range
            // checks in ActivePage.
            CurrentPage.OnNext((p) => { ActivePage(p); });
        }

        public void OnBack ()
        {
            CurrentPage.OnBack((p) => { ActivePage(p); });
        }
        public override void Initialize(FunctionContext functionContext)
        {
            base.Initialize(functionContext);

            // Only pages added before this call receive the function context.
            foreach (var page in pages)
            {
                page.Initialize(functionContext);
            }
        }

        public override IEnumerable<YApplicationSpecificActionItem> CustomActions
        {
            get
            {
                if (CurrentPage != null)
                    return CurrentPage.CustomActions;

                return new List<YApplicationSpecificActionItem>();
            }
        }


		public override IEnumerable<YStandardActionItem> StandardActions
        {
            get
            {
                if (CurrentPage != null)
                    return CurrentPage.StandardActions;

                return new List<YStandardActionItem>();
            }
        }

        public override void InvokeCustomAction(int actionId)
        {
            // These two ids are handled here and never reach the page; any other id goes to the
            // current page.
            const int ACTION_ID_Back = 1;
            const int ACTION_ID_Next = 2;

            if (actionId == ACTION_ID_Next)
            {
                OnNext();
            }
            else if(actionId == ACTION_ID_Back)
            {
                OnBack();
            }
            else if( CurrentPage != null)
            {
                CurrentPage.InvokeCustomAction(actionId); 
            }
            // Raised after every custom action, including Back and Next, so the host re-reads the
            // action lists.
            FunctionProviderManager.Instance.RaiseOnFunctionChangedEvents();
        }

		public override void InvokeStandardAction(YStandardActionId actionId)
        {
            if(CurrentPage !=null)
            {
                CurrentPage.InvokeStandardAction(actionId);
            }
        }
    }
}
