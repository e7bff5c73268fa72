/*
 * Drives the analog output test through the verification parameter channel and separately reads
 * the device's loop current mode. A write can send a percentage derived from a chosen current and
 * then the execute value, or it can send only the cancel value. Each write operation builds an
 * ActionSequence that starts with the base class's WritePreOperations and then adds its own steps
 * in order. Every step uses ReadWriteSequenceFailed as its failure handler, and
 * ReadWriteSequenceSucceed raises True on completion. WriteAOSetttingValue stores the requested
 * current in SetttingValue before the sequence runs, because the setting step reads it back when
 * it executes. The loop mode read reports through its own ReadLoopCurrentModeCompleted event and
 * updates IsLoopCurrentMode.
 */
namespace Welbetor.IA.SELVATRA.Verification.UI.Model
{
    using System;
    using System.Collections.Generic;
    using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
    using Welbetor.IA.Device.AdvFunc.Datatypes.Utility;
    using Welbetor.IA.Device.AdvFunc.UI.Model;
    using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
    using Welbetor.IA.SELVATRA.Verification.Datatypes;
    using Welbetor.IA.SELVATRA.Verification.Datatypes.VFMessage;

    public class AnalogOutputSequence : EnhancedBaseSequence
    {
        /// <summary>
        /// Requested output in mA as given by the caller. Only 4, 12 and 20 map to distinct
        /// percentages in WriteSetttingValue.
        /// </summary>
        private int setttingValue;

        public AnalogOutputSequence(VerificationFunctionContext functionContext)
            : base(functionContext)
        {
        }
        
        /// <summary>
        /// Event for current mode finished.
        /// </summary>
        public event EventHandler<SequenceCompletedEventArgs<bool>> ReadLoopCurrentModeCompleted;
        /// <summary>
        /// Starts true and is cleared only when ReadLoopCurrentMode reads a mode byte of 0. A
        /// nonzero mode leaves the current value as it is.
        /// </summary>
        public bool IsLoopCurrentMode = true;

        /// <summary>
        /// interrupt write AO test
        /// </summary>
        public void InterruptAOTest()
        {
            // Runs the pre-operations and then writes ExecuteCancel to the output test, with no
            // setting write.
            ActionSequence sequence = new ActionSequence();
            sequence.ActItems.AddRange(this.WritePreOperations);
            sequence.ActItems.Add(new ActionSequenceItem()
            {
                ExecuteAct = WriteClearOutputTestExecute,
                FailedAct = ReadWriteSequenceFailed
            });
            sequence.OnSuccessCompleted = this.ReadWriteSequenceSucceed;
            sequence.Execute();
        }

        /// <summary>
        /// write AO test
        /// </summary>
        public void WriteAOSetttingValue(int settingValue)
        {
            // The value is stored first because WriteSetttingValue reads the property only when
            // the sequence reaches that step.
            this.SetttingValue = settingValue;
            ActionSequence sequence = new ActionSequence();
            sequence.ActItems.AddRange(this.WritePreOperations);
            sequence.ActItems.Add(new ActionSequenceItem()
            {
                ExecuteAct = WriteSetttingValue,
                FailedAct = ReadWriteSequenceFailed
            });
            // The ExecuteAO write is queued after the setting write in the same item list.
            sequence.ActItems.Add(new ActionSequenceItem()
            {
                ExecuteAct = WriteTextExe,
                FailedAct = ReadWriteSequenceFailed
            });
            sequence.OnSuccessCompleted = this.ReadWriteSequenceSucceed;
            sequence.Execute();
        }

        /// <summary>
        /// FinishAction
        /// </summary>
        public void FinishAction()
        {
            // Same steps as InterruptAOTest: the pre-operations followed by the ExecuteCancel
            // write.
            ActionSequence sequence = new ActionSequence();
            sequence.ActItems.AddRange(this.WritePreOperations);
            sequence.ActItems.Add(new ActionSequenceItem()
            {
                ExecuteAct = WriteClearOutputTestExecute,
                FailedAct = ReadWriteSequenceFailed
            });
            sequence.OnSuccessCompleted = this.ReadWriteSequenceSucceed;
            sequence.Execute();
        }

