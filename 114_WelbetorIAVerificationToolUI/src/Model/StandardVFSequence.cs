/*
 * Runs a device's verification sequences as chains of asynchronous parameter reads, writes and
 * dataset saves, and turns the values read back into pass/fail results. Each step runs inside the
 * completion callback of the step before it. A sequence such as FinishBuiltinVF therefore walks a
 * chain of private methods, and each one either starts the next step or stops by raising
 * SequenceError and then ReadWriteSequenceCompleted with False or Cancel. Writes are preceded by a
 * write-protect release and, for some parameters, by a rollback entry handed to
 * ParameterRollBackManager. After a read succeeds, values are fetched by name from the shared
 * variable store, and the judged results are stored on VerificationToolResult.Instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.VerificationTool.Datatypes;
using Welbetor.IA.VerificationTool.Datatypes.Messages;
using Welbetor.IA.VerificationTool.Datatypes.Parameters;
using Welbetor.IA.VerificationTool.Resources;
using Welbetor.IA.VerificationTool.UI.WriteProtect;

namespace Welbetor.IA.VerificationTool.UI.Model
{
    /// <summary>
    /// The class holds no device connection of its own. ReadWriteUtility,
    /// FunctionContext.Instance.WriteProtect and ServiceModeOperationUtility carry out the I/O, and
    /// this class orders the steps and interprets the results. Callers set VerificationMode before
    /// starting the write sequence and attach handlers to the delegate fields to learn when a
    /// sequence ends.
    /// </summary>
    public class StandardVFSequence
    {
        /// <summary>
        /// Set from the success flag of the last "LCD test" read in JudgeLCDTestStatus. It starts
        /// as true before any read has happened.
        /// </summary>
        private bool IsLCDTestExecute = true;
        /// <summary>
        /// Set from the success flag of the last "Verification Execution" read in
        /// ProcessReadVFExecution. It starts as true before any read has happened.
        /// </summary>
        private bool IsReadVFExecutionCompleted = true;

        /// <summary>
        /// Parameter names read together by ProcessBuiltinginVF. CalculateExecutionTime later looks
        /// up the same three names by string, so renaming an entry here means changing it there
        /// too. The list is public and mutable, so a caller that adds names widens that read.
        /// </summary>
        public List<string> GetBuiltinginVFParameterRequests = new List<string>() { "VF execution max time", 
                                                                                    "VF execution progress", "VF execution status" };

        /// <summary>
        /// Last progress value accepted by CalculateExecutionTime. Starting at -1 lets a first
        /// reading of 0 count as an increase (-1 &lt; 0), so the first poll does not trip the close
        /// check.
        /// </summary>
        private float preProgress = -1;

        /// <summary>
        /// Names read after "Verification No" is written, then saved to the dataset as one group.
        /// "VF check result", the three circuit results, "Device status result" and "Connection
        /// status result" are later converted by the Judge methods, so those entries need to stay
        /// in this list for the judgments to see fresh values.
        /// </summary>
        private List<string> VFCheckResultParameters = new List<string> { "VF check result", "VF Operation time", "Diagnostic output", 
            "Verification mode" , "Verification Execution", "Verification No", "Magnetic circuit result",   
            "Exciting circuit result", "Calculation circuit result", "Device status result", "Connection status result"};
        /// <summary>
        /// Names read once service mode is entered, then saved to the dataset. The alarm words,
        /// alarm history words, "Cable connect status" and "Indicator status" read here are the
        /// values that the alarm, cable and indicator judgments convert afterwards.
        /// </summary>
        private List<string> ServiceParemeters = new List<string> { "VF alarm 0", "VF alarm 1", "VF alarm 2", "VF alarm 3", 
            "VF alarm 4", "VF alarm 5", "VF alarm 6", "VF alarm history 0", "VF alarm history 1", "VF alarm history 2", 
            "VF alarm history 3", "VF alarm history 4", "VF alarm history 5", "Cable connect status",   
            "Reverse calc result", "VF Timer", "Electrode insulation status", 
            "Coil insulation status", "Zero(L) check result", "Zero(H) check result", 
            "Elec(A) DCV result", "Elec(B) DCV result", "Adhesive R result", "DF(L) flow", "DF(H) flow", "Iex check result", 
            "Vex check result","Adhesive ratio", "Iex average 1", "Iex average 2", "Vpeak excitation on", 
            "Vpeak excitation off", "Electrode  check AB", "Electrode  check A", "Electrode  check B", 
            "VF Module Status", "Indicator status" };
        /// <summary>
        /// Names saved after the VF check results. ReadCustomerParamter spells the same two names
        /// inline rather than using this list, so the two places have to agree.
        /// </summary>
        private List<string> CustomerParamters = new List<string> { "Coil insulation threshold", "IEX Compare" };

        /// <summary>
        /// Shared variable store used for most lookups in this class. ReadServiceParamter and the
        /// rollback writers instead go through ReadWriteUtility.StandardVariables.
        /// </summary>
        public VerificationToolVariables StandardVariables
        {
            get { return FunctionContext.Instance.Variables; }
        }

        /// <summary>
        /// Mode requested by the caller. WriteVerificationModel sends it as a single byte, so only
        /// the low 8 bits reach the device; for example, 257 is sent as 1. OnLeaveServiceMode picks
        /// JudgeFlow for 1 and JudgeNoFlow for any other value. Each result built here copies the
        /// mode into VerificationModel, except the device status result.
        /// </summary>
        public ushort VerificationMode { get; set; }

        /// <summary>
        /// These are public delegate fields rather than events. Assigning one with = replaces every
        /// earlier handler, and outside code can invoke them directly. SequenceError is always
        /// raised with null event arguments.
        /// </summary>
        public EventHandler SequenceError;
        /// <summary>
        /// Raised at the end of each write sequence and of the FinishBuiltinVF chain with True,
        /// False or Cancel. On failure paths it follows a SequenceError, except in
        /// ProcessWriteVerificationNotExecution, which raises it alone.
        /// </summary>
        public EventHandler<SequenceCompletedEventArgs<SequenceResultType>> ReadWriteSequenceCompleted;
        /// <summary>
        /// Raised by JudgeLCDTestStatus with the read success flag, on success and on failure
        /// alike.
        /// </summary>
        public EventHandler<SequenceCompletedEventArgs<bool>> ReadLCDTestStatusCompleted;
        /// <summary>
        /// Raised by ProcessReadVFExecution with the read success flag. A failed read here is not
        /// accompanied by SequenceError.
        /// </summary>
        public EventHandler<SequenceCompletedEventArgs<bool>> ReadVFExecutionCompleted;

        /// <summary>
        /// Raised only when a handler is attached. With none attached, a failure is reported only
        /// through the completion delegates.
        /// </summary>
        private void RaiseSequenceError()
        {
            if (SequenceError != null)
                SequenceError(this, null);
        }

        /// <summary>
        /// Wraps the outcome in SequenceCompletedEventArgs. Every end point of the write and finish
        /// sequences reports through this helper.
        /// </summary>
        private void RaiseReadWriteSequenceCompleted(SequenceResultType result)
        {
            if (ReadWriteSequenceCompleted != null)
            {
                ReadWriteSequenceCompleted(this, new SequenceCompletedEventArgs<SequenceResultType>(result));
            }
        }

        private void RaiseReadLCDTestStatusCompleted(bool result)
        {
            if (ReadLCDTestStatusCompleted != null)
            {
                ReadLCDTestStatusCompleted(this, new SequenceCompletedEventArgs<bool>(result));
            }
        }

        private void RaiseReadVFExecutionCompletedd(bool result)
        {
            if (ReadVFExecutionCompleted != null)
            {
                ReadVFExecutionCompleted(this, new SequenceCompletedEventArgs<bool>(result));
            }
        }


        /// <summary>
        /// Reads "Verification Execution" and reports only whether the read succeeded. The value
        /// itself is fetched afterwards with GetVerificationExecutionValue, so call that once this
        /// read has completed.
        /// </summary>
        public void ProcessReadVFExecution()
        {
            var messageBuiltinginReadParamter = new ReadParameterRequestMessage()
            {
                Parameters = new List<string>() { "Verification Execution" }
            };

            var builtinginReadParemeterMessages = new List<AdvanceFunctionRequestMessage>() { messageBuiltinginReadParamter };

            ReadWriteUtility.ReadParameter(builtinginReadParemeterMessages, (ret, error) =>
                {
                    IsReadVFExecutionCompleted = ret;
                    RaiseReadVFExecutionCompletedd(IsReadVFExecutionCompleted);
                }, 3);

        }

        /// <summary>
        /// Converts the stored "Verification Execution" value to a signed byte. A null conversion
        /// result leaves the default 0, so "no value" and "value 0" look the same to the caller.
        /// Any non-null conversion result is assumed to be a SignedByteValue.
        /// </summary>
        public int GetVerificationExecutionValue()
        {
            var ret = 0;
            var value = DataValueConverter.Convert(StandardVariables.GetVariablesValue("Verification Execution"), Datatype.S8);
            if (value != null)
            {
                ret = (value as SignedByteValue).Value;
            }
            return ret;
        }

        /// <summary>
        /// Single-step variant of the sequence. After the write-protect release it writes 0 to
        /// "Verification Execution" and ends with True, False or Cancel. It raises no SequenceError
        /// and records no rollback entry.
        /// </summary>
        public void ProcessWriteVerificationNotExecution()
        {
            //check write protect
            FunctionContext.Instance.WriteProtect.ReleaseWriteProtect(retWP =>
                {
                    if (retWP.Result == SequenceResultType.True)
                    {
                        ReadWriteUtility.WriteParameter("Verification Execution", new BinaryByteArrayValue(new byte[] {0}),
                                                        (retVerificationExecution, errorVerificationExecution) =>
                                                        {
                                                            if (retVerificationExecution)
                                                            {
                                                                RaiseReadWriteSequenceCompleted
                                                                    (SequenceResultType.True);
                                                            }
                                                            else
                                                            {
                                                                RaiseReadWriteSequenceCompleted
                                                                    (SequenceResultType.False);
                                                            }
                                                        });
                    }
                    else if (retWP.Result == SequenceResultType.Cancel)
                    {
                        RaiseReadWriteSequenceCompleted(SequenceResultType.Cancel);
                    }
                    else
                    {
                        RaiseReadWriteSequenceCompleted(SequenceResultType.False);
                    }                    
                });
        }

        /// <summary>
        /// First step of the start sequence: release write protect and write 0 to "Verification
        /// Execution", then continue in WriteVerificationModel, which sets the mode.
        /// WriteVerificationExecution finally writes 1 to the same parameter. The execution flag is
        /// cleared before the mode changes and is set again only after the mode write succeeds.
        /// </summary>
        public void WriteVerificationNotExecution()
        {
            //check write protect
            FunctionContext.Instance.WriteProtect.ReleaseWriteProtect(retWP =>
                {
                    if (retWP.Result == SequenceResultType.True)
                    {
                        ReadWriteUtility.WriteParameter("Verification Execution", new BinaryByteArrayValue(new byte[] {0}),
                                                        (retVerificationMode, errorVerificationState) =>
                                                        {
                                                            // retVerificationMode here is the result of writing
                                                            // 0 to "Verification Execution". Only a successful
                                                            // write moves on to WriteVerificationModel.
                                                            if (retVerificationMode)
                                                            {
                                                                WriteVerificationModel();
                                                            }
                                                            else
                                                            {
                                                                RaiseSequenceError();
                                                                RaiseReadWriteSequenceCompleted
                                                                    (SequenceResultType.False);
                                                            }
                                                        });
                    }
                    else if (retWP.Result == SequenceResultType.Cancel)
                    {
                        // A cancelled release ends the sequence with Cancel rather than False, so
                        // callers can tell a cancelled release from a failed one. SequenceError is
                        // still raised first.
                        RaiseSequenceError();
                        RaiseReadWriteSequenceCompleted(SequenceResultType.Cancel);
                    }
                    else
                    {
                        RaiseSequenceError();
                        RaiseReadWriteSequenceCompleted(SequenceResultType.False);
                    }                    
                });
        }

        /// <summary>
        /// This method is public, so it can also start the chain without the preceding 0 write. It
        /// reads the current "Verification mode" first so that WriteVerificationModeToBinaryFile
        /// can record that value before the new mode is sent.
        /// </summary>
        public void WriteVerificationModel()
        {
            //Write Parameter Value
            var message = new ReadParameterRequestMessage()
            {
                Parameters = new List<string>() { "Verification mode" }
            };
            var messages = new List<AdvanceFunctionRequestMessage>()
                {
                    message
                };

            ReadWriteUtility.ReadParameter(messages, (ret, error) =>
            {
                // A failed mode read stops the chain before the write-protect release, so nothing
                // is written and no rollback entry is made.
                if (ret)
                {
                    //check write protect
                    FunctionContext.Instance.WriteProtect.ReleaseWriteProtect(retWP =>
                        {
                            if (retWP.Result == SequenceResultType.True)
                            {
                                // Write binary file
                                WriteVerificationNotExecutionToBinaryFile();
                                // Records the mode value read above as a rollback entry; the call
                                // just before records "Verification Execution" as 0. Both entries
                                // are written before the device write below.
                                WriteVerificationModeToBinaryFile();

                                // Set verification mode
                                ReadWriteUtility.WriteParameter("Verification mode", new BinaryByteArrayValue(new []{(byte)VerificationMode}), (retVerificationMode, errorVerificationMode) =>
                                {
                                    // A successful mode write continues with
                                    // WriteVerificationExecution, which releases write protect
                                    // again before writing 1.
                                    if (retVerificationMode)
                                    {
                                        WriteVerificationExecution();
                                    }
                                    else
                                    {
                                        // show error
                                        RaiseSequenceError();
                                        RaiseReadWriteSequenceCompleted(SequenceResultType.False);
                                    }
                                });
                            }
                            else if (retWP.Result == SequenceResultType.Cancel)
                            {
                                RaiseSequenceError();
                                RaiseReadWriteSequenceCompleted(SequenceResultType.Cancel);
                            }
                            else
                            {
                                RaiseSequenceError();
                                RaiseReadWriteSequenceCompleted(SequenceResultType.False);
                            }                            
                        });
                }
                else
                {
                    RaiseSequenceError();
                    RaiseReadWriteSequenceCompleted(SequenceResultType.False);
                }
            }, 3);
        }

        /// <summary>
        /// Last step of the start sequence. It writes 1 to "Verification Execution" and, on
        /// success, ends with True. This step requests its own write-protect release rather than
        /// reusing the one from WriteVerificationModel.
        /// </summary>
        private void WriteVerificationExecution()
        {
            //check write protect
            FunctionContext.Instance.WriteProtect.ReleaseWriteProtect(retWP =>
                {
                    // Same three outcomes as the earlier releases: True continues, Cancel ends
                    // with Cancel, and any other result ends with False.
                    if (retWP.Result == SequenceResultType.True)
                    {
                        ReadWriteUtility.WriteParameter("Verification Execution", new BinaryByteArrayValue(new byte[] {1}),
                                                        (retVerificationExecution, errorVerificationExecution) =>
                                                        {
                                                            if (retVerificationExecution)
                                                            {
                                                                RaiseReadWriteSequenceCompleted
                                                                    (SequenceResultType.True);
                                                            }
                                                            else
                                                            {
                                                                // show error
                                                                RaiseSequenceError();
                                                                RaiseReadWriteSequenceCompleted
                                                                    (SequenceResultType.False);
                                                            }
                                                        });
                    }
                    else if (retWP.Result == SequenceResultType.Cancel)
                    {
                        RaiseSequenceError();
                        RaiseReadWriteSequenceCompleted(SequenceResultType.Cancel);
                    }
                    else
                    {
                        RaiseSequenceError();
                        RaiseReadWriteSequenceCompleted(SequenceResultType.False);
                    }                     
                });
        }

        /// <summary>
        /// Polling entry for execution progress. isBusy stops a second call from issuing another
        /// read while one is pending; such a call returns at once, and its callback is never
        /// invoked.
        /// </summary>
        public void ProcessBuiltinginVF(Action<bool> onBuiltinginReaded)
        {
            if(!isBusy)
            {
                var message = new ReadParameterRequestMessage()
                {
                    Parameters = new List<string>()
                };
                // All names in GetBuiltinginVFParameterRequests go into one message, so the three
                // values are read in a single request.
                message.Parameters.AddRange(GetBuiltinginVFParameterRequests);

                var messages = new List<AdvanceFunctionRequestMessage>()
                {
                    message
                };

                // Set just before the read is issued and cleared inside its callback.
                isBusy = true;

                ReadWriteUtility.ReadParameter(messages, (ret, error) =>
                {
                    // Exceptions from CalculateExecutionTime or from a SequenceError handler are
                    // swallowed here, so isBusy is always cleared and the callback still runs.
                    try
                    {
                        if (ret)
                        {
                            CalculateExecutionTime();
                        }
                        else
                        {
                            RaiseSequenceError();
                        }
                    }catch
                    {                        
                    }

                    isBusy = false;

                    // The callback receives the read result, not CalculateExecutionTime's return
                    // value. It can therefore get true even when the three values could not be
                    // converted.
                    if (onBuiltinginReaded != null)
                        onBuiltinginReaded(ret);
                }, 3);
            }
        }

        /// <summary>
        /// Public, so outside code can also read or reset it. ProcessBuiltinginVF sets it while a
        /// progress read is pending.
        /// </summary>
        public bool isBusy = false;


        /// <summary>
        /// Reads the three stored progress values and updates RemaintTime, ProgressPercentage,
        /// MaxTime and VfExecutionStatus. It returns true only when all three convert to the
        /// expected types; otherwise those properties keep their old values.
        /// </summary>
        public bool CalculateExecutionTime()
        {
            var dataMaxTime = DataValueConverter.Convert(StandardVariables.GetVariablesValue("VF execution max time"), Datatype.Float);
            var dataProgress = DataValueConverter.Convert(StandardVariables.GetVariablesValue("VF execution progress"), Datatype.Float);
            var dataStatus = DataValueConverter.Convert(StandardVariables.GetVariablesValue("VF execution status"), Datatype.S8);
            var sStatus = dataStatus as SignedByteValue;
            var fMaxTime = dataMaxTime as FloatValue;
            var fProgress = dataProgress as FloatValue;

            // Progress has to rise on every call. An equal or lower reading, such as 40 followed
            // by 40, calls ConnectionErrorMessageUtility.CheckAndCloseVerificationTool. This check
            // runs whenever progress converts, even if the other two values do not.
            if(fProgress != null)
            {
                if(preProgress < fProgress.Value)
                {
                    preProgress = fProgress.Value;
                }
                else
                {
                    ConnectionErrorMessageUtility.CheckAndCloseVerificationTool();
                }                
            }

            if (fMaxTime != null && fProgress != null && sStatus != null)
            {                
                var maxTime = fMaxTime.Value;
                var Progress = fProgress.Value;

                // Example: maxTime 120 and progress 25 give RemaintTime = 120 × (1 − 0.25) = 90
                // and ProgressPercentage = (120 − 90) / 120 × 100 = 25. With maxTime 0, both parts
                // of the division are 0 and float division yields NaN.
                RemaintTime = maxTime * (1.0F - Progress / 100.0f);
                ProgressPercentage = ((maxTime - RemaintTime) / maxTime) * 100.0F;

                // Any nonzero status sets VfExecutionStatus. Nothing in this method sets it back
                // to false, so once set it stays true until another caller clears it.
                if (sStatus.Value != 0)
                {
                    VfExecutionStatus = true;
                }

                MaxTime = maxTime;

                return true;
            }

            return false;
        }

        /// <summary>
        /// Set by CalculateExecutionTime. These four properties hold the figures from the last call
        /// that returned true.
        /// </summary>
        public bool VfExecutionStatus { get; set; }
        public float RemaintTime { get; set; }
        public float ProgressPercentage { get; set; }
        public float MaxTime { get; set; }


        /// <summary>
        /// Reads "LCD test" so its current value can be stored as a rollback entry. It then
        /// releases write protect and writes 1, and ends with True, False or Cancel through
        /// ReadWriteSequenceCompleted.
        /// </summary>
        public void StartLCDTest()
        {
            var message = new ReadParameterRequestMessage()
            {
                Parameters = new List<string>() { "LCD test" }
            };

            var messages = new List<AdvanceFunctionRequestMessage>()
            {
                message
            };

            ReadWriteUtility.ReadParameter(messages, (ret, error) =>
            {
                // Write protect is released only after a successful read, so a failed read leaves
                // the device unchanged.
                if (ret)
                {
                    //check write protect
                    FunctionContext.Instance.WriteProtect.ReleaseWriteProtect(retWP =>
                        {
                            if (retWP.Result == SequenceResultType.True)
                            {
                                // Write binary file
                                WriteLCDTestRollBackParameterToBinaryFile();

                                // The rollback entry is written before this write, so it holds the
                                // value read at the start of StartLCDTest.
                                ReadWriteUtility.WriteParameter("LCD test", new BinaryByteArrayValue(new [] {(byte)1}), (retWriteLCDTest, errorWriteLCDTest) =>
                                    {
                                        if (retWriteLCDTest)
                                        {
                                            RaiseReadWriteSequenceCompleted(SequenceResultType.True);
                                        }
                                        else
                                        {
                                            RaiseSequenceError();
                                            RaiseReadWriteSequenceCompleted(SequenceResultType.False);
                                        }
                                    });
                            }
                            else if (retWP.Result == SequenceResultType.Cancel)
                            {
                                RaiseSequenceError();
                                RaiseReadWriteSequenceCompleted(SequenceResultType.Cancel);
                            }
                            else
                            {
                                RaiseSequenceError();
                                RaiseReadWriteSequenceCompleted(SequenceResultType.False);
                            }                            
                        });
                }
                else
                {
                    RaiseSequenceError();
                    RaiseReadWriteSequenceCompleted(SequenceResultType.False);
                }
            }, 3);
        }

        /// <summary>
        /// Written by JudgeLCDTestStatus: true when the stored "LCD test" value is 0, false for any
        /// other value. If the read fails or the conversion gives null, it keeps its previous
        /// value.
        /// </summary>
        public bool IsLCDTestNotExecute { get; set; }

        /// <summary>
        /// Reads "LCD test" and updates IsLCDTestNotExecute; the read success flag is also kept in
        /// IsLCDTestExecute. ReadLCDTestStatusCompleted is raised on both outcomes, after
        /// SequenceError when the read fails.
        /// </summary>
        public void JudgeLCDTestStatus()
        {
            //Write Parameter Value
            var message = new ReadParameterRequestMessage()
            {
                Parameters = new List<string>() { "LCD test" }
            };
            var messages = new List<AdvanceFunctionRequestMessage>()
                {
                    message
                };

            ReadWriteUtility.ReadParameter(messages, (ret, error) =>
            {
                IsLCDTestExecute = ret;
                if (ret)
                {
                    var lcdTestState = 0;

                    var value = DataValueConverter.Convert(StandardVariables.GetVariablesValue("LCD test"), Datatype.S8);
                    if (value != null)
                    {
                        // Assumes that a non-null conversion result is a SignedByteValue.
                        lcdTestState = (value as SignedByteValue).Value;

                        if (lcdTestState == 0)
                        {
                            IsLCDTestNotExecute = true;
                        }
                        else
                        {
                            IsLCDTestNotExecute = false;                           
                        }
                    }
                }
                else
                {
                    RaiseSequenceError();
                }

                RaiseReadLCDTestStatusCompleted(ret);
            }, 3);
        }

        /// <summary>
        /// Writes 0 to "LCD test" after the write-protect release. Unlike StartLCDTest, it reads
        /// nothing first and records no rollback entry.
        /// </summary>
        public void StopLCDTest()
        {
            //check write protect
            FunctionContext.Instance.WriteProtect.ReleaseWriteProtect(retWP =>
                {
                    if (retWP.Result == SequenceResultType.True)
                    {
                        ReadWriteUtility.WriteParameter("LCD test", new BinaryByteArrayValue(new byte[] {0}), (retWriteLCDTest, errorWriteLCDTest) =>
                            {
                                if (retWriteLCDTest)
                                {
                                    RaiseReadWriteSequenceCompleted(SequenceResultType.True);
                                }
                                else
                                {
                                    RaiseSequenceError();
                                    RaiseReadWriteSequenceCompleted(SequenceResultType.False);
                                }
                            });
                    }
                    else if (retWP.Result == SequenceResultType.Cancel)
                    {
                        RaiseSequenceError();
                        RaiseReadWriteSequenceCompleted(SequenceResultType.Cancel);
                    }
                    else
                    {
                        RaiseSequenceError();
                        RaiseReadWriteSequenceCompleted(SequenceResultType.False);
                    }
                });
        }

        /// <summary>
        /// Starts the finish chain. The steps are: read "Verification No" and write 2 to it; read,
        /// check and save the VF results; read and save the two customer parameters; enter service
        /// mode, read and save the service parameters, and leave service mode; then judge the
        /// results and end with True. A failed step ends the chain with SequenceError and False, or
        /// with Cancel when a release reports Cancel.
        /// </summary>
        public void FinishBuiltinVF()
        {
            var message = new ReadParameterRequestMessage()
            {
                Parameters = new List<string>() { "Verification No"}
            };

            var messages = new List<AdvanceFunctionRequestMessage>()
            {
                message
            };

            ReadWriteUtility.ReadParameter(messages, (ret, error) =>
            {
                // A failed read stops the chain before any write-protect release, so neither the
                // write of 2 nor any later step happens.
                if (ret)
                {
                    WriteVerificationNo();
                }
                else
                {
                    RaiseSequenceError();
                    RaiseReadWriteSequenceCompleted(SequenceResultType.False);
                }
            }, 3);
        }

        /// <summary>
        /// Records the "Verification No" value read in FinishBuiltinVF as a rollback entry before 2
        /// is written. A successful write then moves on to ReadVFCheckResult.
        /// </summary>
        private void WriteVerificationNo()
        {
            //check write protect
            FunctionContext.Instance.WriteProtect.ReleaseWriteProtect(retWP =>
                {
                    if (retWP.Result == SequenceResultType.True)
                    {
                        // Write binary file
                        WriteVerificationNoRollBackParameterToBinaryFile();

                        ReadWriteUtility.WriteParameter("Verification No", new BinaryByteArrayValue(new byte[] {2}), (retWriteVFNo, errorWriteVFNo) =>
                            {
                                if (retWriteVFNo)
                                {
                                    ReadVFCheckResult();
                                }
                                else
                                {
                                    RaiseSequenceError();
                                    RaiseReadWriteSequenceCompleted(SequenceResultType.False);
                                }
                            });
                    }
                    else if (retWP.Result == SequenceResultType.Cancel)
                    {
                        RaiseSequenceError();
                        RaiseReadWriteSequenceCompleted(SequenceResultType.Cancel);
                    }
                    else
                    {
                        RaiseSequenceError();
                        RaiseReadWriteSequenceCompleted(SequenceResultType.False);
                    }                   
                });
        }

        /// <summary>
        /// Reads the whole VFCheckResultParameters group in one request, then decides on "VF check
        /// result". A value of 2 or 3 ends the sequence with False; any other value, such as 0 or
        /// 1, goes on to save the group.
        /// </summary>
        private void ReadVFCheckResult()
        {
            var vfCheckResult = 0;
            ReadWriteUtility.ReadParameter(GetVFCheckResultRequest(), (retReadVFCheckResult, errorReadVFCheckResult) =>
                {
                    if (retReadVFCheckResult)
                    {
                        // Assumes the stored value converts to a SignedByteValue. The other values
                        // in this group are interpreted later, by the Judge methods.
                        var value = DataValueConverter.Convert(StandardVariables.GetVariablesValue("VF check result"), Datatype.S8);
                        vfCheckResult = (value as SignedByteValue).Value;
                        if (vfCheckResult == 2)
                        {
                            RaiseSequenceError();
                            RaiseReadWriteSequenceCompleted(SequenceResultType.False);
                        }
                        else if (vfCheckResult == 3)
                        {
                            RaiseSequenceError();
                            RaiseReadWriteSequenceCompleted(SequenceResultType.False);
                        }
                        else
                        {
                            SaveVFCheckResultToDatabase();
                        }
                    }
                    else
                    {
                        RaiseSequenceError();
                        RaiseReadWriteSequenceCompleted(SequenceResultType.False);
                    }
                }, 3);
        }

        /// <summary>
        /// GetParameterDatas takes the VFCheckResultParameters entries from StandardVFVariables in
        /// list order and skips names it cannot find. The resulting list is sent in a single
        /// SaveToDatasetRequestMessage.
        /// </summary>
        private void SaveVFCheckResultToDatabase()
        {
            var datas = GetParameterDatas(StandardVariables.StandardVFVariables, VFCheckResultParameters);
            var messageSave = new SaveToDatasetRequestMessage()
            {
                Parameters = new List<VerificationToolParameter>()
            };
            messageSave.Parameters.AddRange(datas);

            var messagesSave = new List<AdvanceFunctionRequestMessage>() { messageSave };
            ReadWriteUtility.SaveToDataset(messagesSave, (retSave, error) =>
                {
                    // A failed save stops the chain before the customer parameters are read.
                    if (!retSave)
                    {
                        RaiseSequenceError();
                        RaiseReadWriteSequenceCompleted(SequenceResultType.False);
                    }
                    else
                    {
                        ReadCustomerParamter();
                    }
                });
        }

        /// <summary>
        /// Reads the two customer parameters by inline names, the same ones listed in
        /// CustomerParamters. They are saved only if the read succeeds.
        /// </summary>
        private void ReadCustomerParamter()
        {
            var message = new ReadParameterRequestMessage()
            {
                Parameters = new List<string>() { "Coil insulation threshold", "IEX Compare" }
            };

            var messages = new List<AdvanceFunctionRequestMessage>()
            {
                message
            };
            ReadWriteUtility.ReadParameter(messages,
                                           (retReadCustomerParameter, errorReadCustomerParameter) =>
                                           {
                                               if (retReadCustomerParameter)
                                               {
                                                   SaveCustomerParamterToDatabase();
                                               }
                                               else
                                               {
                                                   RaiseSequenceError();
                                                   RaiseReadWriteSequenceCompleted
                                                       (SequenceResultType.False);
                                               }
                                           }, 3);
        }

        /// <summary>
        /// Saves the customer entries found in StandardVFVariables. On success it asks
        /// ServiceModeOperationUtility to enter service mode, with OnEnterServiceMode as the
        /// continuation.
        /// </summary>
        private void SaveCustomerParamterToDatabase()
        {
            var datas = GetParameterDatas(StandardVariables.StandardVFVariables, CustomerParamters);
            var messageSave = new SaveToDatasetRequestMessage()
            {
                Parameters = new List<VerificationToolParameter>()
            };
            messageSave.Parameters.AddRange(datas);

            var messagesSave = new List<AdvanceFunctionRequestMessage>() { messageSave };
            ReadWriteUtility.SaveToDataset(messagesSave, (retSave, error) =>
                {
                    if (!retSave)
                    {
                        RaiseSequenceError();
                        RaiseReadWriteSequenceCompleted(SequenceResultType.False);
                    }
                    else
                    {
                        // Service mode is entered only after both dataset saves have succeeded.
                        ServiceModeOperationUtility.EnterServiceMode(OnEnterServiceMode);
                    }
                });
        }

        /// <summary>
        /// Both the write-protect result and the service-mode write flag have to be successful
        /// before the service parameters are read. A cancelled release gives Cancel; every other
        /// failure gives False.
        /// </summary>
        private void OnEnterServiceMode(SequenceReadWriteResult retWP, bool retWriteServiceModel)
        {            
            if (retWP.Result == SequenceResultType.True)
            {
                if (retWriteServiceModel)
                {
                    ReadServiceParamter();
                }
                else
                {
                    RaiseSequenceError();
                    RaiseReadWriteSequenceCompleted(SequenceResultType.False);
                }
            }
            else if (retWP.Result == SequenceResultType.Cancel)
            {
                RaiseSequenceError();
                RaiseReadWriteSequenceCompleted(SequenceResultType.Cancel);
            }
            else
            {
                RaiseSequenceError();
                RaiseReadWriteSequenceCompleted(SequenceResultType.False);
            }                
        }

        /// <summary>
        /// Within this class, the service parameters are read only here, between EnterServiceMode
        /// and LeaveServiceMode.
        /// </summary>
        private void ReadServiceParamter()
        {
            ReadWriteUtility.ReadParameter(GetServiceParemeterRequest(),
                                           (retReadServiceParemeter, errorReadServiceParemeter) =>
                                           {
                                               if (retReadServiceParemeter)
                                               {
                                                   // The module and indicator status bytes are turned
                                                   // into hex strings here, but those strings are never
                                                   // used; only SaveServiceParemeterToDatabase has any
                                                   // effect. A value that is not a BinaryByteArrayValue
                                                   // makes moduleStatusValue or indicatorStatusValue null and throws.
                                                   var moduleStatusValue = DataValueConverter.Convert(ReadWriteUtility.StandardVariables.GetVariablesValue("VF Module Status"), Datatype.Byte) as BinaryByteArrayValue;
                                                   var moduleStatusBytes = moduleStatusValue.Value;
                                                   var moduleStatusHex = "";
                                                   // Each byte becomes two uppercase hex digits, so
                                                   // bytes {0x0A, 0xFF} give "0AFF". A null or empty
                                                   // array leaves the string empty.
                                                   if (moduleStatusBytes != null && moduleStatusBytes.Count() > 0)
                                                   {
                                                       moduleStatusHex = string.Empty;
                                                       foreach (var item in moduleStatusBytes)
                                                           moduleStatusHex += item.ToString("X2");
                                                   }

                                                   var indicatorStatusValue = DataValueConverter.Convert(ReadWriteUtility.StandardVariables.GetVariablesValue("Indicator status"), Datatype.Byte) as BinaryByteArrayValue;
                                                   var indicatorStatusBytes = indicatorStatusValue.Value;
                                                   var indicatorStatusHex = "";
                                                   if (indicatorStatusBytes != null && indicatorStatusBytes.Count() > 0)
                                                   {
                                                       indicatorStatusHex = string.Empty;
                                                       foreach (var item in indicatorStatusBytes)
                                                           indicatorStatusHex += item.ToString("X2");
                                                   }

                                                   SaveServiceParemeterToDatabase();
                                               }
                                               else
                                               {
                                                   RaiseSequenceError();
                                                   RaiseReadWriteSequenceCompleted
                                                       (SequenceResultType.False);
                                               }
                                           }, 3);
        }

        /// <summary>
        /// Saves the service entries and then leaves service mode. A failed save ends the sequence
        /// without calling LeaveServiceMode.
        /// </summary>
        private void SaveServiceParemeterToDatabase()
        {
            var datas = GetParameterDatas(StandardVariables.StandardVFVariables, ServiceParemeters);
            var messageSave = new SaveToDatasetRequestMessage()
            {
                Parameters = new List<VerificationToolParameter>()
            };
            messageSave.Parameters.AddRange(datas);

            var messagesSave = new List<AdvanceFunctionRequestMessage>() { messageSave };
            ReadWriteUtility.SaveToDataset(messagesSave, (retSave, error) =>
                {
                    if (!retSave)
                    {
                        RaiseSequenceError();
                        RaiseReadWriteSequenceCompleted(SequenceResultType.False);
                    }
                    else
                    {
                        // Runs only after a successful save; its result comes back through
                        // OnLeaveServiceMode.
                        ServiceModeOperationUtility.LeaveServiceMode(OnLeaveServiceMode);
                    }
                });
        }

        /// <summary>
        /// After service mode is left, judges the stored values for the flow or no-flow mode and
        /// then reports True. The judgment runs before the completion call, so handlers of
        /// ReadWriteSequenceCompleted find VerificationToolResult.Instance already updated.
        /// </summary>
        private void OnLeaveServiceMode(SequenceReadWriteResult retWP, bool retWrite)
        {            
            if (retWP.Result == SequenceResultType.True)
            {
                if (retWrite)
                {
                    // Example: VerificationMode 1 fills the Flow results, while 0, 2 or any other
                    // value fills the NoFlow results. Both paths also update the Last results.
                    if (VerificationMode == 1)
                        JudgeFlow();
                    else
                        JudgeNoFlow();
                    RaiseReadWriteSequenceCompleted(SequenceResultType.True);
                }
                else
                {
                    RaiseSequenceError();
                    RaiseReadWriteSequenceCompleted(SequenceResultType.False);
                }
            }
            else if (retWP.Result == SequenceResultType.Cancel)
            {
                RaiseSequenceError();
                RaiseReadWriteSequenceCompleted(SequenceResultType.Cancel);
            }
            else
            {
                RaiseSequenceError();
                RaiseReadWriteSequenceCompleted(SequenceResultType.False);
            }                
        }

        /// <summary>
        /// Fills the Flow and Last results from the values read during the finish chain. Each Judge
        /// call reads the store again and stamps its own DateTime.Now. The single circuit results
        /// and the entries in FlowCircuitVerificationResults are therefore separate objects built
        /// from the same values.
        /// </summary>
        public void JudgeFlow()
        {
            var flowMagneticCircuitVerificationResult = JudgeMagneticCircuit();
            VerificationToolResult.Instance.FlowMagneticCircuitVerificationResult = flowMagneticCircuitVerificationResult;

            var flowExcitationCircuitVerificationResult = JudgeExcitationCircuit();
            VerificationToolResult.Instance.FlowExcitationCircuitVerificationResult = flowExcitationCircuitVerificationResult;

            var flowCalculationCircuitVerificationResult = JudgeCalculationCircuit();
            VerificationToolResult.Instance.FlowCalculationCircuitVerificationResult = flowCalculationCircuitVerificationResult;

            VerificationToolResult.Instance.FlowCircuitVerificationResults = JudgeCircuit();
            
            // "Device status result" is converted once, and that one value drives the device
            // status, alarm check and alarm history judgments. The cast assumes the conversion
            // yields a SignedByteValue.
            var value = DataValueConverter.Convert(StandardVariables.GetVariablesValue("Device status result"), Datatype.S8);
            var deviceStatusResult = (value as SignedByteValue).Value;
            
            VerificationToolResult.Instance.LastDeviceStatusResult = JudgeDeviceStatusResult(deviceStatusResult);

            VerificationToolResult.Instance.FlowAlarmCheckResult = JudgeAlarmCheck(deviceStatusResult);
            VerificationToolResult.Instance.FlowAlarmHistoryResult = JudgeAlarmHistory(deviceStatusResult);

            VerificationToolResult.Instance.LastAlarmCheckResult = JudgeAlarmCheck(deviceStatusResult);
            VerificationToolResult.Instance.LastAlarmHistoryResult = JudgeAlarmHistory(deviceStatusResult);

            VerificationToolResult.Instance.FlowDeviceStatusResults = GetAlarmResultList(deviceStatusResult);

            VerificationToolResult.Instance.FlowCableConnectStatusResult = JudgeCableConnectionStatus();

            VerificationToolResult.Instance.LastCableConnectStatusResult = JudgeCableConnectionStatus();
            VerificationToolResult.Instance.LastConnectStatusResult = JudgeConnectionStatus();

            VerificationToolResult.Instance.FlowIndicatorStatusResult = JudgeIndicatorStatus();
            VerificationToolResult.Instance.LastIndicatorStatusResult = JudgeIndicatorStatus();

            // When no display is installed, the LCD result is overwritten with N, whatever
            // SetLCDTestResult stored earlier.
            if (!VerificationToolResult.Instance.IsDisplayIntalled)
            {
                VerificationToolResult.Instance.LcdDisplayResult.Result = VerificationResults.N;
            }
        }

        /// <summary>
        /// Maps device status 0 to Pass, 1 to X, and any other value, such as 2 or -1, to
        /// NotTested, under Id 6.
        /// </summary>
        private VerificationResult JudgeDeviceStatusResult(int deviceStatus)
        {
            var result = new VerificationResult();
            result.Id = 6;
            result.Name = Resources.Resources.Label_Standard_DeviceStatus;
            if (deviceStatus == 0)
                result.Result = VerificationResults.Pass;
            else if (deviceStatus == 1)
                result.Result = VerificationResults.X;
            else
                result.Result = VerificationResults.NotTested;
            result.LastTime = DateTime.Now;
            return result;
        }

        /// <summary>
        /// Same steps as JudgeFlow, but it writes the NoFlow results. The Last results are shared,
        /// so whichever of the two methods ran most recently decides them.
        /// </summary>
        public void JudgeNoFlow()
        {
            var noFlowMagneticCircuitVerificationResult = JudgeMagneticCircuit();
            VerificationToolResult.Instance.NoFlowMagneticCircuitVerificationResult = noFlowMagneticCircuitVerificationResult;

            var noFlowExcitationCircuitVerificationResult = JudgeExcitationCircuit();
            VerificationToolResult.Instance.NoFlowExcitationCircuitVerificationResult = noFlowExcitationCircuitVerificationResult;

            var noFlowCalculationCircuitVerificationResult = JudgeCalculationCircuit();
            VerificationToolResult.Instance.NoFlowCalculationCircuitVerificationResult = noFlowCalculationCircuitVerificationResult;

            VerificationToolResult.Instance.NoFlowCircuitVerificationResults = JudgeCircuit();
            
            var value = DataValueConverter.Convert(StandardVariables.GetVariablesValue("Device status result"), Datatype.S8);
            var deviceStatusResult = (value as SignedByteValue).Value;


            VerificationToolResult.Instance.LastDeviceStatusResult = JudgeDeviceStatusResult(deviceStatusResult);

            VerificationToolResult.Instance.NoFlowAlarmCheckResult = JudgeAlarmCheck(deviceStatusResult);
            VerificationToolResult.Instance.LastAlarmCheckResult = JudgeAlarmCheck(deviceStatusResult);
            VerificationToolResult.Instance.NoFlowAlarmHistoryResult = JudgeAlarmHistory(deviceStatusResult);
            VerificationToolResult.Instance.LastAlarmHistoryResult = JudgeAlarmHistory(deviceStatusResult);

            VerificationToolResult.Instance.NoFlowDeviceStatusResults = GetAlarmResultList(deviceStatusResult);

            VerificationToolResult.Instance.NoFlowCableConnectStatusResult = JudgeCableConnectionStatus();
            VerificationToolResult.Instance.LastCableConnectStatusResult = JudgeCableConnectionStatus();
            VerificationToolResult.Instance.LastConnectStatusResult = JudgeConnectionStatus();

            VerificationToolResult.Instance.NoFlowIndicatorStatusResult = JudgeIndicatorStatus();
            VerificationToolResult.Instance.LastIndicatorStatusResult = JudgeIndicatorStatus();

            if (!VerificationToolResult.Instance.IsDisplayIntalled)
            {
                VerificationToolResult.Instance.LcdDisplayResult.Result = VerificationResults.N;
            }            
        }

        /// <summary>
        /// Builds a one-message read request with every VFCheckResultParameters name;
        /// ReadVFCheckResult uses it.
        /// </summary>
        private List<AdvanceFunctionRequestMessage> GetVFCheckResultRequest()
        {
            var message = new ReadParameterRequestMessage()
            {
                Parameters = new List<string>()
            };
            message.Parameters.AddRange(VFCheckResultParameters);

            var messages = new List<AdvanceFunctionRequestMessage>()
            {
                message
            };

            return messages;
        }

        /// <summary>
        /// For each name in parameterNames, in order, returns the first entry in variables whose
        /// ParameterName matches exactly. Names with no match are skipped, and a name listed twice
        /// is added twice. Example: names {"A", "B"} with only "B" present return one entry.
        /// </summary>
        private List<VerificationToolParameter> GetParameterDatas(List<VerificationToolParameter> variables,
                                                                  List<string> parameterNames)
        {
            var datas = new List<VerificationToolParameter>();

            foreach (var name in parameterNames)
            {
                var data = variables.Find(v => v.ParameterName == name);
                if (data != null)
                {
                    datas.Add(data);
                }
            }
            return datas;
        }

        /// <summary>
        /// Builds a one-message read request with every ServiceParemeters name; ReadServiceParamter
        /// uses it.
        /// </summary>
        private List<AdvanceFunctionRequestMessage> GetServiceParemeterRequest()
        {
            var message = new ReadParameterRequestMessage()
            {
                Parameters = new List<string>()
            };
            message.Parameters.AddRange(ServiceParemeters);

            var messages = new List<AdvanceFunctionRequestMessage>()
            {
                message
            };

            return messages;
        }

        /// <summary>
        /// Builds a read request for the CustomerParamters names, in the same shape as the other
        /// request builders.
        /// </summary>
        private List<AdvanceFunctionRequestMessage> GetCustomerParamterRequest()
        {
            var message = new ReadParameterRequestMessage()
            {
                Parameters = new List<string>()
            };
            message.Parameters.AddRange(CustomerParamters);

            var messages = new List<AdvanceFunctionRequestMessage>()
            {
                message
            };

            return messages;
        }

        /// <summary>
        /// Ids 1, 2 and 3 mark the magnetic, excitation and calculation results. Each result comes
        /// from GetCheckResultResult on its own stored variable.
        /// </summary>
        private VerificationResult JudgeMagneticCircuit()
        {
            var magneticCircuitResult = new VerificationResult()
            {
                Id = 1,
                Name = Resources.Resources.Label_Magnetic_Circuit,
                Result = GetCheckResultResult("Magnetic circuit result"),
                LastTime = DateTime.Now,
                VerificationModel = VerificationMode
            };
            return magneticCircuitResult;
        }

        private VerificationResult JudgeExcitationCircuit()
        {
            var excitationCircuitResult = new VerificationResult()
            {
                Id = 2,
                Name = Resources.Resources.Label_Excitation_Circuit,
                Result = GetCheckResultResult("Exciting circuit result"),
                LastTime = DateTime.Now,
                VerificationModel = VerificationMode
            };
            return excitationCircuitResult;
        }

        private VerificationResult JudgeCalculationCircuit()
        {
            var calculationCircuitResult = new VerificationResult()
            {
                Id = 3,
                Name = Resources.Resources.Label_Calculation_Circuit,
                Result = GetCheckResultResult("Calculation circuit result"),
                LastTime = DateTime.Now,
                VerificationModel = VerificationMode
            };
            return calculationCircuitResult;
        }

        /// <summary>
        /// Each call re-reads the three circuit values and creates new result objects. The list
        /// entries are therefore different instances from those stored singly by JudgeFlow or
        /// JudgeNoFlow.
        /// </summary>
        private List<VerificationResult> JudgeCircuit()
        {
            var results = new List<VerificationResult>();
            var magneticCircuitResult = JudgeMagneticCircuit();
            results.Add(magneticCircuitResult); // Index should be 0

            var excitationCircuitResult = JudgeExcitationCircuit();
            results.Add(excitationCircuitResult); // Index should be 1

            var calculationCircuitResult = JudgeCalculationCircuit();
            results.Add(calculationCircuitResult); // Index should be 2

            return results;
        }

        /// <summary>
        /// Device status 0 gives Pass without inspecting any alarm word, 1 defers to
        /// GetAlarmCheckResult, and any other value gives NotTested. The result has Id 4.
        /// </summary>
        private VerificationResult JudgeAlarmCheck(int deviceStatusResult)
        {
            var alarmCheckResult = new VerificationResult();
            alarmCheckResult.Id = 4;
            alarmCheckResult.Name = Welbetor.IA.VerificationTool.Resources.Resources.Label_Alarm_Check;
            if (deviceStatusResult == 0)
            {
                alarmCheckResult.Result = VerificationResults.Pass;
            }
            else if (deviceStatusResult == 1)
            {
                alarmCheckResult.Result = GetAlarmCheckResult();
            }
            else
            {
                alarmCheckResult.Result = VerificationResults.NotTested;
            }
            alarmCheckResult.LastTime = DateTime.Now;
            alarmCheckResult.VerificationModel = VerificationMode;
            return alarmCheckResult;
        }

        /// <summary>
        /// Same three-way choice as JudgeAlarmCheck, but status 1 defers to GetAlarmHistoryResult.
        /// The result has Id 5.
        /// </summary>
        private VerificationResult JudgeAlarmHistory(int deviceStatusResult)
        {
            var alarmHistoryResult = new VerificationResult();
            alarmHistoryResult.Id = 5;
            alarmHistoryResult.Name = Welbetor.IA.VerificationTool.Resources.Resources.Label_Alarm_History;
            if (deviceStatusResult == 0)
            {
                alarmHistoryResult.Result = VerificationResults.Pass;
            }
            else if (deviceStatusResult == 1)
            {
                alarmHistoryResult.Result = GetAlarmHistoryResult();
            }
            else
            {
                alarmHistoryResult.Result = VerificationResults.NotTested;
            }
            alarmHistoryResult.LastTime = DateTime.Now;
            alarmHistoryResult.VerificationModel = VerificationMode;
            return alarmHistoryResult;
        }

        /// <summary>
        /// Returns the alarm check result and then the alarm history result for the given status.
        /// They are new objects, separate from the ones stored singly.
        /// </summary>
        private List<VerificationResult> GetAlarmResultList(int deviceStatus)
        {
            var alarmCheckResults = new List<VerificationResult>();
            var alarmCheckResult = JudgeAlarmCheck(deviceStatus);
            alarmCheckResults.Add(alarmCheckResult); // Index should be 0

            var alarmHistoryResult = JudgeAlarmHistory(deviceStatus);
            alarmCheckResults.Add(alarmHistoryResult); // Index should be 1

            return alarmCheckResults;
        }

        /// <summary>
        /// Id 7. Pass, X or NotTested comes from GetCableConnectionStatusResult, which counts
        /// status 3 as passing.
        /// </summary>
        private VerificationResult JudgeCableConnectionStatus()
        {
            var cableConnectionStatusResult = new VerificationResult()
            {
                Id = 7,
                Name = Resources.Resources.Label_Cable_Connect_Status,
                Result = GetCableConnectionStatusResult("Cable connect status"),
                LastTime = DateTime.Now,
                VerificationModel = VerificationMode
            };
            return cableConnectionStatusResult;
        }

        
        /// <summary>
        /// Id 8, judged from "Connection status result" by GetConnectionStatusResult.
        /// </summary>
        private VerificationResult JudgeConnectionStatus()
        {
            var ConnectionStatusResult = new VerificationResult()
            {
                Id = 8,
                Name = Resources.Resources.Label_Standard_ConnectionStatus,
                Result = GetConnectionStatusResult("Connection status result"),
                LastTime = DateTime.Now,
                VerificationModel = VerificationMode
            };
            return ConnectionStatusResult;
        }
        

        /// <summary>
        /// Id 9. Whether a display is installed decides between N and the byte check in
        /// GetIndicatiorCheckResult.
        /// </summary>
        private VerificationResult JudgeIndicatorStatus()
        {
            var IndicatorStatusResult = new VerificationResult()
            {
                Id = 9,
                Name = Resources.Resources.Label_Indicator_Status,
                Result = GetIndicatiorCheckResult(),
                LastTime = DateTime.Now,
                VerificationModel = VerificationMode
            };
            return IndicatorStatusResult;
        }

        /// <summary>
        /// Stores the caller's LCD result under Id 10. JudgeFlow and JudgeNoFlow later overwrite
        /// its Result with N when no display is installed.
        /// </summary>
        public void SetLCDTestResult(VerificationResults lcdDisplayResult)
        {
            var lcdDisplayResultt = new VerificationResult()
            {
                Id = 10,
                Name = Resources.Resources.Label_LCD_Display,
                Result = lcdDisplayResult,
                LastTime = DateTime.Now,
                VerificationModel = VerificationMode
            };
            VerificationToolResult.Instance.LcdDisplayResult = lcdDisplayResultt;
        }

        /// <summary>
        /// Stores the two appearance results supplied by the caller as Ids 12 and 13, each with its
        /// own timestamp.
        /// </summary>
        public void SetPhysicalAppearanceResult(VerificationResults flowSensorResult,
                                                VerificationResults transmitterResult)
        {
            var flowSensorResultt = new VerificationResult()
            {
                Id = 12,
                Name = Resources.Resources.Label_Flow_Sensor_Title,
                Result = flowSensorResult,
                LastTime = DateTime.Now,
                VerificationModel = VerificationMode
            };
            VerificationToolResult.Instance.PhysicalAppearenceFlowSensorResult = flowSensorResultt;

            var transmitterResultt = new VerificationResult()
            {
                Id = 13,
                Name = Resources.Resources.Label_Transmitter_Title,
                Result = transmitterResult,
                LastTime = DateTime.Now,
                VerificationModel = VerificationMode
            };
            VerificationToolResult.Instance.PhysicalAppearenceTransmitterResult = transmitterResultt;
        }

        /// <summary>
        /// Maps a stored S8 check value: 0 gives Pass, 1 gives X, 4 gives NotTestable, and anything
        /// else, including 2 or 3, gives NotTested.
        /// </summary>
        private VerificationResults GetCheckResultResult(string variableName)
        {
            var result = VerificationResults.NotTested;
            var value = DataValueConverter.Convert(StandardVariables.GetVariablesValue(variableName), Datatype.S8);
            var checkResult = (value as SignedByteValue).Value;
            if (checkResult == 0)
                result = VerificationResults.Pass;
            else if (checkResult == 1)
                result = VerificationResults.X;
            else if (checkResult == 4)
                result = VerificationResults.NotTestable;
            else
                result = VerificationResults.NotTested;
            return result;
        }

        /// <summary>
        /// Reads the alarm words as U32 and returns X when any masked bit is set. Example: alarm 0
        /// = 0x0010 gives 0x0010 &amp; 0x7F0F = 0, so no hit; alarm 0 = 0x0001 gives 1, so the
        /// result is X.
        /// </summary>
        private VerificationResults GetAlarmCheckResult()
        {
            var result = VerificationResults.NotTested;

            var value0 = DataValueConverter.Convert(StandardVariables.GetVariablesValue("VF alarm 0"), Datatype.U32);
            var alarmCheck0 = (value0 as UIntValue).Value;

            var value1 = DataValueConverter.Convert(StandardVariables.GetVariablesValue("VF alarm 1"), Datatype.U32);
            var alarmCheck1 = (value1 as UIntValue).Value;

            var value2 = DataValueConverter.Convert(StandardVariables.GetVariablesValue("VF alarm 2"), Datatype.U32);
            var alarmCheck2 = (value2 as UIntValue).Value;

            var value3 = DataValueConverter.Convert(StandardVariables.GetVariablesValue("VF alarm 3"), Datatype.U32);
            var alarmCheck3 = (value3 as UIntValue).Value;

            var value4 = DataValueConverter.Convert(StandardVariables.GetVariablesValue("VF alarm 4"), Datatype.U32);
            var alarmCheck4 = (value4 as UIntValue).Value;

            var value5 = DataValueConverter.Convert(StandardVariables.GetVariablesValue("VF alarm 5"), Datatype.U32);
            var alarmCheck5 = (value5 as UIntValue).Value;

            var value6 = DataValueConverter.Convert(StandardVariables.GetVariablesValue("VF alarm 6"), Datatype.U32);
            var alarmCheck6 = (value6 as UIntValue).Value;

            uint alarmNo0 = 32527; // 0111 1111 0000 1111 -> 0x7F0F
            uint alarmNo1 = 0x3F; // 0000 0000 0011 1111 -> 0x3F
            uint alarmNo2 = 32520; // 0111 1111 0000 1000 -> 0x7F08
            uint alarmNo3 = 16415; // 0100 0000 0001 1111 -> 0x401F
            uint alarmNo4 = 251; // 0000 0000 1111 1011 -> 0x00FB

            if ((alarmCheck0 & alarmNo0) != 0 ||
                (alarmCheck1 & alarmNo1) != 0 ||
                (alarmCheck2 & alarmNo2) != 0 ||
                (alarmCheck3 & alarmNo3) != 0 ||
                (alarmCheck4 & alarmNo4) != 0)
            {
                result = VerificationResults.X;
            }
            else
            {
                result = VerificationResults.Pass;
            }

            return result;
        }

        /// <summary>
        /// Reads the six alarm history words and returns X when any one of them holds a value that
        /// hasAlarmHistoryAlarmNo accepts; otherwise it returns Pass.
        /// </summary>
        private VerificationResults GetAlarmHistoryResult()
        {
            var result = VerificationResults.NotTested;

            var value0 = DataValueConverter.Convert(StandardVariables.GetVariablesValue("VF alarm history 0"),
                                                    Datatype.U32);
            var alarmHistory0 = (value0 as UIntValue).Value;

            var value1 = DataValueConverter.Convert(StandardVariables.GetVariablesValue("VF alarm history 1"),
                                                    Datatype.U32);
            var alarmHistory1 = (value1 as UIntValue).Value;

            var value2 = DataValueConverter.Convert(StandardVariables.GetVariablesValue("VF alarm history 2"),
                                                    Datatype.U32);
            var alarmHistory2 = (value2 as UIntValue).Value;

            var value3 = DataValueConverter.Convert(StandardVariables.GetVariablesValue("VF alarm history 3"),
                                                    Datatype.U32);
            var alarmHistory3 = (value3 as UIntValue).Value;

            var value4 = DataValueConverter.Convert(StandardVariables.GetVariablesValue("VF alarm history 4"),
                                                    Datatype.U32);
            var alarmHistory4 = (value4 as UIntValue).Value;

            var value5 = DataValueConverter.Convert(StandardVariables.GetVariablesValue("VF alarm history 5"),
                                                    Datatype.U32);
            var alarmHistory5 = (value5 as UIntValue).Value;

            if (hasAlarmHistoryAlarmNo(alarmHistory0) ||
                hasAlarmHistoryAlarmNo(alarmHistory1) ||
                hasAlarmHistoryAlarmNo(alarmHistory2) ||
                hasAlarmHistoryAlarmNo(alarmHistory3) ||
                hasAlarmHistoryAlarmNo(alarmHistory4) ||
                hasAlarmHistoryAlarmNo(alarmHistory5))
            {
                result = VerificationResults.X;
            }
            else
            {
                result = VerificationResults.Pass;
            }

            return result;
        }

        /// <summary>
        /// Accepts exactly the values 10 through 14: 12 gives true, while 9 or 15 give false. Each
        /// history word is compared as a whole number, not as a set of bits.
        /// </summary>
        private bool hasAlarmHistoryAlarmNo(uint alarmHistory)
        {
            if (alarmHistory == 10 ||
                alarmHistory == 11 ||
                alarmHistory == 12 ||
                alarmHistory == 13 ||
                alarmHistory == 14)
                return true;
            return false;
        }

        /// <summary>
        /// Example: status 0 or 3 gives Pass, 1 gives X, and 2 gives NotTested.
        /// </summary>
        private VerificationResults GetCableConnectionStatusResult(string variableName)
        {
            var result = VerificationResults.NotTested;
            var value = DataValueConverter.Convert(StandardVariables.GetVariablesValue(variableName), Datatype.S8);
            var cableConnectStatus = (value as SignedByteValue).Value;
            if (cableConnectStatus == 0 /* Normal */ ||
                cableConnectStatus == 3 /* Missing electrode (VF can't be not executed.) */)
                result = VerificationResults.Pass;
            else if (cableConnectStatus == 1 /* Abnormal */)
                result = VerificationResults.X;
            else
                result = VerificationResults.NotTested;
            return result;
        }

        /// <summary>
        /// Status 0 gives Pass, 1 gives X, and any other value gives NotTested.
        /// </summary>
        private VerificationResults GetConnectionStatusResult(string variableName)
        {
            var result = VerificationResults.NotTested;
            var value = DataValueConverter.Convert(StandardVariables.GetVariablesValue(variableName), Datatype.S8);
            var connectStatus = (value as SignedByteValue).Value;
            if (connectStatus == 0)
                result = VerificationResults.Pass;
            else if (connectStatus == 1)
                result = VerificationResults.X;
            else
                result = VerificationResults.NotTested;
            return result;
        }
        
        /// <summary>
        /// Returns N without reading the store when no display is installed. Otherwise
        /// BitConverter.ToUInt32 takes the first four bytes in the machine's byte order, so the
        /// array needs at least four bytes. Any nonzero bit among them gives X: bytes {0,0,1,0}
        /// give X, and {0,0,0,0} give Pass.
        /// </summary>
        private VerificationResults GetIndicatiorCheckResult()
        {
            var result = VerificationResults.NotTested;
            var isDisplayIntalled = VerificationToolResult.Instance.IsDisplayIntalled;
            if (isDisplayIntalled)
            {
                // Assumes the conversion yields a BinaryByteArrayValue.
                var value = DataValueConverter.Convert(StandardVariables.GetVariablesValue("Indicator status"), Datatype.Byte) as BinaryByteArrayValue;
                var indicatorStatus = value.Value;
                var indicatorStatusU = BitConverter.ToUInt32(indicatorStatus, 0); 

                if (indicatorStatusU == 0)
                {
                    result = VerificationResults.Pass;
                }
                else
                {
                    result = VerificationResults.X;
                }
            }
            else
            {
                result = VerificationResults.N;
            }
            return result;
        }

        public bool JudgeTotal()
        {
            return false;
        }

        /// <summary>
        /// Records "Verification Execution" with value 1 and type S8 as a single rollback entry
        /// through ParameterRollBackManager.
        /// </summary>
        private void WriteVerificationExecutionToBinaryFile()
        {
            var parameter = new List<VerificationToolRollbackParameter>()
            {
                new VerificationToolRollbackParameter()
                {
                    ParameterName = "Verification Execution",                            
                    Value = new byte[] {1},
                    ValueType = (int)Datatype.S8
                }
            };

            ParameterRollBackManager.Instance.WriteBinaryFile(parameter);
        }

        /// <summary>
        /// Records the same entry with value 0; WriteVerificationModel calls it before the mode is
        /// changed.
        /// </summary>
        private void WriteVerificationNotExecutionToBinaryFile()
        {
            var parameter = new List<VerificationToolRollbackParameter>()
            {
                new VerificationToolRollbackParameter()
                {
                    ParameterName = "Verification Execution",                            
                    Value = new byte[] {0},
                    ValueType = (int)Datatype.S8
                }
            };

            ParameterRollBackManager.Instance.WriteBinaryFile(parameter);
        }

        /// <summary>
        /// Records the stored "Verification mode" bytes. The cast to BinaryByteArrayValue assumes
        /// the store keeps the raw bytes for this name.
        /// </summary>
        private void WriteVerificationModeToBinaryFile()
        {
            var valueVerificationMode = ReadWriteUtility.StandardVariables.GetVariablesValue("Verification mode") as BinaryByteArrayValue;

            var parameter = new List<VerificationToolRollbackParameter>()
            {
                new VerificationToolRollbackParameter()
                {
                    ParameterName = "Verification mode",                            
                    Value = valueVerificationMode.Value,
                    ValueType = (int)Datatype.S8
                }
            };

            ParameterRollBackManager.Instance.WriteBinaryFile(parameter);
        }

        /// <summary>
        /// Records the stored "Verification No" bytes; WriteVerificationNo calls it before it
        /// writes 2.
        /// </summary>
        private void WriteVerificationNoRollBackParameterToBinaryFile()
        {
            var valueVerificationNo = ReadWriteUtility.StandardVariables.GetVariablesValue("Verification No") as BinaryByteArrayValue;

            var parameter = new List<VerificationToolRollbackParameter>()
            {
                new VerificationToolRollbackParameter()
                {
                    ParameterName = "Verification No",                            
                    Value = valueVerificationNo.Value,
                    ValueType = (int)Datatype.S8
                }
            };

            ParameterRollBackManager.Instance.WriteBinaryFile(parameter);
        }

        /// <summary>
        /// Records the stored "LCD test" bytes; StartLCDTest calls it before it writes 1.
        /// </summary>
        private void WriteLCDTestRollBackParameterToBinaryFile()
        {
            var valueLCDTest = ReadWriteUtility.StandardVariables.GetVariablesValue("LCD test") as BinaryByteArrayValue;

            var parameter = new List<VerificationToolRollbackParameter>()
            {
                new VerificationToolRollbackParameter()
                {
                    ParameterName = "LCD test",                            
                    Value = valueLCDTest.Value,
                    ValueType = (int)Datatype.S8
                }
            };

            ParameterRollBackManager.Instance.WriteBinaryFile(parameter);
        }
    }
}
