/*
 * Answers dataset save requests by writing each given parameter to the instance data; when the
 * write reports results, it returns an empty FCW save response. Other messages go to the
 * successor. GetWriteRequestInfo turns one FCW parameter into a write request, narrowing doubles
 * to FDT floats and converting other values through DataConverter.
 */
namespace Welbetor.IA.Dtm.Fcw3.Functions.DtmMessageHandlers
{
    using System;
    using System.Collections.Generic;
    using Fdt;
    using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
    using Welbetor.IA.Dtm.AdvanceFunction.Interface;
    using Welbetor.IA.Dtm.Fcw.Functions.Datatypes.Messages;
    using Welbetor.IA.Dtm.Fcw3.Functions.Datatypes;
    using Welbetor.IA.Fcw.Calculations.Datatypes.Parameter;
    using Welbetor.IA.Fcw.Common.Utility;
    using Welbetor.IA.Fcw.Datatypes.Messages;
    using System.Globalization;
    using Parameter = Welbetor.IA.Fcw.Calculations.Datatypes.Parameter.Parameter;
    using DoubleValue = Welbetor.IA.Fcw.Calculations.Datatypes.Parameter.DoubleValue;
    using FloatValue = Welbetor.IA.Dtm.AdvanceFunction.DataTypes.FloatValue;

    /// <summary>
    /// SaveDataHandler.
    /// </summary>
    public class SaveDataHandler : DtmRequestHandler
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SaveDataHandler" /> class.
        /// </summary>
        /// <param name="iFunctionAdaptor">IFunctionAdaptor.</param>
        public SaveDataHandler(IFunctionAdaptor iFunctionAdaptor) : base(iFunctionAdaptor)
        {
        }

        /// <summary>
        /// ProcessDtmMessage.
        /// </summary>
        /// <param name="requestMessage">requestMessage.</param>
        /// <returns>Returns DtmResponseMessage.</returns>
        public override Fcw3DtmResponseMessage ProcessDtmMessage(Fcw3DtmRequestMessage requestMessage)
        {
            if (requestMessage == null)
            {
                throw new ArgumentNullException("requestMessage");
            }

            SaveDataToDatasetRequestMessage saveDatatoDatasetRequestMessage = requestMessage.FcwRequestMessage as SaveDataToDatasetRequestMessage;
            Fcw3DtmResponseMessage dtmResponse = null;

            // With no successor, an unmatched message falls through to return null; this handler
            // is last in the chain that DtmHandlerCreator builds, so that is what unknown messages
            // get.
            if (saveDatatoDatasetRequestMessage == null)
            {
                // Proceed to the next handler in the chain.
                if (this.Successor != null)
                {
                    return this.Successor.ProcessDtmMessage(requestMessage);
                }
            }
            else
            {
                // A missing parameter list answers null.
                if (saveDatatoDatasetRequestMessage.Parameters == null)
                {
                    return null;
                }

                var writeRequestInfoList = new List<WriteRequestInfo>();

                foreach (var param in saveDatatoDatasetRequestMessage.Parameters)
                {
                    //Checking for null param before processing.
                    if (param != null)
                    {
                        // Only null parameters are skipped here; a parameter with a null Value
                        // still adds what GetWriteRequestInfo returns for it, which is null.
                        writeRequestInfoList.Add(this.GetWriteRequestInfo(param));
                    }
                }

                try
                {
                    // Write to instance data.
                    IAsyncResult writeResult = this.FunctionAdaptor.InstanceDataAccess.BeginWrite(
                        writeRequestInfoList,
                        null,
                        null,
                        null);
                    // EndWrite directly follows BeginWrite, so the write completes here.
                    var writeReponseInfoList = this.FunctionAdaptor.InstanceDataAccess.EndWrite(writeResult) as List<TransactionResponseInfo>;

                    // A null, differently typed or empty result list leaves the response null; the
                    // response itself carries no status for each parameter.
                    if (writeReponseInfoList != null && writeReponseInfoList.Count > 0)
                    {
                        dtmResponse = new Fcw3DtmResponseMessage(new SaveDataToDatasetResponseMessage());
                    }
                }
                catch (Exception ex)
                {
                    // Any failure in the write or in its result handling is rethrown as
                    // FdtOperationFailedException, which DtmExternalMessageHandler turns into a
                    // null answer.
                    throw new FdtOperationFailedException("Writing to instance data failed.", ex);
                }
            }

            return dtmResponse;
        }

        /// <summary>
        /// Builds a write request with a fresh Guid and the parameter's name with an empty second
        /// field, then sets its value; it returns null when the parameter has no Value.
        /// </summary>
        private WriteRequestInfo GetWriteRequestInfo(Parameter param)
        {
            Type doubleValueType = typeof(DoubleValue);

            WriteRequestInfo writeRequestInfo = new WriteRequestInfo(
                        Guid.NewGuid(),
                        new AdvanceFunction.DataTypes.Parameter(param.VarName, string.Empty));

            //Checking for null value before processing
            if (param.Value == null)
            {
                return null;
            }

            //The fcw double values need to be converted to FDT float before the write operation
           if (param.Value.GetType() == doubleValueType)
            {
                // The type check matches DoubleValue exactly, so subclasses go through
                // DataConverter instead. Conversion uses the invariant culture and narrows to
                // float precision: 0.1 becomes the nearest float, about 0.100000001, and
                // magnitudes beyond the float range become infinity.
                float floatValue = Convert.ToSingle(param.Value.Value, CultureInfo.InvariantCulture);
                writeRequestInfo.Value = new FloatValue(floatValue);
            }
            else
            {
                // Every other value type is converted by DataConverter.
                writeRequestInfo.Value = DataConverter.ConvertToFdtData(param.Value);
            }

            return writeRequestInfo;
        }
    }
}
