/*
 * Runs a parameter rollback in a dialog window as soon as that window loads, then closes the
 * window with a DialogResult that says whether it worked. ProcessRollback starts a
 * BackgroundWorker whose DoWork chains three asynchronous steps: release write protection, roll
 * back parameters through the shared ParameterRollBackManager, then set write protection again.
 * Each step's callback clears a captured flag that DoWork polls, so the worker stays busy until
 * the chain ends. On cancel or failure the callback also sets e.Cancel. RunWorkerCompleted then
 * re-enables the window's close button, removes the FunctionCloseEvent hook and turns e.Cancelled
 * or e.Error into a false result.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Threading;
using Welbetor.IA.VerificationTool.UI;
using Welbetor.IA.VerificationTool.UI.Model;

namespace Welbetor.IA.Dtm.VerificationTool.UI.AXG.HART.Rollback
{
    /// <summary>
    /// One instance drives the rollback for the window passed in, and the work starts from that
    /// window's Loaded event, so the window must be shown after construction.
    /// </summary>
    public class RollbackInProcessViewModel
    {
        /// <summary>
        /// The window whose Loaded event starts the rollback, and whose close button and
        /// DialogResult this class sets.
        /// </summary>
        private Window view;

        /// <summary>
        /// Result of the last run; it is reset to false before each start and set in
        /// RunWorkerCompleted, so it reads false while a run is in progress.
        /// </summary>
        private bool rollbackSucceed;

        /// <summary>
        /// Worker of the latest ProcessRollback call; the FunctionCloseEvent handler reads this
        /// field, so a newer call replaces the worker that handler cancels.
        /// </summary>
        private BackgroundWorker worker;

        public RollbackInProcessViewModel(Window view)
        {
            this.view = view;
            // The rollback begins when the window raises Loaded, so nothing runs until the window
            // is shown.
            this.view.Loaded += new RoutedEventHandler(view_Loaded);
        }

        private void view_Loaded(object sender, RoutedEventArgs e)
        {
            this.ProcessRollback();
        }

        /// <summary>
        /// Both this property and RollBackManager return shared singletons, so handlers set on
        /// them, such as FunctionCloseEvent and RollbackCompleted, are visible to every other user
        /// of those instances.
        /// </summary>
        public FunctionContext FunctionContext
        {
            get { return FunctionContext.Instance; }
        }

        public ParameterRollBackManager RollBackManager
        {
            get { return ParameterRollBackManager.Instance; }
        }

        public bool RollbackSucceed
        {
            get { return this.rollbackSucceed; }
        }

        /// <summary>
        /// Builds a new worker, wires its handlers and starts it, then returns at once; the outcome
        /// arrives later through RunWorkerCompleted and RollbackSucceed.
        /// </summary>
        public void ProcessRollback()
        {
            this.worker = new BackgroundWorker();
            this.worker.WorkerReportsProgress = true;
            this.worker.WorkerSupportsCancellation = true;

            if (this.FunctionContext != null)
            {
                // While the worker runs, closing the function asks it to cancel through
                // CancelAsync; RunWorkerCompleted sets this hook back to null.
                this.FunctionContext.FunctionCloseEvent = (s, e) =>
                                                           {
                                                               if (this.worker != null && this.worker.IsBusy)
                                                               {
                                                                   this.worker.CancelAsync();
                                                               }
                                                           };
            }

            this.worker.DoWork += (sender, e) =>
                                  {
                                      // DoWork runs off the UI thread, so the close button is
                                      // disabled through the window's dispatcher; the user cannot
                                      // close the dialog while the rollback is running.
                                      this.DisableCloseButton(this.view);
                                      // Captured by the callbacks below; each terminal branch sets
                                      // it to false, and that is the only way the wait loop at the
                                      // end of DoWork can exit.
                                      bool isProcessing = true;
                                      this.FunctionContext.WriteProtect.ReleaseWriteProtect(ret =>
                                                                           {
                                                                               // Parameters are rolled back only after write
                                                                               // protection is released; on Cancel the run just
                                                                               // ends, and on any other result it also closes the
                                                                               // verification tool.
                                                                               if (ret.Result == SequenceResultType.Completed)
                                                                               {
                                                                                   // The completion handler is assigned before
                                                                                   // StartRollBackParameter is called, so a completion
                                                                                   // raised during that call still reaches it; the
                                                                                   // assignment replaces any earlier handler on the
                                                                                   // shared manager.
                                                                                   this.RollBackManager.RollbackCompleted =
                                                                                       (s1, e1) =>
                                                                                       {
                                                                                           if (e1.Result == SequenceResultType.Completed)
                                                                                           {
                                                                                               // After a successful rollback write protection is
                                                                                               // set again; the run counts as successful whatever p
                                                                                               // is, because e.Cancel stays false in this branch.
                                                                                               this.FunctionContext.
                                                                                                    WriteProtect.
                                                                                                    SetWriteProtect(p =>
                                                                                                                    {
                                                                                                                        this.FunctionContext.EndBusy();
                                                                                                                        isProcessing = false;

                                                                                                                        // if not set write-protect, close verification tool
                                                                                                                        if (p == false)
                                                                                                                        {
                                                                                                                            ConnectionErrorMessageUtility.CloseVerificationTool();
                                                                                                                        }
                                                                                                                    });
                                                                                           }
                                                                                           else if (e1.Result == SequenceResultType.Cancel)
                                                                                           {
                                                                                               // A cancelled rollback ends the run with e.Cancel
                                                                                               // set, so RunWorkerCompleted reports false without
                                                                                               // closing the tool.
                                                                                               this.FunctionContext.EndBusy();
                                                                                               isProcessing = false;
                                                                                               e.Cancel = true;
                                                                                           }
                                                                                           else
                                                                                           {
                                                                                               // Any result other than Completed or Cancel is
                                                                                               // treated as failure: the run is marked cancelled
                                                                                               // and the verification tool is closed.
                                                                                               this.FunctionContext.EndBusy();
                                                                                               isProcessing = false;
                                                                                               e.Cancel = true;
                                                                                               ConnectionErrorMessageUtility.CloseVerificationTool();
                                                                                           }
                                                                                       };
                                                                                   this.RollBackManager.StartRollBackParameter();
                                                                               }
                                                                               else if (ret.Result == SequenceResultType.Cancel)
                                                                               {
                                                                                   this.FunctionContext.EndBusy();
                                                                                   isProcessing = false;
                                                                                   e.Cancel = true;
                                                                               }
                                                                               else
                                                                               {
                                                                                   this.FunctionContext.EndBusy();
                                                                                   isProcessing = false;
                                                                                   e.Cancel = true;
                                                                                   ConnectionErrorMessageUtility.CloseVerificationTool();
                                                                               }
                                                                           });

                                      // Polls every 100 ms until a callback clears isProcessing,
                                      // calling DoEvents on each pass; RunWorkerCompleted only
                                      // runs after DoWork returns, so this loop keeps the worker
                                      // busy for the whole chain.
                                      while (isProcessing)
                                      {
                                          System.Threading.Thread.Sleep(100);
                                          System.Windows.Forms.Application.DoEvents();
                                      }
                                  };

            this.worker.ProgressChanged += (s, e) =>
                                           {

                                           };

            this.worker.RunWorkerCompleted += (s, e) =>
            {
                // Undoes the setup from DoWork: the close button comes back, and the close hook is
                // removed so it no longer points at this worker.
                this.EnablceCloseButton(this.view);
                this.FunctionContext.FunctionCloseEvent = null;
                // Cancelled is true when a callback set e.Cancel, and an exception thrown in
                // DoWork shows up as e.Error; either way the dialog returns false, otherwise it
                // returns true.
                if (e.Cancelled || e.Error != null)
                {
                    this.rollbackSucceed = false;
                    // Setting DialogResult closes a window opened with ShowDialog and becomes that
                    // call's return value.
                    this.view.DialogResult = false;
                }
                else
                {
                    this.rollbackSucceed = true;
                    this.view.DialogResult = this.rollbackSucceed;
                }
            };
            this.rollbackSucceed = false;
            this.worker.RunWorkerAsync();
        }

        private void DisableCloseButton(Window wnd)
        {
            if (wnd != null && wnd.Dispatcher != null)
            {
                // Dispatcher.Invoke waits until the UI thread has changed the system menu, so the
                // button is already disabled before the write-protect sequence starts.
                wnd.Dispatcher.Invoke(new Action(() =>
                {
                    SystemMenuUtility.EnableSystemMenu(wnd, SystemMenus.SC_CLOSE, false);
                }), null);
            }
        }

        private void EnablceCloseButton(Window wnd)
        {
            if (wnd != null && wnd.Dispatcher != null)
            {
                // Called from RunWorkerCompleted; Invoke runs the change on the window's thread
                // and waits for it to finish.
                wnd.Dispatcher.Invoke(new Action(() =>
                {
                    SystemMenuUtility.EnableSystemMenu(wnd, SystemMenus.SC_CLOSE, true);
                }), null);
            }
        }
    }
}
