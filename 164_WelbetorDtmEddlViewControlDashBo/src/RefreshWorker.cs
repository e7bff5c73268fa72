/*
 * Collapses bursts of redraw requests into as few runs of one action as possible on a
 * BackgroundWorker. Refresh sets a pending flag and starts the worker when it is idle. When a run
 * finishes, RunWorkerCompleted starts one more run if requests arrived meanwhile. Any number of
 * requests during a run therefore lead to a single extra run.
 */
using System;
using System.ComponentModel;

namespace Welbetor.Dtm.EddlViewControl.DashBoard
{
    /// <summary>
    /// 再描画ワーカー。
    /// </summary>
    internal class RefreshWorker
    {
        /// <summary>
        /// 再描画アクション。
        /// </summary>
        private Action refreshAction = null;
        /// <summary>
        /// バックグラウンド処理バーカー。
        /// </summary>
        private BackgroundWorker refreshWorker = null;
        /// <summary>
        /// ロックオブジェクト。
        /// </summary>
        private object lockObject = new object();
        /// <summary>
        /// 再描画リクエストあり。
        /// </summary>
        private bool gotoRefreshAction = false;

        /// <summary>
        /// 初期化する。
        /// </summary>
        /// <param name="refreshAct">再描画アクション。</param>
        public RefreshWorker(Action refreshAct)
        {
            refreshAction = refreshAct;
        }

        /// <summary>
        /// 再描画のワーカ開始処理。
        /// </summary>
        private void StartRefreshWorker()
        {
            if (refreshWorker == null)
            {
                refreshWorker = new BackgroundWorker();
                refreshWorker.DoWork += new DoWorkEventHandler(RefreshWorker_DoWork);
                refreshWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(RefreshWorker_RunWorkerCompleted);
            }
            // When the worker is busy, the flag stays set and RunWorkerCompleted picks the request
            // up instead.
            if (!refreshWorker.IsBusy && gotoRefreshAction)
            {
                lock (lockObject)
                {
                    // Cleared before the run starts, so a request made while the action runs sets
                    // it again and is not lost.
                    gotoRefreshAction = false;
                }
                refreshWorker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// バックグラウンド処理実行後の終了処理。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RefreshWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (gotoRefreshAction)
            {
                lock (lockObject)
                {
                    gotoRefreshAction = false;
                }
                refreshWorker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// バックグラウンド処理を実行する。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RefreshWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // DoWork executes on a thread-pool thread, so the action itself must marshal any
            // access to the UI.
            if (refreshAction != null)
            {
                refreshAction();
            }
        }

        /// <summary>
        /// 再描画。
        /// </summary>
        public void Refresh()
        {
            lock (lockObject)
            {
                gotoRefreshAction = true;
            }
            StartRefreshWorker();
        }
    }
}
