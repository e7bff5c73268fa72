/*
 * Runs two asynchronous transmitter sequences as chains of callbacks, where each step starts the
 * next from its completion handler. ProcessParameterAdvancesetting enters service mode, reads the
 * flow-sensor and calibration parameters, saves them for rollback, writes fixed values and reports
 * through InitialReadWriteSequenceCompleted. ProcessMeasurement enters service mode, clears Adj
 * Inp if needed, writes Adj timer and Adj Exe, waits, then reads the averaged values and stores a
 * pass/fail AnalogOutputItemResult. Values pass through ReadWriteUtility.StandardVariables, so a
 * parameter must be read before it is saved or evaluated.
 */
using System;
using System.Collections.Generic;
using Welbetor.IA.AdvanceFunction.UI;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.VerificationTool.Datatypes;
using Welbetor.IA.VerificationTool.Datatypes.Messages;
using Welbetor.IA.VerificationTool.Datatypes.Parameters;
using System.Threading;

namespace Welbetor.IA.VerificationTool.UI.Model
{
    /// <summary>
    /// Holds the state the callback chain shares: the Name and SettingValue used when the result is
    /// built, the reused ReadWriteResult, and the completion delegates callers attach to.
    /// </summary>
    public class TransmitterSequence
    {
        /// <summary>
        /// The wizard context given to the constructor; null for the parameterless one.
        /// </summary>
        private VerificationFunctionContext verificationContext;

        /// <summary>
        /// Leaves verificationContext null, so WriteProtect falls back to the shared
        /// FunctionContext.Instance operation.
        /// </summary>
        public TransmitterSequence()
        {
        }

        /// <summary>
        /// A sequence of one wizard: the write protection it releases is that wizard's.
        /// </summary>
        public TransmitterSequence(VerificationFunctionContext verificationContext)
        {
            this.verificationContext = verificationContext;
        }

        /// <summary>
        /// Chosen on every access: the wizard context's operation when one was given, otherwise the
        /// process-wide one; each write step releases protection through it before writing.
        /// </summary>
        private WriteProtect.WriteProtectOperation WriteProtect
        {
            get { return this.verificationContext != null ? this.verificationContext.WriteProtect : FunctionContext.Instance.WriteProtect; }
        }

        #region EventHandlers
        /// <summary>
        /// These are public delegate fields, not events, so a plain assignment replaces every
        /// earlier subscriber; both Process methods do that with EnterServiceModeCompleted.
        /// InitialReadWriteSequenceCompleted ends the advance-setting run,
        /// ReadWriteSequenceCompleted ends the measurement run and ReadSpanValueAgain.
        /// </summary>
        public EventHandler<SequenceCompletedEventArgs<SequenceReadWriteResult>> InitialReadWriteSequenceCompleted;
        public EventHandler<SequenceCompletedEventArgs<SequenceResultType>> ReadWriteSequenceCompleted;
        public EventHandler<SequenceCompletedEventArgs<bool>> EnterServiceModeCompleted;
        /// <summary>
        /// The Adj* delegates report intermediate progress of ProcessMeasurement with true; a
        /// failing step skips them and raises ReadWriteSequenceCompleted instead.
        /// </summary>
        public EventHandler<SequenceCompletedEventArgs<bool>> ReadWriteAdjInpCompleted;
        public EventHandler<SequenceCompletedEventArgs<bool>> WriteAdjTimerCompleted;
        public EventHandler<SequenceCompletedEventArgs<bool>> ReadWriteAdjExeCompleted;
        public EventHandler<SequenceCompletedEventArgs<bool>> RollbackCompleted;

        #endregion

        #region Event memberCounte
        private string name;
        private int settingValue;
        /// <summary>
        /// Cache of the last span read through the SpanValue property.
        /// </summary>
        private float spanValue;
        #endregion

        /// <summary>
        /// One result object reused by every InitialReadWriteSequenceCompleted raise; its fields
        /// are overwritten just before each raise, so a handler keeping the reference sees whatever
        /// was reported last.
        /// </summary>
        SequenceReadWriteResult ReadWriteResult = new SequenceReadWriteResult();

