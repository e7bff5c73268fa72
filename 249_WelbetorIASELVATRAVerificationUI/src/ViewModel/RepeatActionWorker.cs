/*
 * Runs an action repeatedly on a BackgroundWorker. The action runs once at start, then again
 * whenever the interval has passed since the last run that asked to continue, or at once on
 * request. The action gets a callback it must call when a run ends; no new run starts until then,
 * and ContinueWork false ends the loop. When the loop stops, by that or by cancellation, the
 * completed callback reports whether it was canceled, and the busy flag is cleared so StartWorker
 * can run again.
 */
using System;
using System.ComponentModel;

namespace Welbetor.IA.SELVATRA.Verification.UI.ViewModel
{
    public class RepeatActionEventArgs : EventArgs
    {
        /// <summary>
        /// False tells the worker loop to stop after this run.
        /// </summary>
        public bool ContinueWork { get; private set; }

        public RepeatActionEventArgs(bool continueWork)
        {
            this.ContinueWork = continueWork;
        }
    }
    public class RepeatActionResultArgs : EventArgs
    {
        public bool Cancelled { get; private set; }

        public RepeatActionResultArgs(bool canceled)
        {
            this.Cancelled = canceled;
        }
    }
    public class RepeatActionWorker
    {
        /// <summary>
        /// Default gap of five minutes between runs, changeable through SetInterval.
        /// </summary>
        TimeSpan intervalTime = new TimeSpan(0, 5, 0);
        BackgroundWorker worker;
        /// <summary>
        /// Set by StartWorker and cleared only in the completion handler, so StartWorker calls made
        /// during a loop are ignored.
        /// </summary>
        bool isWorkerBusy;
        /// <summary>
        /// Request to skip the remaining wait; the loop clears it once it acts on it.
        /// </summary>
        bool executeImmediately;
        Action preDoRepeatAction;
        Action<Action<RepeatActionEventArgs>> repeatAction;
        Action<RepeatActionResultArgs> repeatCompletedCallback;

        public RepeatActionWorker(
            Action<Action<RepeatActionEventArgs>> repeatAct,
            Action<RepeatActionResultArgs>  completedCallback, Action preDoRepeatAct = null)
        {
            this.repeatAction = repeatAct;
            this.repeatCompletedCallback = completedCallback;
            this.preDoRepeatAction = preDoRepeatAct;
        }

        public void GoToExecuteImmediately()
        {
            this.executeImmediately = true;
        }

        public void SetInterval(TimeSpan timeSpan)
        {
            this.intervalTime = timeSpan;
        }

        public bool IsBusy
        {
            get
            {
                if (worker == null)
                {
                    return false;
                }
                return worker.IsBusy;
            }
        }

        public void StartWorker()
        {
            if (isWorkerBusy)
            {
                return;
            }

            // An earlier request is dropped here, since the first run of a new loop happens at
            // once.
            executeImmediately = false;

            //先cancel上次未結束的process
            CancelWorker();

            isWorkerBusy = true;

            // A new BackgroundWorker is made for each start, so IsBusy reflects only the latest
            // loop.
            worker = new BackgroundWorker()
            {
                WorkerReportsProgress = true,
                WorkerSupportsCancellation = true
            };

            worker.DoWork += OnRepeatActionWorkerDoWork;
            worker.RunWorkerCompleted += OnDoRepeatActionCompleted;

            worker.RunWorkerAsync();
        }

        public void CancelWorker()
        {
            //先cancel上次未結束的process
            if (worker != null && worker.IsBusy)
            {
                worker.CancelAsync();
            }
        }

        void OnRepeatActionWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker repeAction_worker = sender as BackgroundWorker;

            // currentTime marks when the latest run began, and the callback copies it into
            // lastTime. The interval is therefore measured from the start of the last continuing
            // run. With five minutes, a run that starts at minute 0 and takes 2 minutes makes the
            // next one due just after minute 5, not minute 7.
            DateTime currentTime = DateTime.Now;
            DateTime lastTime = currentTime;

            // callback的作用是來隔離執行repeat action 的主體code and timing logic, 這樣假如主體code以後要更改的話，不用改到timing logic
            bool isCanExecuteNext = false;
            bool continueWork = true;
            // May be called from any thread the action uses; it only sets flags that the loop
            // polls.
            Action<RepeatActionEventArgs> callback = (result) => {
                if (result.ContinueWork)
                {
                    lastTime = currentTime;
                }
                continueWork = result.ContinueWork;
                isCanExecuteNext = true;
            };

            // A cancel requested before the loop begins skips both the preparation step and every
            // run.
            if (repeAction_worker.CancellationPending)
            {
                e.Cancel = true;
                return;
            }

            // Preparation runs on the worker thread once per start, before the first run.
            OnPreDoRepeatAction();

            isCanExecuteNext = false;
            currentTime = DateTime.Now;
            //第一次執行run 一次
            DoRepeatAction(callback);

            // Each pass sleeps 10 ms; a new run is considered only after the previous one has
            // called back.
            while (!e.Cancel && continueWork)
            {
                bool runnow = false;

                if (isCanExecuteNext)
                {
                    if (!continueWork)
                    {
                        break;
                    }

                    // Cancellation is noticed only after the current run has called back.
                    if (repeAction_worker.CancellationPending)
                    {
                        e.Cancel = true;
                        return;
                    }

                    // An immediate request takes priority over the interval check and is consumed
                    // here.
                    if (executeImmediately)
                    {
                        executeImmediately = false;
                        runnow = true;
                    }
                    else if (DateTime.Now - lastTime > intervalTime)
                    {
                        runnow = true;
                    }
                }

                //If the previous run was not completed when the specified time has elapsed, wait for completion and then start the next run.
                //因此當還沒做完第一次Run，真正的間隔時間都會是interval + 第一次回應時間
                if (runnow)
                {
                    isCanExecuteNext = false;
                    currentTime = DateTime.Now;
                    DoRepeatAction(callback);
                }

                System.Threading.Thread.Sleep(10);
            }
        }

        private void OnPreDoRepeatAction()
        {
            if (preDoRepeatAction != null)
            {
                preDoRepeatAction();
            }
        }

        /// <summary>
        /// With no action set, the run reports ContinueWork false at once, so the loop ends after
        /// the first run.
        /// </summary>
        void DoRepeatAction(Action<RepeatActionEventArgs> callback)
        {
            if (repeatAction != null)
            {
                repeatAction(callback);
            }
            else
            {
                callback(new RepeatActionEventArgs(false));
            }
        }

        /// <summary>
        /// e.Cancelled is true only on the paths where DoWork set e.Cancel before returning.
        /// </summary>
        void OnDoRepeatActionCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (repeatCompletedCallback != null)
            {
                repeatCompletedCallback(new RepeatActionResultArgs(e.Cancelled));
            }

            // Cleared after the callback, so a StartWorker call made from inside that callback is
            // ignored.
            isWorkerBusy = false;
        }
    }
}
