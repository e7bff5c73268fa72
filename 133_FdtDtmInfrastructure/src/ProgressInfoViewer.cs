/*
 * Reports the progress of an upload or download to either a callback or a progress UI. Instance
 * creates a viewer for one invoker name. StartProgress sets IsWorking and runs a polling loop that
 * renders the percentage about every 10 ms. The loop runs on a background task for upload and UI
 * download, and on the calling thread otherwise. UpdateProgress feeds totals to that loop under a
 * lock. StopProgress renders 100 percent, clears IsWorking to end the loop and releases the sinks,
 * so the instance cannot report again.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;
using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Fdt.Dtm.Infrastructure.DataTypes;
using Fdt.Frame.Ui;

namespace Fdt.Dtm.Infrastructure
{
    public class ProgressInfoViewer
    {
        public string Invoker { get; private set; }
        public bool IsWorking { get; private set; }

        /// <summary>
        /// Lock taken by StartProgress, UpdateProgress and FinalizeProgress when they change shared
        /// state.
        /// </summary>
        private readonly object _SyncObject = new object();
        private ProgressCallback _progressCallback;
        private Frame.Ui.IProgressUi _progressUi;
        private object _asyncState;
        private int _totalNum;
        private int _completedNum;

        private string _dtmName;

        /// <summary>
        /// Each constructor sets only one sink; RenderProgress picks whichever is non-null.
        /// </summary>
        private ProgressInfoViewer(string invoker, string dtmName, ProgressCallback progressCallback, object asyncState)
        {
            Invoker = invoker;
            _progressCallback = progressCallback;
            _asyncState = asyncState;
            _completedNum = 0;
            _totalNum = 0;
            IsWorking = false;
            _dtmName = dtmName;
        }

        private ProgressInfoViewer(string invoker, string dtmName, IProgressUi progressUi, object asyncState)
        {
            Invoker = invoker;
            _progressUi = progressUi;
            _asyncState = asyncState;
            _completedNum = 0;
            _totalNum = 0;
            IsWorking = false;
            _dtmName = dtmName;
        }

        private void ViewProgress(string invoker, DtmOperationCancellationToken cancellationToken)
        {
            // Ignores a start whose name differs from the name given at creation.
            if (Invoker != invoker)
            {
                return;
            }
            // The do-while renders at least once, even if IsWorking has already been cleared.
            do
            {
                if (cancellationToken != null)
                {
                    cancellationToken.ThrowIfCancellationRequested();
                }
                var progressInfo = new ProgressInfo();

                // Computed in float as (100 / total) * completed, then truncated: total 3 and
                // completed 2 give 66.66, shown as 66. A total of zero shows 0.
                progressInfo.PercentComplete =  (_totalNum == 0) ? 0 : (int)(((float)100 / _totalNum) * _completedNum);
                // Any invoker other than Upload, including DownloadFromBL, gets the downloading
                // message.
                if (invoker == ProgressInvoker.UPLOAD)
                {
                    progressInfo.Message = "Uploading Parameters for " + _dtmName;
                }
                else
                {
                    progressInfo.Message = "Downloading Parameters for " + _dtmName;
                }
                RenderProgress(progressInfo);
                // The 10 ms pause sets how often the loop refreshes.
                Thread.Sleep(10);
            }
            while (IsWorking);
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void RenderProgress(ProgressInfo progressInfo)
        {
            try
            {
                // The callback is used first when set. Exceptions from either sink are swallowed,
                // so only cancellation ends the loop early.
                if (_progressCallback != null)
                {
                    _progressCallback(progressInfo, _asyncState);
                }
                else if (_progressUi != null)
                {
                    _progressUi.UpdateProgress(progressInfo);
                }
            }
            catch (Exception)
            {

            }
        }

        public void StartProgress(string progressInvoker, DtmOperationCancellationToken cancellationToken)
        {
            // A run needs a sink, a non-empty invoker and no run already in progress.
            if (((_progressUi == null) && (_progressCallback == null)) || (IsWorking) || string.IsNullOrEmpty(progressInvoker))
            {
                return;
            }
            lock (_SyncObject)
            {
                IsWorking = true;
            }
            // Upload and UI download run the loop on a task, so the caller returns at once. Any
            // other invoker blocks here until StopProgress runs on another thread or cancellation
            // throws.
            if (progressInvoker == ProgressInvoker.UPLOAD || progressInvoker == ProgressInvoker.DOWNLOAD_FROM_UI)
            {
                Task.Factory.StartNew(()=>ViewProgress(progressInvoker, cancellationToken));
            }
            else
            {
                ViewProgress(progressInvoker, cancellationToken);
            }
        }

        /// <summary>
        /// Values are dropped unless a run is active and the invoker matches; the lock makes total
        /// and completed change together.
        /// </summary>
        public void UpdateProgress(string invoker, int total, int completed)
        {
            if (((_progressUi == null) && (_progressCallback == null)) || (!IsWorking))
            {
                return;
            }
            lock (_SyncObject)
            {
                if (Invoker != invoker)
                {
                    return;
                }
                _totalNum = total;
                _completedNum = completed;
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public void StopProgress(string invoker, bool isRender = true)
        {
            // Stopping needs a sink, an active run and the same invoker name.
            if (((_progressUi == null) && (_progressCallback == null)) || (!IsWorking) || (Invoker != invoker))
            {
                return;
            }
            try
            {
                if (isRender)
                {
                    // One final render at 100 percent before the loop is stopped.
                    this.RenderProgress(new ProgressInfo(100));
                }
            }
            catch (Exception)
            {

            }

            // Clearing IsWorking lets the polling loop exit after its current pass.
            FinalizeProgress();
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void FinalizeProgress()
        {
            try
            {
                lock (_SyncObject)
                {
                    IsWorking = false;
                    if (_progressUi != null)
                    {
                        // The UI is disposed here, so the viewer owns any UI passed to Instance.
                        _progressUi.Dispose();
                        _progressUi = null;
                    }
                    _progressCallback = null;
                    _asyncState = null;
                    _completedNum = 0;
                    _totalNum = 0;
                    // An empty Invoker makes later Update and Stop calls with the old name do
                    // nothing.
                    Invoker = String.Empty;
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Returns null when neither sink is given, so callers must check before use. A callback
        /// wins over a UI when both are passed.
        /// </summary>
        public static ProgressInfoViewer Instance(string invoker, string dtmName, ProgressCallback progressCallback, IProgressUi progressUi, object asyncState)
        {
            if (progressCallback != null)
            {
                return new ProgressInfoViewer(invoker, dtmName, progressCallback, asyncState);
            }
            else if (progressUi != null)
            {
                return new ProgressInfoViewer(invoker, dtmName, progressUi, asyncState);
            }
            else
            {
                return null;
            }
        }
    }
}
