/*
 * Drives a modal progress dialog that writes the original parameter values back to the device.
 * When the window loads, a BackgroundWorker starts the write and blocks until the device callback
 * reports. Its completion handler then records the outcome in RollbackSucceed and closes the
 * dialog through DialogResult. While the worker runs, the context's FunctionClosing hook requests
 * cancellation, and the Close button is disabled. Both are undone when the worker completes.
 */
using System;
using Welbetor.IA.SELVATRA.Maintenance.UI.Model;
using System.Windows;
using System.ComponentModel;
using Welbetor.IA.Device.AdvFunc.UI.Model;
using System.Windows.Forms;

namespace Welbetor.IA.SELVATRA.Maintenance.UI.ErrorOccurred
{
    public class WriteBackInProcessViewModel
    {
        private Window view;
        /// <summary>
        /// False until the worker completes successfully. It is reset to false before each run.
        /// </summary>
        private bool rollbackSucceed;
        private BackgroundWorker worker;

        public MaintenanceFunctionContext Context
        {
            get;
            protected set;
        }

        public WriteBackInProcessViewModel(Window view, MaintenanceFunctionContext context)
        {
            this.view = view;
            Context = context;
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

        public void ProcessRollback()
        {
            worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = true;
            // Installed for the duration of the run, so closing the maintenance function while the
            // write is busy requests cancellation. The completion handler clears it again.
            Context.FunctionClosing = (s, e) =>
            {
                if (worker != null && worker.IsBusy)
                {
                    worker.CancelAsync();
                }
            };
            worker.DoWork += delegate(object sender, DoWorkEventArgs e)
            {
                // DoWork runs on a pool thread, so DisableCloseButton marshals to the window's
                // dispatcher.
                DisableCloseButton(view);

                bool isProcessing = true;
                // The device write reports through a callback. A false result marks the work as
                // cancelled, and the completion handler turns that into a failed rollback.
                Context.Parameters.WriteOriginalValueToDevice((r, e1)=>
                {
                   if (!r)
                   {
                       e.Cancel = true;
                   }
                    isProcessing = false;
                });

                // Holds DoWork open until the callback clears isProcessing. The flag is checked
                // about every 100 ms.
                while (isProcessing)
                {
                    System.Threading.Thread.Sleep(100);
                    System.Windows.Forms.Application.DoEvents();
                }
            };
            worker.ProgressChanged += delegate(object s, ProgressChangedEventArgs e)
            {

            };

            // The worker was started on the UI thread, so this handler runs there and can set
            // DialogResult directly.
            worker.RunWorkerCompleted += delegate(object s, RunWorkerCompletedEventArgs e)
            {
                EnableCloseButton(view);
                Context.FunctionClosing = null;
                // A write the device rejected (Cancelled) and an exception thrown in DoWork
                // (Error) both end as failure. Either way the dialog returns false.
                if (e.Cancelled || e.Error != null)
                {
                    rollbackSucceed = false;
                    view.DialogResult = false;
                }
                else
                {
                    rollbackSucceed = true;
                    view.DialogResult = rollbackSucceed;
                }
            };
            rollbackSucceed = false;
            worker.RunWorkerAsync();
        }

        private void DisableCloseButton(Window wnd)
        {
            if (wnd != null && wnd.Dispatcher != null)
            {
                wnd.Dispatcher.Invoke(new Action(() =>
                {
                    SystemMenuUtility.EnableSystemMenu(wnd, SystemMenus.SC_CLOSE, false);
                }));
            }
        }

        private void EnableCloseButton(Window wnd)
        {
            if (wnd != null && wnd.Dispatcher != null)
            {
                wnd.Dispatcher.Invoke(new Action(() =>
                {
                    SystemMenuUtility.EnableSystemMenu(wnd, SystemMenus.SC_CLOSE, true);
                }));
            }
        }
    }


}
