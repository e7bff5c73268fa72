/*
 * Reads and interprets a flow device's configuration for the verification screens, and cancels
 * tests that are running. Reads and cancellations are queued as ActionSequence items whose failure
 * handlers and success callback all end in the SequenceCompleted delegate, with true or false,
 * while the verification item status read raises that delegate directly. The Get methods inspect
 * values already cached in ReadWriteUtility.VFVariables and send nothing to the device. Before
 * each cancel write, the two pre-operations built in the constructor release the user role and the
 * write protection.
 */
using System;
using System.Collections.Generic;
using Welbetor.IA.Device.AdvFunc.UI.Model;
using Welbetor.IA.SELVATRA.Verification.Datatypes;
using Welbetor.IA.AdvanceFunction.UI;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.SELVATRA.Verification.UI;
using Welbetor.IA.SELVATRA.Verification.UI.Model;
using Welbetor.IA.SELVATRA.Verification.UI.Utility;
using Welbetor.IA.SELVATRA.Verification.Datatypes.VFMessage;

namespace Welbetor.IA.Dtm.SELVATRA.Verification.UI.HART.Model
{
    public class DeviceConfigInfoModel
    {
        private VerificationFunctionContext functionContext;
        /// <summary>
        /// Public delegate field raised with true or false by every read and interrupt here; the
        /// args carry no hint of which operation finished, so a subscriber must know what it
        /// started.
        /// </summary>
        public EventHandler<SequenceCompletedEventArgs<bool>> SequenceCompleted;
        /// <summary>
        /// Created lazily by EnhancedBaseSeq and kept for the object's lifetime.
        /// </summary>
        EnhancedBaseSequence enhancedBaseSeq;

        /// <summary>
        /// Parameter names copied into the request on each configuration read; because the list is
        /// public and mutable, changes made before a read alter what is requested.
        /// </summary>
        public List<string> GetOutputStatusParameterRequests = new List<string> { "Option display",
                                                                                    "Communication type",
                                                                                    "Pulse/Status output mode",
                                                                                    "Option analog input",
                                                                                    "Model type",
                                                                                  };

        /// <summary>
        /// Shared prefix added to the sequence before every cancel write; it holds the user role
        /// release followed by the write protection release.
        /// </summary>
        private List<ActionSequenceItem> writePreOperations = new List<ActionSequenceItem>();

        public DeviceConfigInfoModel(VerificationFunctionContext functionContext)
        {
            this.functionContext = functionContext;

            //必须所有操作执行解锁，写保护，设置执行者角色为维护者否则无法正常写入试验项目因有些未完全释放释放写保护。
            ActionSequenceItem releaseWriteProtectAct = new ActionSequenceItem()
            {
                ExecuteAct = ReleaseWriteProtect,
                FailedAct = ReadSequenceFailed,
            };
            ActionSequenceItem releaseUserRole = new ActionSequenceItem()
            {
                ExecuteAct = ReleaseUserRole,
                FailedAct = ReadSequenceFailed,
            };//释放执行者角色
            // Added in this order, so the user role is released before write protection, whatever
            // order the items were declared in.
            WritePreOperations.Add(releaseUserRole);
            WritePreOperations.Add(releaseWriteProtectAct);
        }

        public VerificationFunctionContext Context { get { return functionContext; } }
        public ReadWriteUtility ReadWriteUtility { get { return Context.ReadWriteUtility; } }

        public List<ActionSequenceItem> WritePreOperations
        {
            get { return writePreOperations; }
            set { writePreOperations = value; }
        }

        /// <summary>
        /// Passes the sequence callback straight to the context's write protection operator;
        /// ReleaseUserRole below follows the same pattern with the user role operations.
        /// </summary>
        private void ReleaseWriteProtect(ExecuteActionCallback onEntered)
        {
            this.Context.WriteProtectOperator.ReleaseWriteProtect(onEntered);
        }
        private void ReleaseUserRole(ExecuteActionCallback onEntered)
        {
            this.Context.UserRoleOperations.ReleaseUserRole(onEntered);
        }