        public int SetttingValue
        {
            get
            {
                return this.setttingValue;
            }
            set
            {
                this.setttingValue = value;
            }
        }

        /// <summary>
        /// WriteAO SetttingValue
        /// </summary>
        /// <param name="onWriteResult">onWrite result.</param>
        private void WriteSetttingValue(ExecuteActionCallback onWriteResult)
        {
            // Maps the mA setting onto a 0-100 value across the 4-20 mA span. A setting of 4 sends
            // 0, 12 sends 50 (since (12-4)/16 is half the span), and 20 sends 100. Any other
            // setting leaves valueSend at 0.
            int valueSend = 0;

                    if (this.SetttingValue == 4)
                    {
                       valueSend = 0;
                   }
                   else if (this.SetttingValue == 12)
                   {
                       valueSend = 50;
                   }
                   else if (this.SetttingValue == 20)
                   {
                       valueSend = 100;
                   }
                   
            this.WriteAOSetttingValue("Analog output test", valueSend, onWriteResult);
        }

        /// <summary>
        /// Write output test execute.
        /// </summary>
        /// <param name="onWriteResult">onWrite result.</param>
        private void WriteTextExe(Device.AdvFunc.UI.Model.ExecuteActionCallback onWriteResult)
        {
            // Writes ExecuteAO through the base class's WriteClearOutputTest. The variant below
            // sends ExecuteCancel through the same call.
            WriteClearOutputTest(EnumExecuteNoExecuteType.ExecuteAO, onWriteResult);
        }

        private void WriteClearOutputTestExecute(ExecuteActionCallback onWriteResult)
        {
            WriteClearOutputTest(EnumExecuteNoExecuteType.ExecuteCancel, onWriteResult);
        }

        /// <summary>
        /// Raise event when Sequence succeed.
        /// </summary>
        private void ReadWriteSequenceSucceed()
        {
            this.RaiseReadWriteSequenceCompleted(SequenceResultType.True);
        }

        /// <summary>
        /// Raised only by ReadLoopCurrentMode. It carries the read's success flag, not the mode
        /// itself.
        /// </summary>
        private void RaiseReadLoopCurrentModeCompleted(bool result)
        {
            if (ReadLoopCurrentModeCompleted != null)
            {
                this.ReadLoopCurrentModeCompleted(this, new SequenceCompletedEventArgs<bool>(result));
            }
        }

        public void ReadLoopCurrentMode()
        {
            List<string> dispalyTest = new List<string>();
            dispalyTest.Add("Loop Current Mode");
            ReadVFParameterRequestMessage requestItem = new ReadVFParameterRequestMessage()
            {
                Parameters = dispalyTest
            };
            List<ReadVFParameterRequestMessage> requests = new List<ReadVFParameterRequestMessage>() { requestItem };
            this.ReadWriteUtility.ReadVFParameter(requests, (ret, error) =>
            {
                if (ret)
                {
                    // The value is fetched by the same name that was requested and decoded as a
                    // single byte. Only the first byte decides the mode.
                    var value = this.ReadWriteUtility.VFVariables.GetVariableValue("Loop Current Mode");
                    var readValue = DataValueConverter.ConvertToDataValue(value, Datatype.Byte, 1);
                    byte mode = (readValue as BinaryByteArrayValue).Value[0];
                    if (mode == 0)                    
                    {
                        this.IsLoopCurrentMode = false;
                    }          
                }
                // Raised on success and failure alike, after IsLoopCurrentMode has been updated,
                // so handlers can read the flag directly.
                this.RaiseReadLoopCurrentModeCompleted(ret);
            }, 3);
        }
    } 
}
