/*
 * Lifts a HART device's write protection before an operation and puts it back afterwards.
 * ReleaseWriteProtect reads the "Write protect" parameter and records the first state it sees. If
 * the device is protected, it tries the remembered password and then shows a password dialog,
 * which repeats after a wrong password until one is accepted, the user cancels or a communication
 * error occurs. The accepted password is kept so that SetWriteProtect, called once the user's
 * operation ends, can write it back as "New password". All device traffic is asynchronous through
 * ReadWriteUtility callbacks, so results arrive in callbacks and not as return values.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.VerificationTool.UI.Model;
using Welbetor.IA.VerificationTool.Datatypes.Messages;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;


namespace Welbetor.IA.VerificationTool.UI.WriteProtect
{
    public class WriteProtectOperation
    {
        /// <summary>
        /// Set on the first successful read after creation or after a successful restore, under
        /// lockObject so that overlapping callbacks record the state only once.
        /// </summary>
        private bool hasInitialRecord = false;
        /// <summary>
        /// The device's protection state before testing began; SetWriteProtect restores protection
        /// only when this is true.
        /// </summary>
        private bool isWriteProtect;
        /// <summary>
        /// The last password the device accepted, reused by later releases to skip the dialog; it
        /// stays null until a dialog password succeeds.
        /// </summary>
        private string password;
        private object lockObject = new object();

        /// <summary>
        /// The wizard context this operation was made for; null when made for the shared
        /// FunctionContext.
        /// </summary>
        private VerificationFunctionContext verificationContext;

        /// <summary>
        /// Leaves verificationContext null, so the password dialog runs on
        /// FunctionContext.Instance.Dispatcher.
        /// </summary>
        public WriteProtectOperation()
        {
        }

        /// <summary>
        /// An operation for one wizard: its password dialog is shown on that wizard's dispatcher.
        /// </summary>
        public WriteProtectOperation(VerificationFunctionContext verificationContext)
        {
            this.verificationContext = verificationContext;
        }

        /// <summary>
        /// 解除写保护(当用户操作前需要调用此函数）
        /// </summary>
        public void ReleaseWriteProtect(Action<SequenceReadWriteResult> onReleased)
        {
            // This one result object is passed down the whole chain, including dialog retries, and
            // each path sets IsOnlyReaded and Result before handing it to onReleased.
            SequenceReadWriteResult operationResult = new SequenceReadWriteResult();
            //1.读HART仪表写保护字段
            GetDeviceWriteProtectState((result, iswriteprotect) =>
            {
                if (result)
                {
                    //下位机Write protect的值，只有在首次才会被记录,存储的是测试前的状态，用于在解除写保护后测试完成后，去恢复写保护状态
                    lock (lockObject)
                    {
                        if (!this.hasInitialRecord)
                        {
                            this.isWriteProtect = iswriteprotect;
                            this.hasInitialRecord = true;
                        }
                    }

                    // A protected device goes on to the unlock path; an unprotected one reports
                    // True with IsOnlyReaded and writes nothing.
                    if (iswriteprotect) //1.下位机写保护
                    {
                        this.isWriteProtect = iswriteprotect;
                        OnEnabelWrite(operationResult, onReleased);
                    }
                    else  // 不需要解除写保护 Cancel 下面的所有操作.
                    {
                        operationResult.IsOnlyReaded = true;
                        operationResult.Result = SequenceResultType.True;
                        onReleased(operationResult);
                    }
                }
                else //4.READ结果错误
                {
                    // A failed read reports False with IsOnlyReaded set, and nothing is written to
                    // the device.
                    operationResult.IsOnlyReaded = true;
                    operationResult.Result = SequenceResultType.False;
                    onReleased(operationResult);
                }
            });
        }

        /// <summary>
        /// 写保护(当用户操作完成后需要调用这个函数)
        /// </summary>
        public void SetWriteProtect(Action<bool> onSetted)
        {
            // Protection is restored only when a password was accepted, the recorded state was
            // protected and the password is not the universal one; for example, if the user typed
            // "WELBETOR", nothing is written and the callback gets true.
            if (password != null && this.isWriteProtect == true && !IsJokerPassword(password))
            {
                this.SetWriteProtect(password, (r) =>
                {
                    if (r)
                    {
                        lock (lockObject)
                        {
                            // Clearing the flag makes the next ReleaseWriteProtect record the
                            // device state again; after a failed restore the old record is kept.
                            this.hasInitialRecord = false;
                        }
                    }
                    if (onSetted != null)
                    {
                        onSetted(r);
                    }
                });
            }
            else
            {
                onSetted(true);
            }

        }

        /// <summary>
        ///判断password是否为万能通用密码
        /// </summary>
        private bool IsJokerPassword(string password)
        {
            // Plain case-sensitive string equality, so "welbetor" does not match.
            return password == "WELBETOR";
        }




        #region private methods

        /// <summary>
        /// 设置仪表可写,调用此函数会弹出输入密码提示框
        /// </summary>
        private void OnEnabelWrite(SequenceReadWriteResult operationResult, Action<SequenceReadWriteResult> onEnabled)
        {
            {
                // The remembered password is tried first; if the device still reads protected, or
                // the write or read fails, the code falls back to the dialog.
                if (password != null)
                {
                    this.ReleaseWriteProtect(password, (isReleased, isCommError) =>
                    {
                        operationResult.IsOnlyReaded = false;

                        if (isReleased)
                        {
                            operationResult.Result = SequenceResultType.True;
                            onEnabled(operationResult);
                        }
                        else //不修改写保护
                        {
                            ShowWriteProtectView(operationResult, onEnabled);
                        }
                    });
                }
                else
                {
                   
                    ShowWriteProtectView(operationResult, onEnabled);
                }
            }
        }

        /// <summary>
        /// 写保护参数界面、用于解除写保护
        /// </summary>
        private void ShowWriteProtectView(SequenceReadWriteResult operationResult, Action<SequenceReadWriteResult> onEnabled)
        {
            (this.verificationContext != null ? this.verificationContext.Dispatcher : FunctionContext.Instance.Dispatcher).Invoke(() =>
            {
                // The dialog is built and shown inside Dispatcher.Invoke, so the calling thread
                // waits until the dialog closes, while the device unlock that follows finishes
                // later in its callback.
                WriteProtectView view = new WriteProtectView();
                WriteProtectViewModel wndVM = new WriteProtectViewModel(view);
                view.DataContext = wndVM;
                // ShowDialog returns true only when the dialog accepts; false or null takes the
                // Cancel branch.
                if (view.ShowDialog() == true)
                {
                    this.ReleaseWriteProtect(wndVM.InputPassword, (isReleased, isCommError) =>
                    {
                        operationResult.IsOnlyReaded = false;

                        if (isReleased)
                        {
                            // The password is stored only after the device confirms it is no
                            // longer protected, so SetWriteProtect later reuses a password the
                            // device has accepted.
                            this.password = wndVM.InputPassword;
                            if (onEnabled != null)
                            {
                                operationResult.Result = SequenceResultType.True;
                                // Delegate BeginInvoke runs the callback asynchronously on a pool
                                // thread, outside the device callback.
                                onEnabled.BeginInvoke(operationResult, null, null);
                            }
                        }
                        else
                        {
                            // A communication error ends the loop with False, and only a rejected
                            // password leads to the dialog being shown again.
                            if (isCommError)
                            {
                                operationResult.Result = SequenceResultType.False;
                                onEnabled.BeginInvoke(operationResult, null, null);
                                return;
                            }

                            // The dialog is shown again through an asynchronous delegate call
                            // instead of a nested call, and it keeps reappearing until the
                            // password is accepted, the user cancels or a communication error
                            // occurs.
                            Action<Action<SequenceReadWriteResult>> action = (onAction) =>
                            {
                                ShowWriteProtectView(operationResult, onAction);
                            };
                            action.BeginInvoke(onEnabled, null, null);
                        }
                    });
                }
                else
                {
                    // A cancelled dialog reports Cancel; if onEnabled is null, nothing is
                    // reported.
                    if (onEnabled != null)
                    {
                        operationResult.Result = SequenceResultType.Cancel;
                        onEnabled.BeginInvoke(operationResult, null, null);
                    }
                }
            });

        }


        /// <summary>
        /// 设置写保护
        /// </summary>
        private void SetWriteProtect(string newPassword, Action<bool> onSetted)
        {
            // The password is written to "New password" twice in sequence, and only the second
            // write's result reaches onSetted; if the first write fails, false is reported and the
            // second is skipped.
            ReadWriteUtility.WriteParameter("New password", new StringValue(newPassword), (ret, error) =>
            {
                if (ret)
                {
                    ReadWriteUtility.WriteParameter("New password", new StringValue(newPassword), (ret1, error1) =>
                    {
                        if (onSetted != null)
                        {
                            onSetted(ret1);
                        }
                    });
                }
                else
                {
                    onSetted(ret);
                }
               
            });
        }


        /// <summary>
        /// 解除写保护
        /// </summary>
        /// <param name="password">如果仪表为空密码，此参数传空</param>
        private void ReleaseWriteProtect(string password, Action<bool, bool> onReleased)
        {
            // The callback arguments are (released, communication error). A non-empty password is
            // written to "Enable write 10min" and the state is read again; null or empty skips the
            // write and only reads, which covers a device with an empty password.
            if (!string.IsNullOrEmpty(password))
            {
                ReadWriteUtility.WriteParameter("Enable write 10min", new StringValue(password), (ret, error) =>
                {
                    if (ret)
                    {
                        GetDeviceWriteProtectState((result, isWriteProtected) =>
                        {
                            if (result)
                            {
                                // Success is judged by reading the device again, not by the write
                                // result: released means the device now reads as not protected.
                                onReleased(!isWriteProtected, false);
                            }
                            else
                            {
                                onReleased(false, true);
                            }
                        });
                    }
                    else
                    {
                        // A failed unlock write is reported as a communication error, which ends
                        // the dialog loop with False.
                        onReleased(false, true);
                    }
                  
                }); 

            }
            else
            {
                GetDeviceWriteProtectState((result, isWriteProtected) =>
                {
                    if (result)
                    {
                        onReleased(!isWriteProtected, false);
                    }
                    else
                    {
                        onReleased(false,true);
                    }
                });
            }
        }

        /// <summary>
        /// 读HART仪表写保护字段
        /// </summary>
        private void GetDeviceWriteProtectState(Action<bool,bool> OnGotWriteProtect)
        {
            // Reads the single "Write protect" parameter, takes its value from the
            // StandardVariables cache, converts it to binary and treats a first byte of 0x01 as
            // protected and any other byte as not protected.
            List<AdvanceFunctionRequestMessage> requests = new List<AdvanceFunctionRequestMessage>();
            ReadParameterRequestMessage request = new ReadParameterRequestMessage { Parameters = new List<string> { "Write protect" } };
            requests.Add(request);
            ReadWriteUtility.ReadParameter(requests, (ret, error) =>
            {
                if (ret)
                {
                    bool isProtected;
                    try
                    {
                        var value = Model.DataValueConverter.Convert(ReadWriteUtility.StandardVariables.GetVariablesValue("Write protect"), Datatype.Binary);
                        isProtected = (value as BinaryByteArrayValue).Value[0] == 0x01;
                        
                    }
                    catch
                    {
                        // A failed conversion, a null cast or an empty array is reported as a
                        // failed read (false, true) and does not throw to the caller.
                        OnGotWriteProtect(false, true);
                        return;
                    }
                    //仪表固件中，写保护变量的数据类型不正确，导致转换失败
                    OnGotWriteProtect(ret, isProtected);
                }
                else
                {
                    // A failed read passes false together with a protected state of true.
                    OnGotWriteProtect(ret, true);
                }
            });
        }

        #endregion
    }
}
