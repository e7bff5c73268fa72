/*
 * Builds the two steps that must run before a device write, releasing the user role and then the
 * write protection, and reports a failure of either step as a completion event. The constructor
 * puts both ActionSequenceItem objects into WritePreOperations, and the class itself never
 * executes them. Each item calls its operator through FunctionContext and hands over the callback
 * it is given. Both items share ReadWriteSequenceFailed as their failure action, which turns the
 * failed arguments into a SequenceResultType and raises ReadWriteSequenceCompleted.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Contexts;
using Welbetor.IA.Device.AdvFunc.UI;
using Welbetor.IA.Device.AdvFunc.UI.Model;
using Welbetor.IA.SELVATRA.Verification.UI.Utility;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Device.AdvFunc.Datatypes.Message;

namespace Welbetor.IA.SELVATRA.Verification.UI.Model
{
    public class CommonBaseSequence
    {
        VerificationFunctionContext functionContext;
        public EventHandler<SequenceCompletedEventArgs<SequenceResultType>> ReadWriteSequenceCompleted;

        /// <summary>
        /// Initialised at its declaration, so the list exists before the constructor body adds to
        /// it.
        /// </summary>
        List<ActionSequenceItem> writePreOperations = new List<ActionSequenceItem>();
        public CommonBaseSequence(VerificationFunctionContext functionContext)
        {
            this.functionContext = functionContext;
            //Release Write protect action
            var ReleaseWriteProtectAction = new ActionSequenceItem()
            {
                ExecuteAct = ReleaseWriteProtect,
                FailedAct = ReadWriteSequenceFailed
            };


            ActionSequenceItem ReleaseUserRoleItem = new ActionSequenceItem()
            {
                ExecuteAct = ReleaseUserRole,
                FailedAct = ReadWriteSequenceFailed
            };

            // The user role item is added first (index 0) and the write protect item second (index
            // 1).
            WritePreOperations.Add(ReleaseUserRoleItem);
            WritePreOperations.Add(ReleaseWriteProtectAction);

        }

        public VerificationFunctionContext FunctionContext
        {
            get { return functionContext; }
        }


        public List<ActionSequenceItem> WritePreOperations
        {
            get { return writePreOperations; }
            // Assigning a new list discards the two items the constructor added.
            set { writePreOperations = value; }
        }

        void ReleaseWriteProtect(ExecuteActionCallback onEntered)
        {
            this.FunctionContext.WriteProtectOperator
                .ReleaseWriteProtect(onEntered);
        }

        void ReleaseUserRole(ExecuteActionCallback onEntered)
        {
            this.FunctionContext.UserRoleOperations
               .ReleaseUserRole(onEntered);
        }

        protected virtual void RaiseReadWriteSequenceCompleted(SequenceResultType result)
        {
            // The event is a public delegate field, so with no subscriber the result is simply
            // dropped.
            if (this.ReadWriteSequenceCompleted != null)
            {
                this.ReadWriteSequenceCompleted(this,
                    new SequenceCompletedEventArgs<SequenceResultType>(result));
            }
        }

        protected virtual void ReadWriteSequenceFailed(ExecuteActionCallbackArgs failedAct)
        {
            var result = SequenceResultType.False;
            // Only a ReleaseWriteProtectResultArgs with IsCanceled set yields Cancel; any other
            // argument type, or null, leaves the result False.
            var wp = failedAct as ReleaseWriteProtectResultArgs;
            if (wp != null && wp.IsCanceled)
            {
                result = SequenceResultType.Cancel;
            }
            this.RaiseReadWriteSequenceCompleted(result);
        }
    }
}
