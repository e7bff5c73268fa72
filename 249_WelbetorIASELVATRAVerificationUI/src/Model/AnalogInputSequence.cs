/*
 * Reads the "Aux input (mA)" verification parameter three times in a row, averages the three float
 * readings into the AI result's measured value, and reports the outcome through
 * ReadWriteSequenceCompleted. Each read is started from inside the callback of the previous one,
 * so the reads never overlap and a later read only begins after the earlier one has succeeded. A
 * failed read ends the chain at once with False and leaves MeasuredValue untouched. Only after all
 * three reads succeed is the average stored and True raised. The context passed to the constructor
 * supplies both the read/write utility and the result object.
 */
namespace Welbetor.IA.SELVATRA.Verification.UI.Model
{
    using System;
    using System.Collections.Generic;
    using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
    using Welbetor.IA.Device.AdvFunc.Datatypes.Utility;
    using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
    using Welbetor.IA.SELVATRA.Verification.Datatypes;
    using Welbetor.IA.SELVATRA.Verification.Datatypes.VFMessage;
    using Welbetor.IA.SELVATRA.Verification.UI.Utility;

    /// <summary>
    /// Represents Analog Input sequence.
    /// </summary>
    public class AnalogInputSequence
    {
        /// <summary>
        /// Event for Sequence finished.
        /// </summary>
        public event EventHandler<SequenceCompletedEventArgs<SequenceResultType>> ReadWriteSequenceCompleted;

        /// <summary>
        /// Initializes a new instance of the AnalogInputSequence class.
        /// </summary>
        /// <param name="functionContext">Represents Verification Function context.</param>
        public AnalogInputSequence(VerificationFunctionContext functionContext)
        {
            // The context is kept for the object's lifetime, and ReadWriteUtility and VFResult are
            // looked up through it on every access.
            this.functionContext = functionContext;
        }

        /// <summary>
        /// Gets Function Context.
        /// </summary>
        public VerificationFunctionContext FunctionContext
        {
            get
            {
                return this.functionContext;
            }
        }

        /// <summary>
        /// Gets ReadWrite Utilty.
        /// </summary>
        public ReadWriteUtility ReadWriteUtility
        {
            get
            {
                return this.FunctionContext.ReadWriteUtility;
            }
        }

        /// <summary>
        /// Gets AI Result.
        /// </summary>
        public VFResult VFResult
        {
            get
            {
                return FunctionContext.VFResult;
            }
        }

        /// <summary>
        /// ReadAIValue.
        /// </summary>
        public void ReadAIValue()
        {
            // The three samples are declared outside the callbacks so each nested callback can
            // fill its own slot and the innermost one can see all of them.
            float value1 = 0;
            float value2 = 0;
            float value3 = 0;
            ReadVFParameterRequestMessage requestItem = new ReadVFParameterRequestMessage()
            {
                Parameters = new List<string>() { "Aux input (mA)" }
            };

            // One request list is reused for all three reads. The requested name must match the
            // one passed to GetVariableValue below, because after each read the value is fetched
            // by that name from VFVariables.
            List<ReadVFParameterRequestMessage> requests = new List<ReadVFParameterRequestMessage>() { requestItem };
            this.ReadWriteUtility.ReadVFParameter(requests, (ret, error) =>
            {
                if (ret)
                {
                    var value = this.ReadWriteUtility.VFVariables.GetVariableValue("Aux input (mA)");
                    // The raw variable value is converted as a 4-byte float before its Value is
                    // taken.
                    var readValue = DataValueConverter.ConvertToDataValue(value, Datatype.Float, 4);
                    value1 = (readValue as FloatValue).Value;
                    // The second read is issued only from the first read's success path. This
                    // fixes the order of the samples and keeps a failure from starting any further
                    // reads.
                    this.ReadWriteUtility.ReadVFParameter(requests, (ret1, error1) =>
                     {
                         if (ret1)
                         {
                             var value0 = this.ReadWriteUtility.VFVariables.GetVariableValue("Aux input (mA)");
                             var readValue0 = DataValueConverter.ConvertToDataValue(value0, Datatype.Float, 4);
                             value2 = (readValue0 as FloatValue).Value;
                             this.ReadWriteUtility.ReadVFParameter(requests, (ret2, error2) =>
                             {
                                 if (ret2)
                                 {
                                     var value00 = this.ReadWriteUtility.VFVariables.GetVariableValue("Aux input (mA)");
                                     var readValue00 = DataValueConverter.ConvertToDataValue(value00, Datatype.Float, 4);
                                     value3 = (readValue00 as FloatValue).Value;
                                     // This point is reached only when all three reads succeeded.
                                     // The average is stored before the event is raised, so
                                     // handlers already see the new MeasuredValue.
                                     this.GetMeasureValue(value1, value2, value3);
                                     this.RaiseReadWriteSequenceCompleted(SequenceResultType.True);
                                 }
                                 else
                                 {
                                     this.RaiseReadWriteSequenceCompleted(SequenceResultType.False);
                                 }
                             }, 3);
                         }
                         else
                         {
                             this.RaiseReadWriteSequenceCompleted(SequenceResultType.False);
                         }
                     }, 3);
                }
                else
                {
                    // A failed first read raises False without any further reads. The deeper else
                    // branches do the same for the second and third reads.
                    this.RaiseReadWriteSequenceCompleted(SequenceResultType.False);
                }
            }, 3);
        }

        private void GetMeasureValue(float value1, float value2, float value3)
        {
            // Plain arithmetic mean of the three samples. For example, 4.0, 4.2 and 4.4 mA give
            // 12.6 / 3 = 4.2.
            this.VFResult.AIResult.MeasuredValue = (value1 + value2 + value3) / 3;
        }

        /// <summary>
        /// Raise event when Sequence completed.
        /// </summary>
        /// <param name="result">Read/Write sequence SequenceResultType.</param>
        private void RaiseReadWriteSequenceCompleted(SequenceResultType result)
        {
            // With no subscriber the result is dropped silently.
            if (this.ReadWriteSequenceCompleted != null)
            {
                this.ReadWriteSequenceCompleted(this, new SequenceCompletedEventArgs<SequenceResultType>(result));
            }
        }

        private VerificationFunctionContext functionContext;
    }
}
