/*
 * Manages the device user role around a verification by reading the current role and writing a PIN
 * through the context's message processing. ReleaseUserRole reads the role. For Customer or
 * Maintenance it obtains a PIN, first retrying a cached one and then opening a dialog, until the
 * role read back after the write is Service or the user cancels. A flag records that a PIN was
 * written. SetUserRole later checks that flag, asks the user to confirm, and writes the literal
 * PIN from the code. Device replies arrive through callbacks, and dialogs are shown through the
 * context's UI thread invoker.
 */
namespace Welbetor.IA.Dtm.SELVATRA.Verification.UI.HART
{
    using System.Windows;
    using Welbetor.IA.Device.AdvFunc.Datatypes;
    using Welbetor.IA.Device.AdvFunc.UI.Extensions;
    using Welbetor.IA.Device.AdvFunc.UI.Model;
    using Welbetor.IA.SELVATRA.Verification.Datatypes.VFMessage;
    using Welbetor.IA.SELVATRA.Verification.UI;
    using Welbetor.IA.SELVATRA.Verification.UI.UserRole;

    /// <summary>
    /// Advance verification user role operation.
    /// </summary>
    public class VerificationUserRoleOperation : UserRoleOperation
    {
        /// <summary>
        /// The number of attempts a cached PIN gets before the dialog opens, and the value the
        /// counter is reset to.
        /// </summary>
        private const int RetryCount = 2;
        /// <summary>
        /// Set once a PIN has been accepted during ReleaseUserRole. Cleared only after
        /// SetUserRole's PIN write succeeds.
        /// </summary>
        private bool hasChangedUSerRole = false;
        private int retryCount = RetryCount;
        /// <summary>
        /// The role value from the most recent successful read; each read overwrites it.
        /// </summary>
        private uint orgUserRole;
        /// <summary>
        /// Guards writes to hasChangedUSerRole, which happen inside device callbacks.
        /// </summary>
        private object lockObject = new object();
        /// <summary>
        /// The PIN from the most recent dialog. It is null until the dialog has been shown once and
        /// is reused by OnEnabelWritePinCode on later releases.
        /// </summary>
        private string pinCode;

        /// <summary>
        /// Advance verification user role operation.
        /// </summary>
        /// <param name="context">HartVerificationFunctionContext instance.</param>
        public VerificationUserRoleOperation(HartVerificationFunctionContext context)
            : base(context)
        {
            // Kept as the HART context type, which this class uses for ShowDialog,
            // UIThreadBeginInvoke and ProcessMessage.
            this.Context = context;
        }

        /// <summary>
        /// Gets postion instance.
        /// </summary>
        public HartVerificationFunctionContext Context
        {
            get;
            private set;
        }

        /// <inheritdoc/>
        public override void ReleaseUserRole(ExecuteActionCallback onReleased)
        {
            // Reads the current role first; the rest of the decision depends on the value the
            // device returns.
            this.GetUserRoleMessage((result, args) =>
            {
                if (result)
                {
                    this.orgUserRole = args.CurrentRoleValue;
                    bool needNotSetRole = false;
                    // Example: if the role is Customer, the PIN flow runs. If the role is Service,
                    // release reports success without writing a PIN and the flag is left
                    // unchanged.
                    if (this.orgUserRole == (uint)UserRoles.Customer || this.orgUserRole == (uint)UserRoles.Maintenance)
                    {
                        needNotSetRole = true;
                    }

                    if (needNotSetRole)
                    {
                        this.OnEnabelWritePinCode((isReleased, releaseArgs) =>
                        {
                            if (isReleased)
                            {
                                lock (this.lockObject)
                                {
                                    // The flag is set only when the PIN flow succeeds, so
                                    // SetUserRole restores the role only after a PIN was actually
                                    // accepted.
                                    this.hasChangedUSerRole = true;
                                }
                            }

                            onReleased(isReleased, releaseArgs);
                        });
                    }
                    else
                    {
                        // Here result is true: the role needed no PIN, and nothing was written.
                        onReleased(result, new ReleaseUserRoleResultArgs()
                        {
                            HasCommunicatinError = false,
                            IsCanceled = false,
                        });
                    }
                }
                else
                {
                    // The read failed. The false result and the read's communication-error flag
                    // are forwarded, with IsCanceled left false.
                    onReleased(result, new ReleaseUserRoleResultArgs()
                    {
                        HasCommunicatinError = args.HasCommunicatinError,
                        IsCanceled = false,
                    });
                }
            });
        }

