/*
 * Runs the device rollback on a BackgroundWorker once its window has loaded, then sets the
 * window's DialogResult from the outcome. The worker releases write protection, hooks
 * RollBackManager.RollbackCompleted and starts the rollback; on success it restores write
 * protection. Each callback path clears a local isProcessing flag that the worker loop polls every
 * 100 ms. A cancelled or failed release or rollback sets e.Cancel, so RunWorkerCompleted sets
 * DialogResult false. While the worker runs, the window's close menu item is disabled, and the
 * context's FunctionClosing hook cancels a busy worker; the hook is removed when the worker ends.
 */
using System.CodeDom;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using Welbetor.IA.Device.AdvFunc.UI;
using Welbetor.IA.VerificationTool.UI.ViewModel;
using Welbetor.IA.VerificationTool.UI.Model;
using System.Windows.Forms;
using Welbetor.IA.VerificationTool.UI;


namespace Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.Rollback
{
    public class RollbackInProcessViewModel : VerificationModelBase
    {
        /// <summary>
        /// The dialog that this model drives: its Loaded event starts the rollback, its close item
        /// is toggled, and its DialogResult carries the outcome.
        /// </summary>
        Window view;
        /// <summary>
        /// Stays false until RunWorkerCompleted finds no cancel and no error.
        /// </summary>
        bool rollbackSucceed;
        BackgroundWorker worker;
        public RollbackInProcessViewModel(Window view, VerificationFunctionContext context)
            : base(context)
        {
            this.view = view;
            // The rollback starts only after the window has loaded, so the window exists as a
            // shown dialog when its close item is disabled and its DialogResult is set.
            this.view.Loaded += new RoutedEventHandler(view_Loaded);
        }

        void view_Loaded(object sender, RoutedEventArgs e)
        {
            ProcessRollback();
        }

        public bool RollbackSucceed
        {
            get
            {
                return rollbackSucceed;
            }
        }

        #region Private Methods                
        /// <summary>
        /// Sets up a fresh worker on each call, hooks its handlers, then starts it. From
        /// view_Loaded this runs on the UI thread, which is the thread the completion handler is
        /// raised on.
        /// </summary>
        public void ProcessRollback()
        {
            worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = true;
            // Closing the function while the worker is busy requests cancellation. The hook is
            // cleared in RunWorkerCompleted, so it never reaches a worker that has already
            // finished.
            if (this.VerificationContext != null)
            {
                (this.VerificationContext).FunctionClosing = (s, e) =>
                {
                    if (worker != null && worker.IsBusy)
                    {
                        worker.CancelAsync();
                    }
                };
            }
            worker.DoWork += (sender, e) =>
            {
                // Runs on the worker thread, so the close item is changed through the window's
                // dispatcher.
                DisableCloseButton(this.view);
                // Shared by the callbacks below and the wait loop. Each end path sets it to false,
                // and that is what lets DoWork return.
                bool isProcessing = true;

                // Write protection is released before the rollback writes. A Cancel result ends
                // without closing the tool; any other non-success result also closes the tool.
                VerificationContext.WriteProtect.ReleaseWriteProtect((ret) =>
                    {
                        if (ret.Result == SequenceResultType.Success)
                        {
                            // The handler is set before StartRollBackParameter, so a result that
                            // arrives at once is not lost.
                            RollBackManager.RollbackCompleted = (s1, e1) =>
                            {
                                if (e1.Result == SequenceResultType.Success)
                                {
                                    // After a successful rollback, write protection is set again.
                                    // If that fails (p false), the tool is closed, but e.Cancel
                                    // stays unset, so the dialog result is still true.
                                    VerificationContext.WriteProtect.SetWriteProtect(p =>
                                    {
                                        VerificationContext.EndBusy();
                                        isProcessing = false;
                                        if (!p)
                                        {
                                            ConnectionErrorMessageUtility.CloseVerificationTool(VerificationContext);
                                        }
                                    });
                                }
                                else if (e1.Result == SequenceResultType.Cancel)
                                {
                                    // A cancelled rollback only ends the busy state. The branch
                                    // below also closes the tool.
                                    VerificationContext.EndBusy();
                                    isProcessing = false;
                                    e.Cancel = true;
                                }
                                else
                                {
                                    VerificationContext.EndBusy();
                                    isProcessing = false;
                                    e.Cancel = true;
                                    ConnectionErrorMessageUtility.CloseVerificationTool(VerificationContext);
                                }

                            };
                            RollBackManager.StartRollBackParameter();
                        }
                        else if (ret.Result == SequenceResultType.Cancel)
                        {
                            // The write-protection release was cancelled, so the rollback is never
                            // started.
                            VerificationContext.EndBusy();
                            isProcessing = false;
                            e.Cancel = true;
                        }
                        else
                        {
                            VerificationContext.EndBusy();
                            isProcessing = false;
                            e.Cancel = true;
                            ConnectionErrorMessageUtility.CloseVerificationTool(VerificationContext);
                        }
                    });



                // Keeps DoWork from returning before a callback clears the flag. Otherwise the
                // worker would complete at once and RunWorkerCompleted would report success before
                // the rollback ran.
                while (isProcessing)
                {

                    Thread.Sleep(100);
                    System.Windows.Forms.Application.DoEvents();
                }
            };

            // No progress is reported, so this handler does nothing.
            worker.ProgressChanged += (s, e) =>
            { };

            worker.RunWorkerCompleted += (s, e) =>
                {
                    EnablceCloseButton(this.view);
                    (this.VerificationContext).FunctionClosing = null;
                    // e.Error is set when DoWork throws. Cancelled reflects the e.Cancel set by
                    // the callbacks.
                    if (e.Cancelled || e.Error != null)
                    {
                        rollbackSucceed = false;
                        this.view.DialogResult = false;
                    }
                    else
                    {
                        rollbackSucceed = true;
                        this.view.DialogResult = rollbackSucceed;
                    }

                };

            // Reset before each run, so a second run cannot inherit an earlier true.
            rollbackSucceed = false;
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Uses Invoke, so it blocks until the close item is disabled. The work after it starts
        /// only with the item already off.
        /// </summary>
        void DisableCloseButton(Window wnd)
        {
            if (wnd != null && wnd.Dispatcher != null)
            {
                wnd.Dispatcher.Invoke(new System.Action(() =>
                {
                    SystemMenuUtility.EnableSystemMenu(wnd, SystemMenus.SC_CLOSE, false);
                }));
            }
        }

        /// <summary>
        /// The counterpart of DisableCloseButton; it turns the window's close item back on.
        /// </summary>
        void EnablceCloseButton(Window wnd)
        {
            if (wnd != null && wnd.Dispatcher != null)
            {
                wnd.Dispatcher.Invoke(new System.Action(() =>
                {
                    SystemMenuUtility.EnableSystemMenu(wnd, SystemMenus.SC_CLOSE, true);
                }));
            }
        }
        #endregion
    }
}
