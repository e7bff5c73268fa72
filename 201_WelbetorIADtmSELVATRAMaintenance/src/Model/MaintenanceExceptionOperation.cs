/*
 * Handles a communication error that occurs during a maintenance function, and the later rollback
 * of parameters changed in that session. EnterExceptionOperation asks the user, on the UI thread,
 * to confirm the error. Whatever the answer, it first writes the rollback parameters to file.
 * RollBackOperation lists the changed parameters and steps through the write-back dialogs, or
 * deletes the rollback file when nothing changed. Each branch ends in one call to the onEntered
 * callback. All dialogs go through ExceptionOperationUI via virtual methods, so a subclass can
 * replace them.
 */
using System;
using System.Collections.Generic;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.UI.HART.Model
{
    public class MaintenanceExceptionOperation : Welbetor.IA.SELVATRA.Maintenance.UI.Model.ExceptionOperation
    {
        public Welbetor.IA.SELVATRA.Maintenance.UI.MaintenanceFunctionContext Context { get; private set; }
        public Welbetor.IA.SELVATRA.Maintenance.UI.Model.WriteBackParameters Parameters { get; private set; }
        public ExceptionOperationUI UI { get; private set; }
        /// <summary>
        /// All three dependencies are required; a null one throws ArgumentNullException naming it,
        /// so later methods use them without checks.
        /// </summary>
        public MaintenanceExceptionOperation(Welbetor.IA.SELVATRA.Maintenance.UI.MaintenanceFunctionContext context, Welbetor.IA.SELVATRA.Maintenance.UI.Model.WriteBackParameters parameters, ExceptionOperationUI ui)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }
            if (parameters == null)
            {
                throw new ArgumentNullException("parameters");
            }
            if (ui == null)
            {
                throw new ArgumentNullException("ui");
            }
            Context = context;
            Parameters = parameters;
            this.UI = ui;
        }

        /// <summary>
        /// The dialog runs inside UIThreadBeginInvoke, so this method can return before the user
        /// answers; the caller learns the outcome only through onEntered.
        /// </summary>
        public override void EnterExceptionOperation(Action<bool, Welbetor.IA.SELVATRA.Maintenance.UI.Model.ExceptionOperationCallbackArgs> onEntered)
        {
            Context.UIThreadBeginInvoke(
                () =>
                {
                    bool? dialogResult = ShowErrorConfirmDlg();
                    // Only an explicit true counts as confirmation; false and null, such as a
                    // window closed without a result, both take the cancel branch.
                    if (dialogResult == true)
                    {
                        //each function must write parameters into file before communication break.
                        Parameters.WriteRollBackParameterToFile();
                        // Confirmation is reported as success, but flagged both as a communication
                        // error and as canceled.
                        onEntered(true, new Welbetor.IA.SELVATRA.Maintenance.UI.Model.ExceptionOperationCallbackArgs { HasCommunicatinError = true, IsCanceled = true});
                    }
                    else
                    {
                        //Non-restore when cancel
                        Parameters.WriteRollBackParameterToFile();
                        // On cancel busy is cleared here and the cancel handler reports the result.
                        Context.IsBusy = false;
                        // OnCancel queues a further UI-thread action, so the change-parameters
                        // dialog opens only after this one has finished, and then reports false
                        // without a communication error.
                        OnCancel(onEntered);
                    }
                });
        }

        /// <summary>
        /// Writes the original values back to the device and relays its result, keeping the write's
        /// communication-error flag and always marking the operation canceled.
        /// </summary>
        private void OnOK(Action<bool, Welbetor.IA.SELVATRA.Maintenance.UI.Model.ExceptionOperationCallbackArgs> onEntered)
        {
            Parameters.WriteOriginalValueToDevice((r, e) =>
                {
                    onEntered(r, new Welbetor.IA.SELVATRA.Maintenance.UI.Model.ExceptionOperationCallbackArgs { HasCommunicatinError = e.HasCommunicatinError, IsCanceled = true });
                });
        }

        private void OnCancel(Action<bool, Welbetor.IA.SELVATRA.Maintenance.UI.Model.ExceptionOperationCallbackArgs> onEntered)
        {
            Context.UIThreadBeginInvoke(
                () =>
                {
                    var displayItems = Parameters.CreateConfigInfo();
                    // A null or empty list skips the dialog, and its result is ignored either way;
                    // the callback below still fires once.
                    if (displayItems != null && displayItems.Count > 0)
                    {
                        ShowChangeParametersDlg(displayItems);
                    }

                    onEntered(false, new Welbetor.IA.SELVATRA.Maintenance.UI.Model.ExceptionOperationCallbackArgs { HasCommunicatinError = false, IsCanceled = true });
                });

        }

        /// <summary>
        /// Outcomes: the list is confirmed and the write-back dialog returns true, giving the
        /// completed dialog and true; the write-back is not confirmed, giving false with a
        /// communication error; the list is declined, giving false with neither flag; nothing
        /// changed, giving false and canceled, and the rollback file is deleted.
        /// </summary>
        private void DisplayChangedParameterView(Action<bool, Welbetor.IA.SELVATRA.Maintenance.UI.Model.ExceptionOperationCallbackArgs> onEntered)
        {
            Context.UIThreadBeginInvoke(
                 () =>
                 {
                     var displayItems = Parameters.CreateConfigInfo();
                     if (displayItems != null && displayItems.Count > 0)
                     {
                         if (ShowChangeParametersDlg(displayItems) == true)
                         {
                             if (ShowWriteBackInProcessDlg() == true)
                             {
                                 ShowWriteBackCompletedViewDlg();
                                 onEntered(true, new Welbetor.IA.SELVATRA.Maintenance.UI.Model.ExceptionOperationCallbackArgs { HasCommunicatinError = false, IsCanceled = true });
                             }
                             else
                             {
                                 onEntered(false, new Welbetor.IA.SELVATRA.Maintenance.UI.Model.ExceptionOperationCallbackArgs { HasCommunicatinError = true, IsCanceled = false });
                             }
                         }
                         else
                         {
                             onEntered(false, new Welbetor.IA.SELVATRA.Maintenance.UI.Model.ExceptionOperationCallbackArgs { HasCommunicatinError = false, IsCanceled = false });
                         }
                     }
                     else
                     {
                         onEntered(false, new Welbetor.IA.SELVATRA.Maintenance.UI.Model.ExceptionOperationCallbackArgs { HasCommunicatinError = false, IsCanceled = true });
                         // The file is deleted only after the callback has run, so the callback
                         // still sees the rollback file.
                         Parameters.DeleteRollBackFile();
                     }
                 });
        }

        /// <summary>
        /// The dialog wrappers add Context to each UI call; an override can substitute a dialog,
        /// for example in a subclass, without touching the flow above.
        /// </summary>
        protected virtual bool? ShowErrorConfirmDlg()
        {
            return UI.ShowErrorConfirmDlg(Context);
        }

        protected virtual bool? ShowChangeParametersDlg(List<Welbetor.IA.SELVATRA.Maintenance.UI.Model.DisplayInfo> items)
        {
            return UI.ShowChangeParametersDlg(Context, items);
        }

        protected virtual bool? ShowWriteBackInProcessDlg()
        {
            return UI.ShowWriteBackInProcessDlg(Context);
        }

        protected virtual bool? ShowWriteBackCompletedViewDlg()
        {
            return UI.ShowWriteBackCompletedViewDlg(Context);
        }

        /// <summary>
        /// Rollback goes straight to the changed-parameter dialogs; the rollback file is assumed to
        /// be written already by EnterExceptionOperation.
        /// </summary>
        public override void RollBackOperation(Action<bool, Welbetor.IA.SELVATRA.Maintenance.UI.Model.ExceptionOperationCallbackArgs> onEntered)
        {
            DisplayChangedParameterView(onEntered);
        }
    }
}