        #region Private raise event msg
        /// <summary>
        /// Each Raise* method checks for null first, so raising with no subscriber does nothing;
        /// handlers run synchronously on the thread that completed the step.
        /// </summary>
        private void RaiseInitalReadWriteSequenceCompleted(SequenceReadWriteResult result)
        {
            if (InitialReadWriteSequenceCompleted != null)
                InitialReadWriteSequenceCompleted(this, new SequenceCompletedEventArgs<SequenceReadWriteResult>(result));
        }
        private void RaiseReadWriteSequenceCompleted(SequenceResultType result)
        {
            if (ReadWriteSequenceCompleted != null)
                ReadWriteSequenceCompleted(this, new SequenceCompletedEventArgs<SequenceResultType>(result));
        }
        private void RaiseEnterServiceModeCompleted(bool result)
        {
            if (EnterServiceModeCompleted != null)
                EnterServiceModeCompleted(this, new SequenceCompletedEventArgs<bool>(result));
        }
        private void RaiseReadWriteAdjInpCompleted(bool result)
        {
            if (ReadWriteAdjInpCompleted != null)
                ReadWriteAdjInpCompleted(this, new SequenceCompletedEventArgs<bool>(result));
        }
        private void RaiseWriteAdjTimerCompleted(bool result)
        {
            if (WriteAdjTimerCompleted != null)
                WriteAdjTimerCompleted(this, new SequenceCompletedEventArgs<bool>(result));
        }
        private void RaiseReadWriteAdjExeCompleted(bool result)
        {
            if (ReadWriteAdjExeCompleted != null)
                ReadWriteAdjExeCompleted(this, new SequenceCompletedEventArgs<bool>(result));
        }
        private void RaiseRollbackCompleted(bool result)
        {
            if (RollbackCompleted != null)
                RollbackCompleted(this, new SequenceCompletedEventArgs<bool>(result));
        }

        #endregion

        /// <summary>
        /// Service-mode callback for ProcessMeasurement: only a True release plus a successful
        /// service-mode write continues, via EnterServiceModeCompleted; Cancel is passed on as
        /// Cancel and every other outcome ends the run with False.
        /// </summary>
        private void OnEnterServiceMode(SequenceReadWriteResult retWP, bool retWriteServiceModel)
        {
            if (retWP.Result == SequenceResultType.True)
            {
                if (retWriteServiceModel)
                {
                    RaiseEnterServiceModeCompleted(retWriteServiceModel); 
                }
                else
                {
                    RaiseReadWriteSequenceCompleted(SequenceResultType.False);
                }
            }
            else if (retWP.Result == SequenceResultType.Cancel)
            {
                RaiseReadWriteSequenceCompleted(SequenceResultType.Cancel);
            }
            else
            {
                RaiseReadWriteSequenceCompleted(SequenceResultType.False);
            }
        }
        /// <summary>
        /// Same mapping for leaving service mode: True only when both the release and the write
        /// succeeded, Cancel passed through, False otherwise.
        /// </summary>
        private void OnLeaveServiceMode(SequenceResultType retWP, bool retWrite)
        {
            if (retWP == SequenceResultType.True)
            {
                if (retWrite)
                {
                    RaiseReadWriteSequenceCompleted(SequenceResultType.True);
                }
                else
                {
                    RaiseReadWriteSequenceCompleted(SequenceResultType.False);
                }
            }
            else if (retWP == SequenceResultType.Cancel)
            {
                RaiseReadWriteSequenceCompleted(SequenceResultType.Cancel);
            }
            else
            {
                RaiseReadWriteSequenceCompleted(SequenceResultType.False);
            }
        }

        /// <summary>
        /// The handler is attached before EnterServiceMode is called, so it is already in place
        /// however soon the callback runs.
        /// </summary>
        public void ProcessParameterAdvancesetting()
        {
            EnterServiceModeCompleted = (s, e) =>
            {
                ReadParameterAdvancesetting();
            };

            ServiceModeOperationUtility.EnterServiceMode(OnEnterServiceModeInitial);
        }