        /// <summary>
        /// Invokes the delegate only if something is attached, so a completion with no subscriber
        /// is dropped.
        /// </summary>
        private void RaiseSequenceCompleted(bool result)
        {
            if (SequenceCompleted != null)
            {
                SequenceCompleted(this, new SequenceCompletedEventArgs<bool>(result));
            }
        }

        #region Read Device Config Information
        /// <summary>
        /// Starts a one-item sequence: the parameter read below, with ReadSequenceFailed on failure
        /// and ReadSequenceSucceed on success, both ending in SequenceCompleted.
        /// </summary>
        public void ReadDeviceConfigInfo()
        {
            ActionSequence seq = new ActionSequence
            {
                ActItems = { new ActionSequenceItem() { ExecuteAct = ReadDeviceConfigInfo, FailedAct = ReadSequenceFailed} },
                OnSuccessCompleted = ReadSequenceSucceed
            };
            seq.Execute();
        }

        /// <summary>
        /// Sends a single request message holding every name from GetOutputStatusParameterRequests
        /// and reports the result through onEntered, together with whether any failure was a
        /// communication error.
        /// </summary>
        private void ReadDeviceConfigInfo(ExecuteActionCallback onEntered)
        {
            var requestMsg = new List<ReadVFParameterRequestMessage>()
                                {              
                                   new ReadVFParameterRequestMessage
                                   {
                                       Parameters = new List<string>()                                      
                                   }
                                };
            // Copies the names, so later edits to the public list do not touch a request already
            // built.
            requestMsg[0].Parameters.AddRange(GetOutputStatusParameterRequests);

            ReadWriteUtility.ReadVFParameter(requestMsg, (ret, error) =>
            {
                ExecuteActionCallbackArgs args = new ExecuteActionCallbackArgs();
                if (!ret)
                {
                    // Stops at the first communication error and flags it; if the loop ends
                    // without one, its last pass has set the flag to false. Example: a device
                    // error followed by a communication error gives true, two non-communication
                    // errors give false, and an empty error list leaves the flag at its initial
                    // value.
                    foreach (ReadParameterResponseInfo item in error)
                    {
                        if (item.ErrorInfo.Error == DataAccessError.CommunicationError)
                        {
                            args.HasCommunicatinError = true;
                            break;
                        }
                        args.HasCommunicatinError = false;
                    }
                }
                else 
                {
                    args.HasCommunicatinError = false;
                }
                // The null check keeps a call without a callback from throwing; the read itself
                // has already completed.
                if (onEntered != null)
                {
                    onEntered(ret, args);
                }
            }, 3);
        }

        /// <summary>
        /// Used as the failure handler of every sequence item in this class, so any single failing
        /// step reports false.
        /// </summary>
        private void ReadSequenceFailed(ExecuteActionCallbackArgs failedAct)
        {
            RaiseSequenceCompleted(false);
        }
        private void ReadSequenceSucceed()
        {
            RaiseSequenceCompleted(true);
        }

        #endregion

        #region Read Flow Sensor Type

        /// <summary>
        /// Returns the cached integral/remote type as is, without any device read.
        /// </summary>
        public EnumIntegralRemoteType GetFlowSensorType()
        {
            return ReadWriteUtility.VFVariables.IntegralRemoteType;
        }

        #endregion

        #region Read Display Type

        /// <summary>
        /// True only for DisplayInstallation_Valid; every other cached value gives false.
        /// </summary>
        public bool GetIsDisplayIntalled()
        {
            bool ret = false;
            if (ReadWriteUtility.VFVariables.DisplayInstallation == EnumDisplayInstallationType.DisplayInstallation_Valid)
            {
                ret = true;
            }
            return ret;
        }
        #endregion

        #region AO type
        public bool GetIsIOTypeAOValid()
        {
            bool ret = false;

            // Analog output counts as present only when the cached output and communication type
            // is HART; every other type yields false.
            if (ReadWriteUtility.VFVariables.OutAndCommType == EnumOutAndCommTypeType.OutAndCommType_Hart)
            {
                ret = true;
            }

            return ret;
        }
        #endregion

