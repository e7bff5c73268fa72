/*
 * Switches service mode on or off through a chain of callbacks: first the write protection of a
 * chosen context is released, then, if that succeeds, a service-mode parameter is written with the
 * single byte 0x01. The public overloads differ only in whose write protection is released, the
 * shared FunctionContext.Instance or a given VerificationFunctionContext, and both lead into the
 * private workers. Each call builds one SequenceReadWriteResult that the nested callbacks fill in
 * and pass to the caller's callback, together with a bool for the write outcome. Callers get their
 * answer only through that callback, never through a return value.
 */
using System;
using Welbetor.IA.VerificationTool.Resources;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;

namespace Welbetor.IA.VerificationTool.UI.Model
{
    static public class ServiceModeOperationUtility
    {
        public static void EnterServiceMode(Action<SequenceReadWriteResult, bool> onEnteredSeviceModel)
        {
            EnterServiceMode(FunctionContext.Instance.WriteProtect, onEnteredSeviceModel);
        }

        /// <summary>
        /// The same for one wizard: the write protection released is that wizard's.
        /// </summary>
        public static void EnterServiceMode(VerificationFunctionContext context, Action<SequenceReadWriteResult, bool> onEnteredSeviceModel)
        {
            EnterServiceMode(context.WriteProtect, onEnteredSeviceModel);
        }

        private static void EnterServiceMode(WriteProtect.WriteProtectOperation writeProtect, Action<SequenceReadWriteResult, bool> onEnteredSeviceModel)
        {
            // Captured by every nested callback below, and filled in only at the point where the
            // caller's callback is invoked.
            SequenceReadWriteResult readWriteResult = new SequenceReadWriteResult();

            writeProtect.ReleaseWriteProtect(delegate(SequenceReadWriteResult retWP)
            {

                // True leads on to the parameter writes. Cancel and any other result skip writing
                // and report straight back, copying IsOnlyReaded from the write-protect result.
                if (retWP.Result == SequenceResultType.True)
                {
                    // The first write decides the outcome. If it fails, Result becomes False, the
                    // bool is false and no second write is made.
                    ReadWriteUtility.WriteParameter(
                        "Enter Service Mode", new BinaryByteArrayValue(new byte[] { 0x01 }),
                        delegate(bool retWriteServiceModel, string errorWriteServiceModel)
                        {
                            if (retWriteServiceModel)
                            {
                                // After a successful first write, the same value is written once
                                // more. Result is reported as True whatever this second write
                                // returns, and only its success flag reaches the caller as the
                                // bool. For example, a first write that succeeds and a second that
                                // fails give (True, false).
                                ReadWriteUtility.WriteParameter(
                                                        "Enter Service Mode", new BinaryByteArrayValue(new byte[] { 0x01 }),
                                                        delegate(bool retWriteServiceModel2, string errorWriteServiceModel2)
                                                        {
                                                            // On the write paths a null callback is simply not
                                                            // invoked, and the outcome goes nowhere.
                                                            if (onEnteredSeviceModel != null)
                                                            {
                                                                readWriteResult.IsOnlyReaded = false;
                                                                readWriteResult.Result = SequenceResultType.True;
                                                                onEnteredSeviceModel(readWriteResult, retWriteServiceModel2);
                                                            }
                                                        });
                            }
                            else
                            {
                                if (onEnteredSeviceModel != null)
                                {
                                    readWriteResult.IsOnlyReaded = false;
                                    readWriteResult.Result = SequenceResultType.False;
                                    onEnteredSeviceModel(readWriteResult, retWriteServiceModel);
                                }
                            }
                        }
                    );
                }
                else if (retWP.Result == SequenceResultType.Cancel)
                {
                    // Cancel is passed on as Cancel with false, so callers can tell it apart from
                    // the False of a failed release.
                    readWriteResult.IsOnlyReaded = retWP.IsOnlyReaded;
                    readWriteResult.Result = SequenceResultType.Cancel;
                    onEnteredSeviceModel(readWriteResult, false);
                }
                else
                {
                    readWriteResult.IsOnlyReaded = retWP.IsOnlyReaded;
                    readWriteResult.Result = SequenceResultType.False;
                    onEnteredSeviceModel(readWriteResult, false);
                }


            }
            );

        }

        public static void LeaveServiceMode(Action<SequenceReadWriteResult, bool> onLeaveServiceMode)
        {
            LeaveServiceMode(FunctionContext.Instance.WriteProtect, onLeaveServiceMode);
        }

        /// <summary>
        /// The same for one wizard: the write protection released is that wizard's.
        /// </summary>
        public static void LeaveServiceMode(VerificationFunctionContext context, Action<SequenceReadWriteResult, bool> onLeaveServiceMode)
        {
            LeaveServiceMode(context.WriteProtect, onLeaveServiceMode);
        }

        /// <summary>
        /// Mirrors the enter path with a single write of the leave parameter. Result is True
        /// whenever the release succeeded, and the bool carries the write outcome.
        /// </summary>
        private static void LeaveServiceMode(WriteProtect.WriteProtectOperation writeProtect, Action<SequenceReadWriteResult, bool> onLeaveServiceMode)
        {
            SequenceReadWriteResult readWriteResult = new SequenceReadWriteResult();

            // Write protection is released here too, and nothing in this method sets it again.
            writeProtect.ReleaseWriteProtect(delegate(SequenceReadWriteResult retWP)
            {

                if (retWP.Result == SequenceResultType.True)
                {
                    ReadWriteUtility.WriteParameter(
                        "Leave Service Mode", new BinaryByteArrayValue(new byte[] { 0x01 }),
                        delegate(bool retWrite, string errorWrite)
                        {
                            if (onLeaveServiceMode != null)
                            {
                                readWriteResult.IsOnlyReaded = false;
                                readWriteResult.Result = SequenceResultType.True;
                                onLeaveServiceMode(readWriteResult, retWrite);

                            }

                        }
                    );
                }
                else if (retWP.Result == SequenceResultType.Cancel)
                {
                    readWriteResult.IsOnlyReaded = retWP.IsOnlyReaded;
                    readWriteResult.Result = SequenceResultType.Cancel;
                    onLeaveServiceMode(readWriteResult, false);
                }
                else
                {
                    readWriteResult.IsOnlyReaded = retWP.IsOnlyReaded;
                    readWriteResult.Result = SequenceResultType.False;
                    onLeaveServiceMode(readWriteResult, false);
                }


            }
            );

        }
    }
}