        /// <summary>
        /// Like OnEnterServiceMode but reports through InitialReadWriteSequenceCompleted;
        /// IsOnlyReaded is copied from the release result on Cancel and failure, and is false when
        /// only the service-mode write failed.
        /// </summary>
        private void OnEnterServiceModeInitial(SequenceReadWriteResult retWP, bool retWriteServiceModel)
        {
            if (retWP.Result == SequenceResultType.True)
            {
                if (retWriteServiceModel)
                {
                    RaiseEnterServiceModeCompleted(retWriteServiceModel);
                }
                else
                {
                    ReadWriteResult.Result = SequenceResultType.False;
                    ReadWriteResult.IsOnlyReaded = false;
                    RaiseInitalReadWriteSequenceCompleted(ReadWriteResult);
                }
            }
            else if (retWP.Result == SequenceResultType.Cancel)
            {
                ReadWriteResult.Result = SequenceResultType.Cancel;
                ReadWriteResult.IsOnlyReaded = retWP.IsOnlyReaded;
                RaiseInitalReadWriteSequenceCompleted(ReadWriteResult);
            }
            else
            {
                ReadWriteResult.Result = SequenceResultType.False;
                ReadWriteResult.IsOnlyReaded = retWP.IsOnlyReaded;
                RaiseInitalReadWriteSequenceCompleted(ReadWriteResult);
            }
        }

        /// <summary>
        /// Reads Velocity Check without entering service mode or releasing write protection; after
        /// True, GetVelocityCheckValue returns the fresh value.
        /// </summary>
        public void ReadSpanValueAgain()
        {
            ReadParameterRequestMessage ReadMsg = new ReadParameterRequestMessage()
            {
                Parameters = new List<string>()
                    { 
                        "Velocity Check"
                    }
            };

            List<AdvanceFunctionRequestMessage> readMsgs = new List<AdvanceFunctionRequestMessage>() { ReadMsg };

            ReadWriteUtility.ReadParameter(readMsgs, (ret, error) =>
            {
                if (ret)
                {
                    RaiseReadWriteSequenceCompleted(SequenceResultType.True);
                }
                else
                {
                    RaiseReadWriteSequenceCompleted(SequenceResultType.False);
                }

            }
                , 3
            );
        }


        /// <summary>
        /// Truncates the cached value to two decimals toward negative infinity: 12.3456 gives
        /// floor(1234.56)/100 = 12.34, and -1.234 gives floor(-123.4)/100 = -1.24; 0 is returned
        /// when the value cannot be converted to Float.
        /// </summary>
        public float GetVelocityCheckValue()
        {
            float value = 0;
            var data = ReadWriteUtility.StandardVariables.GetVariablesValue("Velocity Check");
            DataValue dataValue = DataValueConverter.Convert(data, Datatype.Float);
            if (dataValue != null)
            {
                 float floatValue = 0;
                 floatValue = (dataValue as FloatValue).Value;
                 value = (float)(Math.Floor(floatValue * 100) / 100);
            }
            return value;
        }

        /// <summary>
        /// The three values are read first because WriteRollBackParameterToBinaryFile saves what
        /// StandardVariables holds; a failed read ends the sequence with False before anything is
        /// written.
        /// </summary>
        private void ReadParameterAdvancesetting()
        {
            ReadParameterRequestMessage ReadMsg = new ReadParameterRequestMessage()
            {
                Parameters = new List<string>()
                    { 
                        "Select flow sensor"
                        , "Calib low MF"
                        , "Calib high MF"
                    }
            };

            List<AdvanceFunctionRequestMessage> readMsgs = new List<AdvanceFunctionRequestMessage>() { ReadMsg };

            ReadWriteUtility.ReadParameter(readMsgs, (ret, error) =>
            {
                if (ret)
                {
                    WriteParameterSelectFlowSensor();
                }
                else
                {
                    ReadWriteResult.Result = SequenceResultType.False;
                    ReadWriteResult.IsOnlyReaded = false;
                    RaiseInitalReadWriteSequenceCompleted(ReadWriteResult);
                }

            }
                , 3
            );
        }