        private void OnEnabelWritePinCode(System.Action<bool, ReleaseUserRoleResultArgs> onEnabled)
        {
            // Example with RetryCount 2: the counter drops to 1 and the cached PIN is tried. On
            // failure, 1 > 0, so it recurses, drops to 0 and tries again. On a second failure the
            // counter is reset to 2 and the dialog opens.
            if (null != this.pinCode)
            {
                // The counter is decremented before each attempt, so RetryCount is the total
                // number of tries with the cached PIN.
                this.retryCount--;
                this.SetReCheckUserRole(this.pinCode, (isReleased, releaseArgs) =>
                 {
                     if (isReleased)
                     {
                         // Reset on success so that the next release gets the full number of
                         // attempts again.
                         this.retryCount = RetryCount;
                         onEnabled(isReleased, releaseArgs);
                     }
                     else
                     {
                         if (this.retryCount > 0)
                         {
                             this.OnEnabelWritePinCode(onEnabled);
                         }
                         else
                         {
                             // Reset before the dialog opens, so a PIN entered later starts with a
                             // fresh count.
                             retryCount = RetryCount;
                             this.ShowWritePinCodeView(onEnabled);
                         }
                     }
                 });
            }
            else
            {
                // No PIN has been entered yet, so the dialog is the only source.
                this.ShowWritePinCodeView(onEnabled);
            }
        }

        private void ShowWritePinCodeView(System.Action<bool, ReleaseUserRoleResultArgs> onEnabled)
        {
            this.Context.UIThreadBeginInvoke(() =>
            {
                // The out argument writes the field directly every time the dialog is shown,
                // including when it is cancelled.
                bool? dlgResult = this.ShowWritePinCodeDlg(out this.pinCode);
                if (dlgResult == true)
                {
                    // If OK is pressed with an empty PIN, the dialog is reopened. The reopen is
                    // started asynchronously through delegate BeginInvoke and reaches the UI
                    // thread again through UIThreadBeginInvoke.
                    if (string.IsNullOrEmpty(this.pinCode))
                    {
                        new System.Action<System.Action<bool, ReleaseUserRoleResultArgs>>((onAction) => this.ShowWritePinCodeView(onAction)).BeginInvoke(onEnabled, null, null);
                    }
                    else
                    {
                        // A non-empty PIN is written and then checked by reading the role back.
                        this.SetReCheckUserRole(this.pinCode, (result, args) =>
                        {
                            if (result)
                            {
                                if (null != onEnabled)
                                {
                                    // Success is reported asynchronously through delegate
                                    // BeginInvoke rather than inside the response callback.
                                    onEnabled.BeginInvoke(true, args, null, null);
                                }
                            }
                            else
                            {
                                // A rejected PIN reopens the dialog. This loop repeats until a PIN
                                // is accepted or the user cancels.
                                new System.Action<System.Action<bool, ReleaseUserRoleResultArgs>>((onAction) => this.ShowWritePinCodeView(onAction)).BeginInvoke(onEnabled, null, null);
                            }
                        });
                    }
                }
                else
                {
                    // A dialog result of false or null counts as a cancel and is reported as false
                    // with IsCanceled true.
                    if (null != onEnabled)
                    {
                        onEnabled(false, new ReleaseUserRoleResultArgs()
                        {
                            IsCanceled = true,
                            HasCommunicatinError = false,
                        });
                    }
                }
            });
        }

        private void SetReCheckUserRole(string pinCode, System.Action<bool, ReleaseUserRoleResultArgs> onReleased)
        {
            // For a null or empty PIN nothing is sent and onReleased is not called.
            if (!string.IsNullOrEmpty(pinCode))
            {
                this.SetUserRoleMessage(
                   pinCode,
                   (releaseResult, releaseArgs) =>
                   {
                       if (releaseResult)
                       {
                           // Once the PIN write succeeds, the role is read again. Only a read-back
                           // role of Service counts as accepted.
                           this.GetUserRoleMessage((getResult, getArgs) =>
                           {
                               if (getResult)
                               {
                                   this.orgUserRole = getArgs.CurrentRoleValue;
                                   bool needNotSetRole = false;
                                   if (this.orgUserRole == (uint)UserRoles.Service)
                                   {
                                       needNotSetRole = true;
                                   }

                                   // Both outcomes here carry IsCanceled true; only the boolean
                                   // shows whether the role became Service.
                                   onReleased(needNotSetRole, new ReleaseUserRoleResultArgs() { IsCanceled = true, HasCommunicatinError = false });
                               }
                               else
                               {
                                   onReleased(getResult, new ReleaseUserRoleResultArgs() { IsCanceled = false, HasCommunicatinError = getArgs.HasCommunicatinError });
                               }
                           });
                       }
                       else
                       {
                           // The PIN write failed, and its communication-error flag is forwarded.
                           onReleased(releaseResult, new ReleaseUserRoleResultArgs() { IsCanceled = false, HasCommunicatinError = releaseArgs.HasCommunicatinError });
                       }
                   });
            }
        }

        private bool? ShowConfigrmDlg()
        {
            // The confirmation view gets its view model as DataContext before it is shown through
            // the context.
            var dlgContent = new UserRoleCancellationView();
            var vm = new UserRoleCancellationViewModel(dlgContent);
            dlgContent.DataContext = vm;
            return this.Context.ShowDialog(dlgContent);
        }

