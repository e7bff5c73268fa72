/*
 * Runs the pulse output test as a chain of device writes. Each public method builds an
 * ActionSequence that starts with the inherited pre-operations, adds its own writes and then
 * starts it. Starting a test stores the requested value, writes it to the pulse output test
 * parameter and then sends the execute command; interrupting sends the cancel command instead. A
 * failing item goes to the inherited failure handler, and successful completion raises the
 * sequence-completed event with a True result.
 */
using System.Collections.Generic;
using Welbetor.IA.Device.AdvFunc.UI.Model;
using Welbetor.IA.SELVATRA.Verification.Datatypes;

namespace Welbetor.IA.SELVATRA.Verification.UI.Model
{
    /// <summary>
    /// PulseOutput sequence
    /// </summary>
    public class PulseOutputSequence : EnhancedBaseSequence
    {
        /// <summary>
        /// Carries the requested value from WritePOSetttingValue(int) to the later
        /// WriteSetttingValue step, which reads it when the sequence reaches that item.
        /// </summary>
        private int setttingValue;
        /// <summary>
        /// Constructor PulseOutputSequence
        /// </summary>
        /// <param name="functionContext">Function context</param>
        public PulseOutputSequence(VerificationFunctionContext functionContext)
            : base(functionContext)
        {
        }
        /// <summary>
        /// Interrupt all test PO
        /// </summary>
        public void InterruptPOTest()
        {
            var actionSequence = new ActionSequence();

            actionSequence.ActItems.AddRange(WritePreOperations);

            // Clear test
            actionSequence.ActItems.Add(new ActionSequenceItem()
            {
                ExecuteAct = WriteClearOutputTestExecute,
                FailedAct = ReadWriteSequenceFailed
            });

            // Execute the first step
            actionSequence.OnSuccessCompleted = ReadWriteSequenceSucceed;

            actionSequence.Execute();
        }
        /// <summary>
        /// Write PO setting value 
        /// </summary>
        /// <param name="settingValue">setting value</param>
        public void WritePOSetttingValue(int settingValue)
        {
            // Stored before the sequence starts because the WriteSetttingValue step receives only
            // a callback and reads the value back from this property.
            SetttingValue = settingValue;

            var actionSequence = new ActionSequence();

            actionSequence.ActItems.AddRange(WritePreOperations);

            // Write setting value
            actionSequence.ActItems.Add(new ActionSequenceItem()
            {
                ExecuteAct = WriteSetttingValue,
                FailedAct = ReadWriteSequenceFailed
            });

            // Write Test exe
            actionSequence.ActItems.Add(new ActionSequenceItem()
            {
                ExecuteAct = WriteTextExe,
                FailedAct = ReadWriteSequenceFailed
            });

            // Execute the first step
            actionSequence.OnSuccessCompleted = ReadWriteSequenceSucceed;
            actionSequence.Execute();
        }

        private void WriteSetttingValue(ExecuteActionCallback onWriteResult)
        {
            // The int converts implicitly to float, so 250 is sent as the bytes of 250.0f;
            // magnitudes above 16,777,216 may round to the nearest representable float.
            WritePOSetttingValue("Pulse output test", SetttingValue, onWriteResult);
        }
        /// <summary>
        ///SetttingValue
        /// </summary>
        public int SetttingValue
        {
            get { return setttingValue; }
            set { setttingValue = value; }
        }

        private void WriteTextExe(ExecuteActionCallback onWriteResult)
        {
            WriteClearOutputTest(EnumExecuteNoExecuteType.ExecutePO, onWriteResult);
        }
       
        private void WriteClearOutputTestExecute(ExecuteActionCallback onWriteResult)
        {
            WriteClearOutputTest(EnumExecuteNoExecuteType.ExecuteCancel, onWriteResult);
        }
        private void ReadWriteSequenceSucceed()
        {
            RaiseReadWriteSequenceCompleted(SequenceResultType.True);
        }
    }
}