        private void WriteParameterSelectFlowSensor()
        {
            // New values: one byte for Select flow sensor and the four BitConverter bytes of 1.0f,
            // in host byte order, for each calibration factor.
            Dictionary<string, DataValue> dicParameters = new Dictionary<string, DataValue>();
            dicParameters.Add("Select flow sensor", new BinaryByteArrayValue(new byte[] { 0x07 }));
            dicParameters.Add("Calib low MF", new BinaryByteArrayValue(BitConverter.GetBytes(1f)));
            dicParameters.Add("Calib high MF", new BinaryByteArrayValue(BitConverter.GetBytes(1f)));

            this.WriteProtect.ReleaseWriteProtect((retWP) =>
            {
                if (retWP.Result == SequenceResultType.True)
                {
                    // Store previous parameters values
                    WriteRollBackParameterToBinaryFile();

                    // Runs only after protection is released and the old values are saved; success
                    // and failure both report IsOnlyReaded false.
                    ReadWriteUtility.WriteParameter(dicParameters, (retWrite, errorWrite) =>
                    {
                        if (retWrite)
                        {
                            ReadWriteResult.Result = SequenceResultType.True;
                            ReadWriteResult.IsOnlyReaded = false;
                            RaiseInitalReadWriteSequenceCompleted(ReadWriteResult);
                        }
                        else
                        {
                            ReadWriteResult.Result = SequenceResultType.False;
                            ReadWriteResult.IsOnlyReaded = false;
                            RaiseInitalReadWriteSequenceCompleted(ReadWriteResult);
                        }
                    });
                }
                else if (retWP.Result == SequenceResultType.Cancel)
                {
                    // A cancelled release ends the sequence with Cancel and nothing written.
                    ReadWriteResult.Result = SequenceResultType.Cancel;
                    ReadWriteResult.IsOnlyReaded = false;
                    RaiseInitalReadWriteSequenceCompleted(ReadWriteResult);
                }
                else
                {
                    ReadWriteResult.Result = SequenceResultType.False;
                    ReadWriteResult.IsOnlyReaded = false;
                    RaiseInitalReadWriteSequenceCompleted(ReadWriteResult);
                }
            });
        }




        /// <summary>
        /// Name and SettingValue must be set before this, since GetDisplayResult reads them at the
        /// end of the chain; the handler replaces any existing EnterServiceModeCompleted
        /// subscriber.
        /// </summary>
        public void ProcessMeasurement()
        {            
            EnterServiceModeCompleted = (s, e) =>
            {
                ReadParameterAdjInp();
            };

            ServiceModeOperationUtility.EnterServiceMode(OnEnterServiceMode);
        }

        /// <summary>
        /// Adj timer is read along with Adj Inp so its old value is in StandardVariables when
        /// WriteRollBackAdjTimerToBinaryFile saves it.
        /// </summary>
        private void ReadParameterAdjInp()
        {
            ReadParameterRequestMessage ReadMsg = new ReadParameterRequestMessage()
            {
                Parameters = new List<string>()
                    { 
                        "Adj Inp",
                        "Adj timer"
                    }
            };

            List<AdvanceFunctionRequestMessage> readMsgs = new List<AdvanceFunctionRequestMessage>() { ReadMsg };

            ReadWriteUtility.ReadParameter(readMsgs, (ret, error) =>
            {
                if (ret)
                {
                    int value = (DataValueConverter.Convert(ReadWriteUtility.StandardVariables.GetVariablesValue("Adj Inp"), Datatype.SignedByte) as SignedByteValue).Value;
                    // A nonzero Adj Inp is first written back to 0; zero skips that write, raises
                    // ReadWriteAdjInpCompleted and goes straight to the timer step.
                    if (value != 0)
                    {
                        WriteParameterAdjInp();
                    }
                    else
                    {
                        RaiseReadWriteAdjInpCompleted(ret);
                        WriteParameterAdjTimer();
                    }
                }
                else
                {
                    RaiseReadWriteSequenceCompleted(SequenceResultType.False);
                }
            }
                , 3);
        }

