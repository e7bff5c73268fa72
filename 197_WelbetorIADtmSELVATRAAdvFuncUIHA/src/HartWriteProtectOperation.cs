/*
 * Unlocks a HART device's write protection before a write and handles what follows afterward.
 * ReleaseWriteProtect reads the device's protect state, and if it is on, tries a cached password
 * or else asks the user for one through a dialog. Every step reports back through callbacks, and
 * the dialogs run on the UI thread. Flags shared with SetWriteProtect record the protect state
 * seen first and whether this object unlocked the device. SetWriteProtect only shows its
 * confirmation dialog when a prior ReleaseWriteProtect found the device protected and then
 * unlocked it.
 */
using System;
using Welbetor.IA.Device.AdvFunc.UI;
using Welbetor.IA.Device.AdvFunc.UI.Extensions;
using Welbetor.IA.Device.AdvFunc.UI.Model;

namespace Welbetor.IA.Dtm.SELVATRA.AdvFunc.UI.HART.WriteProtect
{
    /// <summary>
    /// Subclasses provide the two dialogs. The unlock, retry and bookkeeping logic lives here.
    /// </summary>
    public abstract class HartWriteProtectOperation : WriteProtectOperation
    {
        /// <summary>
        /// Number of automatic attempts made with the cached password before the user is asked
        /// again.
        /// </summary>
        private const int RetryCount = 2;

        /// <summary>
        /// Protect state used by SetWriteProtect. It is set when the first state is recorded, and
        /// set again whenever a read finds the device protected.
        /// </summary>
        private bool isWriteProtect = true;
        private int retryCount = RetryCount;
        /// <summary>
        /// True once the first protect state of the current cycle is stored. SetWriteProtect clears
        /// it so the next release records again.
        /// </summary>
        private bool hasInitialRecord = false;
        private bool hasReleased = false;
        private object lockObject = new object();
        /// <summary>
        /// Last password that unlocked the device. Null until the dialog succeeds, and kept after
        /// that for later automatic attempts.
        /// </summary>
        private string password = null;

        public HartWriteProtectOperation(
            FunctionContext context)
            : base(context)
        {
        }

        /// <summary>
        /// 書き込みプロテクトを解除する
        /// </summary>
        public override void ReleaseWriteProtect(ExecuteActionCallback onReleased)
        {
            this.Context.GetWriteProtect((result, args) =>
            {
                if (result == true)
                {
                    var isProtected = args.IsProtected;

                    lock (lockObject)
                    {
                        if (this.hasInitialRecord == false)
                        {
                            // Only the first read in a cycle is recorded here. Later calls before
                            // SetWriteProtect leave it as it is.
                            isWriteProtect = isProtected;

                            this.hasInitialRecord = true;
                        }
                    }

                    if (isProtected == true)
                    {
                        isWriteProtect = isProtected;

                        OnEnabelWrite((isReleased, releaseArgs) =>
                        {
                            onReleased(isReleased, releaseArgs);
                        });
                    }
                    else
                    {
                        // The device is already writable, so success is reported without any
                        // unlock attempt.
                        onReleased(result, new ReleaseWriteProtectResultArgs
                        {
                            HasCommunicatinError = false,
                            IsCanceled = false,
                        });
                    }
                }
                else
                {
                    // The read failed, so result is false and the communication-error flag is
                    // passed on from the read.
                    onReleased(result, new ReleaseWriteProtectResultArgs
                    {
                        HasCommunicatinError = args.HasCommunicatinError,
                        IsCanceled = false,
                    });
                }
            });
        }

        /// <summary>
        /// Tries the cached password first and falls back to the dialog.
        /// </summary>
        private void OnEnabelWrite(Action<bool, ReleaseWriteProtectResultArgs> onEnabled)
        {
            Action showDialog = () => ShowWriteProtectView(onEnabled);

            if (this.password != null)
            {
                // With RetryCount 2, the first failure leaves 1 and leads to a second try. The
                // second failure leaves 0, so the counter is reset to 2 and the dialog is shown.
                this.retryCount--;

                ReleaseWriteProtect(this.password, (isReleased, releaseArgs) =>
                {
                    if (isReleased)
                    {
                        this.retryCount = RetryCount;
                        lock (lockObject)
                        {
                            this.hasReleased = true;
                        }
                        onEnabled(isReleased, releaseArgs);
                    }
                    //Providerのリトライがない場合は
                    //DTM側でリトライを実装しなければならない。
                    else if (this.retryCount > 0)
                    {
                        // Calls itself again, which decrements the counter and reuses the same
                        // cached password.
                        OnEnabelWrite(onEnabled);
                    }
                    else
                    {
                        this.retryCount = RetryCount;
                        ShowWriteProtectView(onEnabled);
                    }
                });
            }
            else
            {
                showDialog();
            }
        }