        #region PO type
        public bool GetIsIOTypePOValid()
        {
            bool ret = false;
            EnumPulseStatusSelectType optPulseStatus = default(EnumPulseStatusSelectType);//PO,SO配置选项

            optPulseStatus = ReadWriteUtility.VFVariables.PulseStatusSelect;

            // Scaled pulse, unscaled pulse and frequency count as pulse output; limit switch and
            // alarm are checked by GetIsIOTypeSOValid on the same field, so the two methods never
            // both return true.
            if (optPulseStatus == EnumPulseStatusSelectType.PulseStatusSelect_ScaledPulse ||
                optPulseStatus == EnumPulseStatusSelectType.PulseStatusSelect_UnScaledPulse ||
                optPulseStatus == EnumPulseStatusSelectType.PulseStatusSelect_Frequency)
            {
                ret = true;
            }
            return ret;
        }
        public bool GetIsIOTypeSOValid()
        {
            bool ret = false;
            EnumPulseStatusSelectType optPulseStatus = default(EnumPulseStatusSelectType);//PO,SO配置选项

            optPulseStatus = ReadWriteUtility.VFVariables.PulseStatusSelect;

            if (optPulseStatus == EnumPulseStatusSelectType.PulseStatusSelect_LimitSwitch ||
                optPulseStatus == EnumPulseStatusSelectType.PulseStatusSelect_Alarm)
            {
                ret = true;
            }

            return ret;
        }

        #endregion

        #region AI type
        public bool GetIsIOTypeAIValid()
        {
            bool ret = false;
            // True only when the cached analog input option is AnalogInputOpt_Valid.
            if (ReadWriteUtility.VFVariables.AnalogInputOpt == EnumAnalogInputOptType.AnalogInputOpt_Valid)
            {
                ret = true;
            }

            return ret;
        }

        #endregion

        #region VerificationItems Status

        /// <summary>
        /// Reads, in one message, the parameter names the context lists for the verification items
        /// and raises SequenceCompleted with the read result; unlike the other operations it uses
        /// no ActionSequence or failure handler and ignores the error details.
        /// </summary>
        public void ReadVerificationItemsStatus()
        {
            List<string> paras = new List<string>();
            paras = Context.GetVerificationItemsParameterNames();

            var requestMsg = new List<ReadVFParameterRequestMessage>()
                                { 
                                   new ReadVFParameterRequestMessage
                                   {
                                       Parameters = paras                                   
                                   }

                                };

            ReadWriteUtility.ReadVFParameter(requestMsg, (retResult, error) =>
            {
                if (retResult)
                {
                    RaiseSequenceCompleted(true);
                }
                else
                {
                    RaiseSequenceCompleted(false);
                }
            }, 3
           );
        }
        #endregion
        /// <summary>
        /// Lazy single instance, shared by the AO, PO and SO interrupts, whereas the circuit and
        /// display interrupts build a new sequence object on each call.
        /// </summary>
        public EnhancedBaseSequence EnhancedBaseSeq
        {
            get
            {
                if (enhancedBaseSeq == null)
                {
                    enhancedBaseSeq = new EnhancedBaseSequence(Context);
                }
                return enhancedBaseSeq;
            }
        }

