/*
 * Raises a connected HART device's user role for maintenance by writing a PIN code, and restores
 * it later by writing "0000" back. ReleaseUserRole reads the current role. When the role is 0 or
 * 1, it writes a cached PIN or asks the user for one in a dialog, re-reads the role, and counts a
 * value of 2 as success. A successful release sets hasChangedUSerRole, which SetUserRole checks
 * before confirming with the user and writing "0000". ReleaseUserRole must therefore run on the
 * same instance before SetUserRole for the restore to happen. Results come back only through
 * callbacks, some raised on the UI thread and some through delegate BeginInvoke.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Welbetor.IA.Device.AdvFunc.Datatypes.Message;
using Welbetor.IA.Device.AdvFunc.UI;
using Welbetor.IA.Device.AdvFunc.UI.Extensions;
using Welbetor.IA.Device.AdvFunc.UI.Model;
using Welbetor.IA.SELVATRA.Maintenance.Datatypes;
using Welbetor.IA.SELVATRA.Maintenance.UI.Model;
using Welbetor.IA.SELVATRA.Maintenance.UI.UserRole;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.UI.HART.Model
{
    /// <summary>
    /// Keeps the pending-restore flag, the cached PIN and the retry counter in instance fields, so
    /// one object has to carry both the release call and the later restore call.
    /// </summary>
    public class MaintenanceUserRoleOperation : UserRoleOperation
    {
        /// <summary>
        /// Number of automatic attempts with the cached PIN before the dialog is shown. Trace:
        /// retryCount 2 drops to 1 on the first attempt, a failure retries and drops it to 0, and a
        /// second failure resets it to 2 and opens the dialog.
        /// </summary>
        private const int RetryCount = 2;
        private int retryCount = RetryCount;
        /// <summary>
        /// Set only after a confirmed release and cleared only after "0000" is written; both writes
        /// happen inside callbacks under lockObject.
        /// </summary>
        private bool hasChangedUSerRole;
        /// <summary>
        /// Overwritten by every role read, both in ReleaseUserRole and in the re-check after a PIN
        /// write.
        /// </summary>
        private uint orgUserRole;
        private object lockObject = new object();
        /// <summary>
        /// Filled through the out parameter of ShowWritePinCodeDlg and null until the dialog first
        /// closes; later releases reuse it before asking the user again.
        /// </summary>
        private string pinCode;                                                                                

        public HartMaintenanceFunctionContext Context { get; private set; }

        public MaintenanceUserRoleOperation(HartMaintenanceFunctionContext context)
            : base(context)
        {
            // Kept as the HART-specific type for ProcessMessage, UIThreadBeginInvoke, ShowDialog
            // and WritePreOperations.
            this.Context = context;
        }

        /// <summary>
        /// A failed role read reports false with the read's communication-error flag. A role other
        /// than 0 or 1 reports true with IsReReleased false and writes nothing.
        /// </summary>
        public override void ReleaseUserRole(ExecuteActionCallback onReleased)
        {
            this.GetUserRoleMessage((result, args) =>
            {
                if (result == true)
                {
                    this.orgUserRole = args.CurrentRoleValue;

                    bool isDoubleCheck = false;
                    // Example: the device reports 2, so isDoubleCheck stays false and
                    // onReleased(true, ...) is called at once.
                    if (this.orgUserRole == 0u ||
                        this.orgUserRole == 1u)
                    {
                        isDoubleCheck = true;
                    }

                    // If retryCount is 0 here, the else branch reports success without writing a
                    // PIN.
                    if (isDoubleCheck == true && this.retryCount !=0)
                    {
                        this.OnEnabelWritePinCode((isReleased, releaseArgs) =>
                        {
                            if (isReleased == true)
                            {
                                // The flag is set only on a confirmed release, so SetUserRole
                                // restores only what this operation changed.
                                lock (this.lockObject)
                                {
                                    this.hasChangedUSerRole = true;
                                }
                            }

                            // Also reached on failure, communication error and dialog cancel, so
                            // the caller always gets the releaseArgs describing why.
                            onReleased(isReleased, releaseArgs);
                        });
                    }
                    else
                    {
                        onReleased(result, new ReleaseUserRoleResultArgs { HasCommunicatinError = false, IsReReleased = false });
                    }
                }
                else
                {
                    onReleased(result, new ReleaseUserRoleResultArgs { HasCommunicatinError = args.HasCommunicatinError, IsReReleased = false });
                }
            });
        }

        /// <summary>
        /// Tries the cached PIN up to RetryCount times by calling itself, then falls back to the
        /// dialog; with no cached PIN it goes straight to the dialog.
        /// </summary>
        private void OnEnabelWritePinCode(Action<bool, ReleaseUserRoleResultArgs> onEnabled)
        {
            //PINコードが指定されている場合、書込み許可する
            if (this.pinCode != null)
            {
                // Decremented before each attempt, so the counter shows how many attempts remain
                // after this one.
                this.retryCount--;
                // PINコード使用してUSERロールの信頼性チェック
                SetReCheckUserRole(this.pinCode,
                            (isReleased, releaseArgs) =>
                {
                    if (isReleased == true)
                    {
                        // Reset so the next ReleaseUserRole call gets the full number of attempts
                        // again.
                        this.retryCount = RetryCount;
                        onEnabled(isReleased, releaseArgs);
                        return;
                    }
                    else
                    {
                        if (this.retryCount > 0)
                        {
                            // Each recursive call decrements retryCount again before the next
                            // write.
                            this.OnEnabelWritePinCode(onEnabled);
                        }
                        else
                        {
                            // Reset before the dialog so later releases start over with two
                            // cached-PIN attempts.
                            this.retryCount = RetryCount;
                            this.ShowWritePinCodeView(onEnabled);
                        }
                    }
                });
            }
            else
            {
                this.ShowWritePinCodeView(onEnabled);
            }
        }

        /// <summary>
        /// Runs on the UI thread. OK with a non-empty PIN writes and verifies it. Success or a
        /// communication error completes through onEnabled. A wrong PIN or an empty entry reopens
        /// the dialog. Cancel reports IsCanceled.
        /// </summary>
        private void ShowWritePinCodeView(Action<bool, ReleaseUserRoleResultArgs> onEnabled)
        {
            this.Context.UIThreadBeginInvoke(() =>
            {
                // The out argument writes the pinCode field directly, so a PIN is cached even when
                // verification later fails.
                var result = this.ShowWritePinCodeDlg(out pinCode);
                if (result == true)
                {
                    //OK
                    if (!string.IsNullOrEmpty(pinCode))
                    {

                        // PINコード使用してUSERロールの信頼性チェック
                        SetReCheckUserRole(this.pinCode,
                                    (isReleased, releaseArgs) =>
                        {
                            if (isReleased == true)
                            {
                                if (onEnabled != null)
                                {
                                    // BeginInvoke runs the completion asynchronously rather than
                                    // inside the device-message callback.
                                    onEnabled.BeginInvoke(true, releaseArgs, null, null);
                                    return;
                                }

                            }
                            else if (isReleased == false && releaseArgs.HasCommunicatinError == true)
                            {
                                if (onEnabled != null)
                                {
                                    onEnabled.BeginInvoke(false, releaseArgs, null, null);
                                    return;
                                }

                            }
                            else
                            {
                                // A verified role other than 2 with no communication error counts
                                // as a wrong PIN; the dialog is reopened asynchronously, and
                                // ShowWritePinCodeView then moves back onto the UI thread.
                                Action<Action<bool, ReleaseUserRoleResultArgs>> autoAction = (onAction) =>
                                {
                                    this.ShowWritePinCodeView(onAction);
                                };

                                autoAction.BeginInvoke(onEnabled, null, null);
                            }
                        });
                    }
                    else
                    {
                        // OK with an empty PIN reopens the dialog in the same asynchronous way.
                        Action<Action<bool, ReleaseUserRoleResultArgs>> autoAction = (onAction) =>
                        {
                            this.ShowWritePinCodeView(onAction);
                        };

                        autoAction.BeginInvoke(onEnabled, null, null);
                    }
                }
                else
                {
                    if (onEnabled != null)
                    {
                        // Cancel is reported synchronously on the UI thread, unlike the
                        // BeginInvoke completions above.
                        onEnabled(false, new ReleaseUserRoleResultArgs
                        {
                            IsCanceled = true,
                            IsReReleased = false,
                            HasCommunicatinError = false
                        });
                    }
                }
            });
        }

        /// <summary>
        /// Writes the PIN, then reads the role back; it succeeds only if the role is now 2.
        /// Example: the write succeeds and the read returns 1, so onReleased(false) is called with
        /// IsReReleased true, and callers treat that as a wrong PIN.
        /// </summary>
        private void SetReCheckUserRole(string pinCode, Action<bool, ReleaseUserRoleResultArgs> onReleased)
        {
            if (!string.IsNullOrEmpty(pinCode))
            {
                this.SetUserRoleMessage(pinCode, (releaseResult, releaseArgs) =>
                {
                    if (releaseResult == true)
                    {
                        this.GetUserRoleMessage((getResult, getArgs) =>
                        {
                            if (getResult == true)
                            {
                                this.orgUserRole = getArgs.CurrentRoleValue;

                                bool isCheckUserRole = false;
                                if (this.orgUserRole == 2u)
                                {
                                    isCheckUserRole = true;
                                }
                                // IsReReleased true marks that both the write and the read
                                // completed, even when the role check failed.
                                onReleased(isCheckUserRole, new ReleaseUserRoleResultArgs
                                {
                                    IsReReleased = true,
                                    HasCommunicatinError = false
                                });
                            }
                            else
                            {
                                onReleased(getResult, new ReleaseUserRoleResultArgs
                                {
                                    IsReReleased = false,
                                    HasCommunicatinError = getArgs.HasCommunicatinError
                                });
                            }
                        });
                    }
                    else
                    {
                        onReleased(releaseResult, new ReleaseUserRoleResultArgs
                        {
                            IsReReleased = false,
                            HasCommunicatinError = releaseArgs.HasCommunicatinError
                        });
                    }
                });
            }
        }

        /// <summary>
        /// Asks the user to confirm returning the role before "0000" is written.
        /// </summary>
        private bool? ShowConfigrmDlg()
        {
            UserRoleCancellationView view = new UserRoleCancellationView();
            UserRoleCancellationViewModel viewModel = new UserRoleCancellationViewModel(view);
            view.DataContext = viewModel;

            return this.Context.ShowDialog(view);
        }

        /// <summary>
        /// PinCode is copied from the view model after the dialog closes, whatever the dialog
        /// result was.
        /// </summary>
        protected bool? ShowWritePinCodeDlg(out string pincode)
        {
            UserRolePinCodeView view = new UserRolePinCodeView();
            UserRolePinCodeViewModel viewModel = new UserRolePinCodeViewModel(view);
            view.DataContext = viewModel;

            bool? result = this.Context.ShowDialog(view);
            pincode = viewModel.PinCode;
            return result;
        }

        /// <summary>
        /// The callback gets the response's success flag, its communication-error flag and the role
        /// value taken from the response.
        /// </summary>
        private void GetUserRoleMessage(Action<bool, GetDeviceUserRoleStateArgs> callBack)
        {
            this.Context.ProcessMessage<ReadCurrentRoleStatusRequestMessage, ReadCurrentRoleStatusResponseMessage>(
            new ReadCurrentRoleStatusRequestMessage(),
            (resp) =>
            {
                resp.ExecuteResponseCallBack((r, c) =>
                    {
                        GetDeviceUserRoleStateArgs args = new GetDeviceUserRoleStateArgs();
                        args.HasCommunicatinError = c.HasCommunicatinError;
                        args.CurrentRoleValue = resp.CurrentRoleValue;

                        callBack(r, args);
                    });                
            }, 3);
        }

        /// <summary>
        /// Sends the PIN in a WriteMaintenancePINRequestMessage and passes on only the success flag
        /// and the communication-error flag.
        /// </summary>
        private void SetUserRoleMessage(string pinCode, Action<bool, SetUserRoleResultArgs> callBack)
        {
            this.Context.ProcessMessage<WriteMaintenancePINRequestMessage, WriteMaintenancePINResponseMessage>(
                                    new WriteMaintenancePINRequestMessage() { PinCode = pinCode },
                                    (resp) =>
                                    {
                                        resp.ExecuteResponseCallBack((r, c) =>
                                        {
                                            SetUserRoleResultArgs args = new SetUserRoleResultArgs();
                                            args.HasCommunicatinError = c.HasCommunicatinError;

                                            callBack(r, args);
                                        });
                                    }, 3);
        }

        /// <summary>
        /// Runs Context.WritePreOperations as one ActionSequence and writes the PIN only from
        /// OnSuccessCompleted.
        /// </summary>
        private void OnCheckWriteProtectBeforeSetUserRole(string pinCode, Action<bool, SetUserRoleResultArgs> callBack)
        {
            ActionSequence sequence = new ActionSequence();
            sequence.ActItems.AddRange(this.Context.WritePreOperations);
            sequence.OnSuccessCompleted = () =>
            {

                this.OnSetUserRole(pinCode, callBack);
            };

            sequence.Execute();
        }

        /// <summary>
        /// Sends the same write message as SetUserRoleMessage, with the same result mapping.
        /// </summary>
        private void OnSetUserRole(string pinCode, Action<bool, SetUserRoleResultArgs> callBack)
        {
            // PINコードをデバイスに書込み要求メッセージを送信する
            this.Context.ProcessMessage<WriteMaintenancePINRequestMessage, WriteMaintenancePINResponseMessage>(
                                    new WriteMaintenancePINRequestMessage() { PinCode = pinCode },
                                    (resp) =>
                                    {
                                        resp.ExecuteResponseCallBack((r, c) =>
                                        {
                                            SetUserRoleResultArgs args = new SetUserRoleResultArgs();
                                            args.HasCommunicatinError = c.HasCommunicatinError;

                                            callBack(r, args);
                                        });
                                    }, 3);
        }

        /// <summary>
        /// Restores the role after a release: with no change flagged it reports success at once;
        /// otherwise it asks for confirmation on the UI thread and writes "0000".
        /// </summary>
        public override void SetUserRole(ExecuteActionCallback onSet)
        {
            if (this.hasChangedUSerRole == true)
            {
                this.Context.UIThreadBeginInvoke(() =>
                {
                    bool? showPinCodeViewResult = this.ShowConfigrmDlg();
                    if (showPinCodeViewResult == true)
                    {
                        //アンロックコードが4桁の０
                        string pinCode = "0000";
                        //OK
                        if (!string.IsNullOrEmpty(pinCode))
                        {
                            this.SetUserRoleMessage(pinCode, (releaseResult, releaseArgs) =>
                            {
                                if (releaseResult)
                                {
                                    lock (this.lockObject)
                                    {
                                        // Cleared so a later SetUserRole call does not prompt or
                                        // write again.
                                        this.hasChangedUSerRole = false;
                                    }

                                    onSet(true, new ExecuteActionCallbackArgs());
                                }
                                else
                                {
                                    // A failed write leaves the flag set, so the next SetUserRole
                                    // call prompts again.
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
                        // Declining still reports success, but the flag stays set, so the next
                        // SetUserRole call asks again.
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