        /// <summary>
        /// Loops through the dialog until the unlock succeeds, the user cancels, or communication
        /// fails. Callbacks and re-shows go through delegate BeginInvoke, so they run
        /// asynchronously and are not nested in the release callback chain.
        /// </summary>
        private void ShowWriteProtectView(Action<bool, ReleaseWriteProtectResultArgs> onEnabled)
        {
            Context.UIThreadBeginInvoke(() =>
            {
                string inputPassword = null;
                // True means the user confirmed. False or null is treated as a cancel.
                var showResult = ShowWriteProtectCancellationDlg(out inputPassword);

                if (showResult == true)
                {
                    this.ReleaseWriteProtect(inputPassword, (isReleased, releaseArgs) =>
                    {
                        if (isReleased == false)
                        {
                            if (releaseArgs.HasCommunicatinError == true)
                            {
                                onEnabled.BeginInvoke(false, releaseArgs, null, null);
                            }
                            else
                            {
                                Action<Action<bool, ReleaseWriteProtectResultArgs>> showView = ShowWriteProtectView;
                                // A wrong password without a communication error shows the dialog
                                // again. Each new dialog goes back onto the UI thread through
                                // UIThreadBeginInvoke.
                                showView.BeginInvoke(onEnabled, null, null);
                            }
                        }
                        else
                        {
                            // Stored only after the device confirms it is unprotected, so that
                            // later automatic attempts reuse a password that is known to work.
                            this.password = inputPassword;
                            lock (lockObject)
                            {
                                if (hasReleased == false)
                                {
                                    this.hasReleased = true;
                                }
                            }
                            if (onEnabled != null)
                            {
                                onEnabled.BeginInvoke(true, releaseArgs, null, null);
                            }
                        }

                    });
                }
                else
                {
                    if (onEnabled != null)
                    {
                        onEnabled.BeginInvoke(false, new ReleaseWriteProtectResultArgs
                        {
                            IsCanceled = true,
                            HasCommunicatinError = false,
                        }, null, null);
                    }
                }
            });
        }

        protected abstract bool? ShowWriteProtectCancellationDlg(out string password);

        /// <summary>
        /// Success means the device reads as unprotected after the attempt. A successful release
        /// command alone does not count as success.
        /// </summary>
        private void ReleaseWriteProtect(
            string password, Action<bool, ReleaseWriteProtectResultArgs> onReleased)
        {
            if (string.IsNullOrEmpty(password) == false)
            {
                this.Context.ReleaseWriteProtect(password, (releaseResult, releaseArgs) =>
                {

                    if (releaseResult == true)
                    {
                        // The state is read again to confirm that the release took effect.
                        this.Context.GetWriteProtect((getResult, getArgs) =>
                        {
                            if (getResult == true)
                            {
                                onReleased(!getArgs.IsProtected, new ReleaseWriteProtectResultArgs
                                {
                                    IsCanceled = false,
                                    HasCommunicatinError = false,
                                });
                            }
                            else
                            {
                                onReleased(false, new ReleaseWriteProtectResultArgs
                                {
                                    IsCanceled = false,
                                    HasCommunicatinError = getArgs.HasCommunicatinError,
                                });
                            }
                        });
                    }
                    else
                    {
                        // A failed release command passes its own result and args on unchanged.
                        onReleased(releaseResult, releaseArgs);
                    }
                });
            }
            else
            {
                // With a null or empty password, no release is sent. Only the current state is
                // read, so an empty dialog entry on a protected device comes back false with no
                // communication error, and the dialog reappears.
                this.Context.GetWriteProtect((getResult, getArgs) =>
                {
                    if (getResult == true)
                    {
                        onReleased(!getArgs.IsProtected, new ReleaseWriteProtectResultArgs
                        {
                            IsCanceled = false,
                            HasCommunicatinError = false,
                        });
                    }
                    else
                    {
                        onReleased(false, new ReleaseWriteProtectResultArgs
                        {
                            IsCanceled = false,
                            HasCommunicatinError = getArgs.HasCommunicatinError,
                        });
                    }
                });
            }
        }

        /// <summary>
        /// The confirmation dialog appears only when this object found the device protected and
        /// then unlocked it. In every case onSet is told true.
        /// </summary>
        public override void SetWriteProtect(ExecuteActionCallback onSet)
        {
            if (this.hasInitialRecord == true &&
                this.isWriteProtect == true &&
                this.hasReleased == true)
            {
                Context.UIThreadBeginInvoke(() =>
                {
                    // The dialog's return value is not used.
                    ShowConfigrmDlg();

                    lock (lockObject)
                    {
                        // Both flags are cleared, so the next ReleaseWriteProtect starts a new
                        // cycle. The cached password and isWriteProtect are kept.
                        this.hasInitialRecord = false;
                        this.hasReleased = false;
                    }

                    onSet(true, new ExecuteActionCallbackArgs());
                });
            }
            else
            {
                onSet(true, new ExecuteActionCallbackArgs());
            }
        }



        protected abstract bool? ShowConfigrmDlg();
    }
}