        /// <summary>
        /// Show write PIN Code dialog.
        /// </summary>
        /// <param name="pincode">Output pincode string.</param>
        /// <returns>If not null, the value of the System.Windows.Window.DialogResult property, which is a nullable bool.</returns>
        protected bool? ShowWritePinCodeDlg(out string pincode)
        {
            // The PIN comes from the view model after the dialog closes, whatever the dialog
            // result was.
            var dlgContent = new UserRolePinCodeView();
            var vm = new UserRolePinCodeViewModel(dlgContent);
            dlgContent.DataContext = vm;
            var result = this.Context.ShowDialog(dlgContent);
            pincode = vm.PinCode;
            return result;
        }

        private void GetUserRoleMessage(System.Action<bool, GetDeviceUserRoleStateArgs> callBack)
        {
            // Sends the role read request. ExecuteResponseCallBack supplies the result and the
            // communication details. CurrentRoleValue is copied from the response even when the
            // result is false, and callers use it only on success.
            this.Context.ProcessMessage<ReadVerificationCurrentRoleRequestMessage, ReadVerificationCurrentRoleResponseMessage>(
                new ReadVerificationCurrentRoleRequestMessage(),
                (ReadVerificationCurrentRoleResponseMessage resp) =>
                {
                    resp.ExecuteResponseCallBack(
                       (r, c) =>
                       {
                           var args = new GetDeviceUserRoleStateArgs();
                           args.HasCommunicatinError = c.HasCommunicatinError;
                           args.CurrentRoleValue = resp.CurrentRoleValue;
                           callBack(r, args);
                       });
                },
                3);
        }

        private void SetUserRoleMessage(string pinCode, System.Action<bool, SetUserRoleResultArgs> callBack)
        {
            // Follows the same pattern for the PIN write. Only the result and the
            // communication-error flag are passed to the callback.
            this.Context.ProcessMessage<WriteVerificationPINRequestMessage, WriteVerificationPINResponseMessage>(
                    new WriteVerificationPINRequestMessage()
                    {
                        PinCode = pinCode,
                    },
                    (WriteVerificationPINResponseMessage resp) =>
                    {
                        resp.ExecuteResponseCallBack(
                               (r, c) =>
                               {
                                   var args = new SetUserRoleResultArgs();
                                   args.HasCommunicatinError = c.HasCommunicatinError;
                                   callBack(r, args);
                               });
                    },
                    3);
        }

        private void OnCheckWriteProtectBeforeSetUserRole(string pinCode, System.Action<bool, SetUserRoleResultArgs> callBack)
        {
            // Runs an ActionSequence with no items and writes the PIN through OnSetUserRole from
            // its success handler.
            new ActionSequence()
            {
                OnSuccessCompleted = () =>
                {
                    this.OnSetUserRole(pinCode, callBack);
                }
            }.Execute();
        }

        private void OnSetUserRole(string pinCode, System.Action<bool, SetUserRoleResultArgs> callBack)
        {
            // Sends the same PIN write request as SetUserRoleMessage and reports the same result
            // and communication-error flag.
            this.Context.ProcessMessage<WriteVerificationPINRequestMessage, WriteVerificationPINResponseMessage>(
                new WriteVerificationPINRequestMessage()
                {
                    PinCode = pinCode,
                },
                (WriteVerificationPINResponseMessage resp) =>
                {
                    resp.ExecuteResponseCallBack(
                           (r, c) =>
                           {
                               var args = new SetUserRoleResultArgs();
                               args.HasCommunicatinError = c.HasCommunicatinError;
                               callBack(r, args);
                           });
                },
                3);
        }

        /// <inheritdoc/>
        public override void SetUserRole(ExecuteActionCallback onSet)
        {
            // If no PIN was written during release, the role is reported as restored at once.
            if (this.hasChangedUSerRole)
            {
                this.Context.UIThreadBeginInvoke(() =>
                {
                    // The confirmation dialog is shown on the UI thread through the context.
                    bool? confirmResult = this.ShowConfigrmDlg();
                    if (confirmResult == true)
                    {
                        string pinCode = "0000";
                        if (!string.IsNullOrEmpty(pinCode))
                        {
                            // Writes the literal PIN. Its result decides what onSet reports.
                            this.SetUserRoleMessage(pinCode, (releaseResult, releaseArgs) =>
                            {
                                if (releaseResult)
                                {
                                    // The flag is cleared only after the write is accepted. After
                                    // a failure it stays set, so a later SetUserRole asks again.
                                    lock (this.lockObject)
                                    {
                                        this.hasChangedUSerRole = false;
                                    }

                                    onSet(true, new ExecuteActionCallbackArgs());
                                }
                                else
                                {
                                    // A failed write reports false with default callback args; no
                                    // communication details are passed on.
                                    onSet(false, new ExecuteActionCallbackArgs());
                                }
                            });
                        }
                        else
                        {
                            onSet(false, new ExecuteActionCallbackArgs());
                        }
                    }
                    else
                    {
                        // If the user declines, success is reported without writing anything, and
                        // the flag stays set.
                        onSet(true, new ExecuteActionCallbackArgs());
                    }
                });
            }
            else
            {
                onSet(true, new ExecuteActionCallbackArgs());
            }
        }
    }
}