        #region Interrupt
        /// <summary>
        /// Builds one sequence from the flags in the fixed order circuit, display, AO, PO, SO, and
        /// each selected test gets its own copy of the pre-operations. Example: with AO and PO set
        /// there are six items: user role release, write protection release, AO cancel, then the
        /// same two releases and PO cancel.
        /// </summary>
        public void InterruptAction(bool isInterruptedCircuitDeviceStatus, bool isInterruptedDisplay, bool isInterruptedAO, bool isInterruptedPO, bool isInterruptedSO)
        {
            ActionSequence seq = new ActionSequence();
            if (isInterruptedCircuitDeviceStatus)
            {
                seq.ActItems.AddRange(WritePreOperations);
                seq.ActItems.Add(new ActionSequenceItem() { ExecuteAct = InterruptCircuitDeviceStatusVerificating, FailedAct = ReadSequenceFailed });
            }
            if (isInterruptedDisplay)
            {
                seq.ActItems.AddRange(WritePreOperations);
                seq.ActItems.Add(new ActionSequenceItem() { ExecuteAct = InterruptDisplayVerificating, FailedAct = ReadSequenceFailed });
            }
            if (isInterruptedAO)
            {
                seq.ActItems.AddRange(WritePreOperations);
                seq.ActItems.Add(new ActionSequenceItem() { ExecuteAct = InterruptAOVerificating, FailedAct = ReadSequenceFailed });
            }
            if (isInterruptedPO)
            {
                seq.ActItems.AddRange(WritePreOperations);
                seq.ActItems.Add(new ActionSequenceItem() { ExecuteAct = InterruptPOVerificating, FailedAct = ReadSequenceFailed });
            }
            if (isInterruptedSO)
            {
                seq.ActItems.AddRange(WritePreOperations);
                seq.ActItems.Add(new ActionSequenceItem() { ExecuteAct = InterruptSOVerificating, FailedAct = ReadSequenceFailed });
            }
            // Success is reported once, after the whole sequence; a failure in any item goes to
            // ReadSequenceFailed instead.
            seq.OnSuccessCompleted = ReadSequenceSucceed;

            seq.Execute();
        }
        private void InterruptCircuitDeviceStatusVerificating(ExecuteActionCallback onWriteResult)
        {
            CircuitDeviceStatusSequence seq = new CircuitDeviceStatusSequence(this.Context);
            seq.InterruptBuiltInVF(onWriteResult);
        }
        private void InterruptDisplayVerificating(ExecuteActionCallback onWriteResult)
        {
            DisplaySequence seq = new DisplaySequence(this.Context);
            seq.InterruptDisplayTest(onWriteResult);
        }

        /// <summary>
        /// AO, PO and SO are all cancelled by writing ExecuteCancel to the same clear output test
        /// parameter, the field the AO, PO and SO status getters read.
        /// </summary>
        private void InterruptAOVerificating(ExecuteActionCallback onWriteResult)
        {
            EnhancedBaseSeq.WriteClearOutputTest(EnumExecuteNoExecuteType.ExecuteCancel, onWriteResult);
        }

        private void InterruptPOVerificating(ExecuteActionCallback onWriteResult)
        {
            EnhancedBaseSeq.WriteClearOutputTest(EnumExecuteNoExecuteType.ExecuteCancel, onWriteResult);
        }
        private void InterruptSOVerificating(ExecuteActionCallback onWriteResult)
        {
            EnhancedBaseSeq.WriteClearOutputTest(EnumExecuteNoExecuteType.ExecuteCancel, onWriteResult);
        }

        #endregion

        public bool GetCircuitVerificatingStatus()
        {
            bool isInterrupt = false;
            // True only when the cached built-in verification state is Execute.
            if (ReadWriteUtility.VFVariables.BuiltInVFExe ==EnumBuiltInVFExeType.BuiltInVFExe_Execute)
            {
                isInterrupt = true;
            }
            return isInterrupt;

        }

        /// <summary>
        /// True while the cached display test is running (any value other than Not execute).
        /// </summary>
        public bool GetDisplayVerificatingStatus()
        {
            return ReadWriteUtility.VFVariables.DisplayTest != EnumDisplayTestType.DisplayTestType_Not_Execute;
        }

        /// <summary>
        /// True while the cached output test ("Test exe") is the analog output test.
        /// </summary>
        public bool GetAOVerificatingStatus()
        {
            // The AO, PO and SO getters compare one field, so at most one of the three is true at
            // a time.
            return ReadWriteUtility.VFVariables.ClearOutputTest == EnumExecuteNoExecuteType.ExecuteAO;
        }

        /// <summary>
        /// True while the cached output test ("Test exe") is the pulse output test.
        /// </summary>
        public bool GetPOVerificatingStatus()
        {
            return ReadWriteUtility.VFVariables.ClearOutputTest == EnumExecuteNoExecuteType.ExecutePO;
        }

        /// <summary>
        /// True while the cached output test ("Test exe") is the status output test.
        /// </summary>
        public bool GetSOVerificatingStatus()
        {
            return ReadWriteUtility.VFVariables.ClearOutputTest == EnumExecuteNoExecuteType.ExecuteSO;
        }
    }
}