        private void WriteParameterAdjInp()
        {
            this.WriteProtect.ReleaseWriteProtect((retWP) =>
            {
                if (retWP.Result == SequenceResultType.True)
                {
                    // Store previous parameters values
                    WriteRollBackAdjInpToBinaryFile();

                    // On success the timer step is started before ReadWriteAdjInpCompleted is
                    // raised, the reverse of the order in the zero branch.
                    ReadWriteUtility.WriteParameter("Adj Inp", new BinaryByteArrayValue(new byte[] { 0x00}),
                        (retWrite, errorWrite) =>
                        {
                            if (retWrite)
                            {
                                WriteParameterAdjTimer();
                                RaiseReadWriteAdjInpCompleted(retWrite); 
                            }
                            else
                            {
                                RaiseReadWriteSequenceCompleted(SequenceResultType.False);
                            }
                        });
                }
                else if(retWP.Result == SequenceResultType.Cancel)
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
        /// Write protection is released again for this write rather than once per sequence.
        /// </summary>
        private void WriteParameterAdjTimer()
        {
            this.WriteProtect.ReleaseWriteProtect((retWP) =>
            {
                if (retWP.Result == SequenceResultType.True)
                {
                    // Store previous parameters values
                    WriteRollBackAdjTimerToBinaryFile();

                    // Adj timer gets the two BitConverter bytes of the unsigned 16-bit value 10,
                    // in host byte order, after its old value was saved.
                    ReadWriteUtility.WriteParameter("Adj timer", new BinaryByteArrayValue(BitConverter.GetBytes((ushort)10)),
                        (retWrite, errorWrite) =>
                        {
                            if (retWrite)
                            {
                                RaiseWriteAdjTimerCompleted(retWrite);
                                WriteParameterAdjExe(); 
                            }
                            else
                            {
                                RaiseReadWriteSequenceCompleted(SequenceResultType.False);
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

        private void WriteParameterAdjExe()
        {
            this.WriteProtect.ReleaseWriteProtect((retWP) =>
            {
                if (retWP.Result == SequenceResultType.True)
                {
                    // Adj Exe is written without a rollback entry, unlike Adj Inp and Adj timer.
                    ReadWriteUtility.WriteParameter("Adj Exe", new BinaryByteArrayValue(new byte[] { 0x02 }),
                        (retWrite, errorWrite) =>
                        {
                            if (retWrite)
                            {
                                // The 10000 ms wait runs on a thread-pool thread started with
                                // BeginInvoke, so the write callback returns at once; Adj Exe is
                                // read back only after the wait.
                                Action ReadParameter = new Action(() => {
                                    Thread.Sleep(10000);
                                    ReadParameterAdjExe();
                                });
                                ReadParameter.BeginInvoke(null,null);
                            }
                            else
                            {
                                RaiseReadWriteSequenceCompleted(SequenceResultType.False);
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

        private void ReadParameterAdjExe()
        {
            ReadParameterRequestMessage ReadMsg = new ReadParameterRequestMessage()
            {
                Parameters = new List<string>() { "Adj Exe" }
            };

            List<AdvanceFunctionRequestMessage> readMsgs = new List<AdvanceFunctionRequestMessage>() { ReadMsg };

            ReadWriteUtility.ReadParameter(readMsgs, (ret, error) =>
            {
                if (ret)
                {
                    int value = (DataValueConverter.Convert(ReadWriteUtility.StandardVariables.GetVariablesValue("Adj Exe"), Datatype.SignedByte) as SignedByteValue).Value;
                    // Either value of Adj Exe leads to ReadParameterMeasuredValue, so the read
                    // only decides between continuing and failing; ReadWriteAdjExeCompleted is
                    // raised after the measured-value read has been started.
                    if (value != 0)
                    {
                        ReadParameterMeasuredValue();
                    }
                    else
                    {
                        ReadParameterMeasuredValue();
                    }
                    RaiseReadWriteAdjExeCompleted(ret);                    
                }
                else
                {
                   RaiseReadWriteSequenceCompleted(SequenceResultType.False);
                }
            }
                , 3);
        }

        private void ReadParameterMeasuredValue()
        {
            ReadParameterRequestMessage ReadMsg = new ReadParameterRequestMessage()
            {
                Parameters = new List<string>()
                    { 
                        "L avg"
                        , "H avg"
                        , "iex_output"
                    }
            };

            List<AdvanceFunctionRequestMessage> readMsgs = new List<AdvanceFunctionRequestMessage>() { ReadMsg };

            ReadWriteUtility.ReadParameter(readMsgs, (ret, error) =>
            {
                if (ret)
                {
                    // GetDisplayResult runs before True is raised, so the stored result is already
                    // updated when ReadWriteSequenceCompleted handlers run.
                    GetDisplayResult();
                    RaiseReadWriteSequenceCompleted(SequenceResultType.True);
                }
                else
                {
                    RaiseReadWriteSequenceCompleted(SequenceResultType.False);
                }
            }
                , 3);
        }

        /// <summary>
        /// Key of the result entry in Transmitter1VerificationResult.Results; a later run with the
        /// same Name overwrites that entry.
        /// </summary>
        public string Name
        { 
            get { return name; } 
            set { name = value; }
        }
        /// <summary>
        /// Setting point as a percentage of span: the expected value is SettingValue * SpanValue /
        /// 100, and 0 selects the zero-point error formula.
        /// </summary>
        public int SettingValue
        { 
            get { return settingValue;} 
            set { settingValue = value;} 
        }

        /// <summary>
        /// Reads the span from the Transmitter1 result on every access and caches it; the wizard
        /// context does not change which transmitter's span is used.
        /// </summary>
        private float SpanValue
        {
            get { spanValue = VerificationToolResult.Instance.Transmitter1VerificationResult.SpanValue; return spanValue; }
        }

        /// <summary>
        /// Turns the read averages into one AnalogOutputItemResult. Raw L avg and H avg are divided
        /// by 100: with SettingValue 50 and span 10 the expected value is 5, so raw 510 gives 5.10
        /// and an error of (5.10 - 5) / 5 * 100 = 2 percent, which is NG.
        /// </summary>
        private void GetDisplayResult()
        {                                                                           
            var data = ReadWriteUtility.StandardVariables.GetVariablesValue("L avg");
            double lMeasuredValue = 0;
            DataValue dataValue = DataValueConverter.Convert(data, Datatype.Float);
            if (dataValue != null)
            {
                lMeasuredValue = (dataValue as FloatValue).Value / 100.0F;
            }
            
            var data1 = ReadWriteUtility.StandardVariables.GetVariablesValue("H avg");
            double hMeasuredValue = 0;
            DataValue dataValue1 = DataValueConverter.Convert(data1, Datatype.Float);
            if (dataValue1 != null)
            {
                hMeasuredValue = (dataValue1 as FloatValue).Value / 100.0F;
            }

            //期待値
            double dExpValue = SettingValue * SpanValue / 100.0F;
            double spanPerMilection = 0;
            double hspanPerMilection = 0;
            // With a span of practically zero both errors stay 0 and no division takes place.
            if (Math.Abs(SpanValue) > 0.00000001F)
            {                
                // At the zero point the expected value is 0, so the error is taken relative to the
                // span: span 10 and raw L avg 5 give 0.05 / 10 * 100 = 0.5.
                if (SettingValue == 0) // Zero point output error
                {
                    spanPerMilection = (lMeasuredValue - dExpValue) / SpanValue * 100.0F;
                    hspanPerMilection = (hMeasuredValue - dExpValue) / SpanValue * 100.0F;
                }
                else // Other point output error
                {
                    spanPerMilection = (lMeasuredValue - dExpValue) / dExpValue * 100;
                    hspanPerMilection = (hMeasuredValue - dExpValue) / dExpValue * 100;
                }
            }

            double mesuredValue = 0;
            double error = 0;

            var iex_output = DataValueConverter.Convert(ReadWriteUtility.StandardVariables.GetVariablesValue("iex_output"), Datatype.SignedByte);
            int result = (iex_output as SignedByteValue).Value;
            // iex_output picks the reported average: 0 and 1 take whichever of L and H has the
            // larger absolute error (L on a tie), 2 to 5 take L, 6 and 7 take H, and any other
            // value leaves measured value and error at 0.
            switch (result)
            {
                case 0:  // Bad condition.
                    //Same value for L and H
                    if (Math.Abs(spanPerMilection) < Math.Abs(hspanPerMilection))
                    {
                        mesuredValue = hMeasuredValue;
                        error = hspanPerMilection;
                    }
                    else
                    {
                        mesuredValue = lMeasuredValue;
                        error = spanPerMilection;
                    }

                    break;

                case 1: // Bad condition.
                    //Opposite sign for L and H
                    if (Math.Abs(spanPerMilection) < Math.Abs(hspanPerMilection))
                    {
                        mesuredValue = hMeasuredValue;
                        error = hspanPerMilection;
                    }
                    else
                    {
                        mesuredValue = lMeasuredValue;
                        error = spanPerMilection;
                    }

                    break;

                case 2:  // Good condition.
                case 3:  // Good condition.
                case 4:  // Good condition.
                case 5:  // Good condition.
                    //Good sign for  L and H value
                    mesuredValue = lMeasuredValue;
                    error = spanPerMilection;
                    break;

                case 6: //Bad condition. H output = low signal limit
                case 7: //Bad condition. H output = high signal limit

                    mesuredValue = hMeasuredValue;
                    error = hspanPerMilection;
                    break;
            }

            AnalogOutputItemResult nOutput = new AnalogOutputItemResult();

            nOutput.Name = this.Name;
            nOutput.SettingValue = SettingValue;
            nOutput.MeasuredValue = (float)mesuredValue;
            // Rounding through the F2 text fixes the error to two decimals before the ±1 test:
            // 1.004 becomes 1.00 and is OK, 1.006 becomes 1.01 and is NG.
            String sError = error.ToString("F2");
            Double dError = Double.Parse(sError);
            nOutput.ErrorValue = (float)dError;

            if (Math.Abs(dError) <= 1)
            {
                nOutput.Result = VerificationResults.OK;
            }
            else
            {
                nOutput.Result = VerificationResults.NG;
            }
            nOutput.LastTime = DateTime.Now;
            // Find returns the first item with the same Name; an existing item is updated through
            // Copy, otherwise the new item is appended.
            var tempAnalogOutputItemResult = VerificationToolResult.Instance.Transmitter1VerificationResult.Results.Find(v => v.Name == nOutput.Name);
            if (tempAnalogOutputItemResult != null)
            {
                tempAnalogOutputItemResult.Copy(nOutput);
            }
            else
            {
                VerificationToolResult.Instance.Transmitter1VerificationResult.Results.Add(nOutput);
            }
        }

        /// <summary>
        /// Each rollback writer saves the bytes currently cached in StandardVariables, so the
        /// matching read must have run; ValueType records how those bytes are to be interpreted.
        /// </summary>
        private void WriteRollBackAdjInpToBinaryFile()
        {
            List<VerificationToolRollbackParameter> listParameters = new List<VerificationToolRollbackParameter>()
            {
                new VerificationToolRollbackParameter()
                {
                    ParameterName = "Adj Inp", 
                    Value = ((ReadWriteUtility.StandardVariables.GetVariablesValue("Adj Inp") as BinaryByteArrayValue).Value),
                    ValueType = (int)Datatype.BinaryByteArray
                }
            };

            ParameterRollBackManager.Instance.WriteBinaryFile(listParameters);
        }
        /// <summary>
        /// Saved with the UnsignedWord type code, matching the two-byte value later written to Adj
        /// timer.
        /// </summary>
        private void WriteRollBackAdjTimerToBinaryFile()
        {
            List<VerificationToolRollbackParameter> listParameters = new List<VerificationToolRollbackParameter>()
            {
                new VerificationToolRollbackParameter()
                {
                    ParameterName = "Adj timer", 
                    Value = ((ReadWriteUtility.StandardVariables.GetVariablesValue("Adj timer") as BinaryByteArrayValue).Value), 
                    ValueType = (int)Datatype.UnsignedWord
                }
            };

            ParameterRollBackManager.Instance.WriteBinaryFile(listParameters);
        }
        /// <summary>
        /// Saves all three advance-setting parameters in one WriteBinaryFile call, typed SignedByte
        /// for Select flow sensor and Float for both calibration factors.
        /// </summary>
        private void WriteRollBackParameterToBinaryFile()
        {
            List<VerificationToolRollbackParameter> listParameters = new List<VerificationToolRollbackParameter>()
            {
                new VerificationToolRollbackParameter()
                {
                    ParameterName = "Select flow sensor", 
                    Value = ((ReadWriteUtility.StandardVariables.GetVariablesValue("Select flow sensor") as BinaryByteArrayValue).Value),
                    ValueType = (int)Datatype.SignedByte
                },
                new VerificationToolRollbackParameter()
                {
                    ParameterName = "Calib low MF", 
                    Value = ((ReadWriteUtility.StandardVariables.GetVariablesValue("Calib low MF") as BinaryByteArrayValue).Value),
                    ValueType = (int)Datatype.Float
                },
                new VerificationToolRollbackParameter()
                {
                    ParameterName = "Calib high MF", 
                    Value = ((ReadWriteUtility.StandardVariables.GetVariablesValue("Calib high MF") as BinaryByteArrayValue).Value),
                    ValueType = (int)Datatype.Float
                }
            };

            ParameterRollBackManager.Instance.WriteBinaryFile(listParameters);
        }
    }
}
