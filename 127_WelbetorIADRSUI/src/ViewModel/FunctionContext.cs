/*
 * Tracks whether a UI function is busy and lets callers block until it is not. BeginProgress
 * resets a manual-reset event and sets IsBusy, EndProgress signals the event and clears IsBusy,
 * and WaitProgressCompleted blocks on that event. Each IsBusy change notifies
 * FunctionProviderManager and raises PropertyChanged, on the Dispatcher thread when one is
 * assigned.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Threading;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.UI.Interface;
using WPFMvvm = WPF.MVVM.Componets;
 
namespace Welbetor.IA.DRS.UI.ViewModel
{
    /// <summary>
    /// Context of the UI function, tracking progress and busy state
    /// </summary>
    public class FunctionContext : WPFMvvm::ObservableObject
    {
        #region Private Attributes
        private bool isBusy;
        /// <summary>
        /// Signaled means no progress is running, so waiters pass straight through while it stays
        /// set.
        /// </summary>
        private System.Threading.ManualResetEvent waitHandle = new System.Threading.ManualResetEvent(false);

        #endregion



        internal FunctionContext()
        {
            // Leaves the event signaled, so a wait before any BeginProgress returns at once.
            this.waitHandle.Reset();
            this.waitHandle.Set();
        }

        #region Internal Properties

        internal CultureInfo CurrentUICulture { set; get; }
        internal CultureInfo CurrentCulture { set; get; }
        internal Dispatcher Dispatcher { set; get; }
        internal FrameworkElement BaseElement { set; get; }
        internal IUIDataAccessAgent UIDataAccessAgent { set; get; }
        internal IUIFunction UIFrame { set; get; }
        #endregion


        internal void SetCustomActions(IEnumerable<YApplicationSpecificActionItem> customActions)
        {
        }

        internal void SetStandardActions(IEnumerable<YStandardActionItem> standardActions)
        {
        }


        #region Progress
        public IProgressUi BeginProgress(string message, CancelEventHandler cancelCallback)
        {
            this.waitHandle.Reset();
            this.IsBusy = true;
            return null;
        }

        public void EndProgress(IProgressUi progress)
        {
            this.waitHandle.Set();
            this.IsBusy = false;
        }
        #endregion

        #region MyRegion

        public bool WaitProgressCompleted()
        {
            // Blocks with no timeout until EndProgress signals the event; WaitOne without a
            // timeout returns true.
            return this.waitHandle.WaitOne();
        }

        public virtual bool IsBusy
        {
            get
            {
                return this.isBusy;
            }
            set
            {
                this.isBusy = value;
                // Manager listeners are told synchronously on the calling thread, while the
                // PropertyChanged below may be queued.
                FunctionProviderManager.Instance.RaiseOnFunctionChangedEvents();
                this.AsyncRaisePropertyChanged("IsBusy");
            }
        }        

        public void AsyncRaisePropertyChanged(string property)
        {
            if (this.Dispatcher != null)
            {
                // BeginInvoke queues the notification and returns at once, so bindings see the
                // change later on the dispatcher thread.
                this.Dispatcher.BeginInvoke(new Action(() =>
                {

                    this.RaisePropertyChanged(property);
                }));
            }
            else
            {
                // With no dispatcher assigned, the event fires on the caller's thread.
                this.RaisePropertyChanged(property);
            }
        }        

        #endregion
    }
}
