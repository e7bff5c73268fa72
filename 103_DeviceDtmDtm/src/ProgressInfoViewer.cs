/*
 * Reports percentage progress for one named invoker at a time through a progress callback.
 * StartProgress claims the viewer and sets the working flag. ViewProgress, run for that same
 * invoker, then reports every 500 ms until StopProgress clears the flag, the cancellation token
 * throws, or about 200 polls pass without an UpdateProgress call, which restarts that count.
 * Update and Stop calls from any other invoker are ignored. When the loop ends the callback is
 * dropped, so a second session on the same instance returns early.
 */
using Fdt;
using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;
using System;
using System.Threading;

namespace DeviceDtm.Dtm {
    public class ProgressInfoViewer {
        protected string _invoker;
        protected ProgressCallback _progress;
        protected AsyncCallback _callback;
        protected object _asyncState;
        protected int _totalNum;
        protected int _completedNum;
        protected bool _isWorking;
        // 100 seconds (wait count * 500ms in thread period), 200 times
        // ステータス取得で0.5s*200回待つ
        protected int _maxWaitCount;

        /// <summary>
        /// Lock shared by StartProgress, UpdateProgress and StopProgress around the invoker check
        /// and the fields they set.
        /// </summary>
        protected readonly object _SyncObject = new object();

        public ProgressInfoViewer(ProgressCallback progress, AsyncCallback callback, object asyncState) {
            this._invoker = "";
            this._progress = progress;
            this._callback = callback;
            this._asyncState = asyncState;
            this._completedNum = 0;
            this._totalNum = 0;
            this._isWorking = false;
            this._maxWaitCount = 200;
        }

        public void ViewProgress(string invoker, DtmOperationCancellationToken cancellationToken) {
            // Returns at once unless StartProgress already registered this same invoker.
            if(this._invoker != invoker) {
                return;
            }

            while(true) {
                // When cancellation throws here, FinalizeProgress below is not reached.
                cancellationToken.ThrowIfCancellationRequested(); // キャンセルのポーリング
                // Before any UpdateProgress the total is 0, so 0% is reported instead of dividing
                // by zero; otherwise, for example, total 8 and completed 3 give 100/8*3 = 37.5,
                // truncated to 37.
                if(this._totalNum == 0) {
                    this._progress.Invoke(new ProgressInfo(0), this._asyncState);
                } else {
                    // 現在の進捗状況出力する
                    this._progress.Invoke(new ProgressInfo((int)(100 / (float)this._totalNum * this._completedNum)), this._asyncState);
                }
                // スレッドスリープ
                Thread.Sleep(500);
                // Each 500 ms pass uses one remaining wait, so 200 waits give about 100 s after
                // the last UpdateProgress.
                this._maxWaitCount--;

                // ループ終了の条件（最大停止時間 or 完了）
                if(this._isWorking == false || this._maxWaitCount <= 0) {
                    break;
                }
            }

            this.FinalizeProgress();
        }

        public void StartProgress(string invoker) {
            // Ignored while a session runs, so a second invoker cannot take over the viewer until
            // the first one stops.
            if(this._progress == null || this._isWorking) {
                return;
            }

            lock(this._SyncObject) {
                this._invoker = invoker;
                this._isWorking = true;
            }
        }

        /// <summary>
        /// Replaces the totals rather than adding to them and restarts the 200-poll timeout; calls
        /// made before StartProgress or from another invoker are dropped.
        /// </summary>
        public void UpdateProgress(string invoker, int total, int completed) {
            if(this._progress == null || this._isWorking == false) {
                return;
            }

            lock(this._SyncObject) {
                if(this._invoker != invoker) {
                    return;
                }

                this._totalNum = total;
                this._completedNum = completed;
                // スレッドのスリープ時間に応じて、最大待機回数を再設定
                this._maxWaitCount = 200;
            }
        }

        /// <summary>
        /// Only clears the working flag; ViewProgress sees this after its current sleep and then
        /// finalizes.
        /// </summary>
        public void StopProgress(string invoker) {
            if(this._progress == null || this._isWorking == false) {
                return;
            }

            lock(this._SyncObject) {
                if(this._invoker != invoker) {
                    return;
                }

                this._isWorking = false;
            }
        }

        /// <summary>
        /// After this the progress callback is null, so StartProgress, UpdateProgress and
        /// StopProgress all return at their first check.
        /// </summary>
        protected void FinalizeProgress() {
            this._progress = null;
            this._callback = null;
            this._asyncState = null;
            this._completedNum = 0;
            this._totalNum = 0;
            this._invoker = "";
            this._maxWaitCount = 0;
        }
    }
}
