/*
 * Builds and runs device write sequences for the status output tests. Each public method creates a
 * fresh ActionSequence and adds items in a set order. First come the base class's
 * WritePreOperations items, then one or two write steps, each calling a base write helper with a
 * fixed enum value and passing along the step's callback. A failing step routes to the base
 * ReadWriteSequenceFailed handler. Success of the whole sequence routes to
 * ReadWriteSequenceSucceed. Opening and closing share the same last step, while interrupting adds
 * only a cancel step.
 */
using System.Collections.Generic;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Device.AdvFunc.UI.Model;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.SELVATRA.Verification.Datatypes;

namespace Welbetor.IA.SELVATRA.Verification.UI.Model
{
    public class StatusOutputSequence : EnhancedBaseSequence
    {
        public StatusOutputSequence(VerificationFunctionContext functionContext)
            : base(functionContext)
        {
        }
        /// <summary>
        /// Queues the pre-operations, a write of Open to the output status, and a write of
        /// ExecuteSO to the clear-output test, then starts the sequence. The method returns
        /// nothing, so callers learn the outcome only from the completion or failure handlers.
        /// </summary>
        public void OPenTest()
        {
            ActionSequence actionSequence = new ActionSequence();
            actionSequence.ActItems.AddRange(this.WritePreOperations);

            actionSequence.ActItems.Add(new ActionSequenceItem()
            {
                ExecuteAct = OpenOutputStatus,
                FailedAct = this.ReadWriteSequenceFailed
            });

            actionSequence.ActItems.Add(new ActionSequenceItem()
            {
                ExecuteAct = WriteTextExe,
                FailedAct = ReadWriteSequenceFailed
            });
            actionSequence.OnSuccessCompleted = ReadWriteSequenceSucceed;
            actionSequence.Execute();
        }

        /// <summary>
        /// Builds the same chain as OPenTest except that the middle item writes Close, so the two
        /// methods differ only in the EnumOpenCloseType value passed.
        /// </summary>
        public void CloseTest()
        {
            ActionSequence actionSequence = new ActionSequence();
            actionSequence.ActItems.AddRange(this.WritePreOperations);

            actionSequence.ActItems.Add(new ActionSequenceItem()
            {
                ExecuteAct = CloseOutputStatus,
                FailedAct = this.ReadWriteSequenceFailed
            });

            //exe
            actionSequence.ActItems.Add(new ActionSequenceItem()
            {
                ExecuteAct = WriteTextExe,
                FailedAct = ReadWriteSequenceFailed
            });
            actionSequence.OnSuccessCompleted = ReadWriteSequenceSucceed;
            actionSequence.Execute();
        }

        /// <summary>
        /// Adds no open or close step: after the pre-operations it only writes ExecuteCancel to the
        /// clear-output test.
        /// </summary>
        public void InterruptSOTest()
        {
            ActionSequence actionSequence = new ActionSequence();
            //precondition
            actionSequence.ActItems.AddRange(this.WritePreOperations);

            //Clear Output
            actionSequence.ActItems.Add(new ActionSequenceItem()
            {
                ExecuteAct = WriteClearOutputTestExecute,
                FailedAct = this.ReadWriteSequenceFailed
            });
            actionSequence.OnSuccessCompleted = ReadWriteSequenceSucceed;
            actionSequence.Execute();
        }

        private void CloseOutputStatus(ExecuteActionCallback onWriteResult)
        {
            this.WriteOutputStatus(EnumOpenCloseType.Close, onWriteResult);
        }
        private void OpenOutputStatus(ExecuteActionCallback onWriteResult)
        {
            this.WriteOutputStatus(EnumOpenCloseType.Open, onWriteResult);
        }

        /// <summary>
        /// Both open and close end with this step, which writes EnumExecuteNoExecuteType.ExecuteCancel
        /// through WriteClearOutputTest.
        /// </summary>
        private void WriteTextExe(ExecuteActionCallback onWriteResult)
        {
            // The value passed here is ExecuteSO; ExecuteCancel is passed only by
            // WriteClearOutputTestExecute.
            this.WriteClearOutputTest(EnumExecuteNoExecuteType.ExecuteSO, onWriteResult);
        }

        private void WriteClearOutputTestExecute(ExecuteActionCallback onWriteResult)
        {
            this.WriteClearOutputTest(EnumExecuteNoExecuteType.ExecuteCancel, onWriteResult);
        }

        /// <summary>
        /// All three public methods bind this as OnSuccessCompleted; it reports True and does not
        /// say which test ran.
        /// </summary>
        private void ReadWriteSequenceSucceed()
        {
            this.RaiseReadWriteSequenceCompleted(SequenceResultType.True);
        }
    }
}
