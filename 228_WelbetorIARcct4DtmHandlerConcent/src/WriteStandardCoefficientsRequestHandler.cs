/*
 * Writes a standard coefficient block and its set name to one of four coefficient sets on the
 * device. ProcessDtmMessage passes other message types to its successor, or throws when this
 * handler is last. For its own type it stores the request in a field that CreateStandardCoef and
 * CreateSpecificRequest read, sends all items in one write transaction and maps the outcome to a
 * success or error response. CreateStandardCoef picks the parameter block and the name parameter
 * from SetInfo.SetNumber. CreateSpecificRequest then fills seven float items from the start of
 * that block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Common.DataTypes;
using Welbetor.IA.Rcct.Common.DataTypes.Download;
using Welbetor.IA.Rcct.Dtm.Message.Concentration.Request;
using Welbetor.IA.Rcct.Dtm.Message.Concentration.Response;

namespace Welbetor.IA.Rcct4.Dtm.Handler.Concentration
{
    /// <summary>
    /// Class that handles request instances of <see cref="WriteStandardCoefficientsDtmRequestMessage"/>
    /// </summary>
    public sealed class WriteStandardCoefficientsRequestHandler : DtmRequestHandler
    {
        /// <summary>
        /// Coefficient request message
        /// </summary>
        private WriteStandardCoefficientsDtmRequestMessage writeStandardCoefficients;

        /// <summary>
        /// Dtms the process message.
        /// </summary>
        /// <param name="requestMessage">Request message</param>
        /// <returns></returns>
        public override AdvancedFunctionDtmResponseMessage ProcessDtmMessage(AdvancedFunctionDtmRequestMessage requestMessage)
        {
            // This default success response is replaced on every path that reaches the try block,
            // and it is discarded when the request is delegated.
            WriteStandardCoefficientsDtmResponseMessage response = new WriteStandardCoefficientsDtmResponseMessage(null, false);
            // The field is an instance field, so each call overwrites it. The builders read it, so
            // this assignment has to come before CreateStandardCoef.
            this.writeStandardCoefficients = requestMessage as WriteStandardCoefficientsDtmRequestMessage;
            if (null == this.writeStandardCoefficients)
            {
                if (this.Successor != null)
                {
                    // The message is not this handler's type, so the chain continues with the
                    // successor. Without a successor, the exception below is thrown.
                    return this.Successor.ProcessDtmMessage(requestMessage);
                }
                else
                {
                    throw new Fdt.FdtOperationFailedException("Failed to process request");
                }
            }

            try
            {
                // A fresh id tags every write item so that IsValidResponse can match the results
                // to this transaction.
                Guid requestId = Guid.NewGuid();
                var writeRequest = this.CreateStandardCoef(requestId);
                // The transaction from BeginWrite goes straight to EndWrite, so the writes are
                // collected within this call before they are validated.
                var transaction = ((Welbetor.IA.Dtm.AdvanceFunction.Interface.IDataAccess)this.Adaptor.DeviceDataAccess).BeginWrite(writeRequest, null, null, null);
                var writeResults = ((Welbetor.IA.Dtm.AdvanceFunction.Interface.IDataAccess)this.Adaptor.DeviceDataAccess).EndWrite(transaction).ToList();

                if (CheckResponseErrorInfoUtility.IsValidResponse(requestId, writeResults))
                {
                    response = new WriteStandardCoefficientsDtmResponseMessage(null, false);
                }
                else
                {
                    // Results that fail validation produce an error response without exception
                    // details.
                    response = new WriteStandardCoefficientsDtmResponseMessage(new ErrorInformation("", ""), true);
                }
            }
            catch (Exception ex)
            {
                LoggerUtility.Log(ex.Message, ex.StackTrace);
                // Exceptions are logged and returned inside the error response with their message
                // and stack trace.
                response = new WriteStandardCoefficientsDtmResponseMessage(new ErrorInformation(ex.Message, ex.StackTrace), true);
            }

            return response;
        }

        /// <summary>
        /// This method is used create coef request
        /// </summary>
        /// <param name="requestId">Request ID</param>
        /// <returns></returns>
        private List<WriteRequestInfo> CreateStandardCoef(Guid requestId)
        {
            List<WriteRequestInfo> writeRequest = new List<WriteRequestInfo>();
            // The name is read before the switch, so a null SetInfo throws even for an unknown set
            // number. The single StringValue is used by whichever name item is added.
            var setName = new StringValue(this.writeStandardCoefficients.SetInfo.SetName);

            // Set 1 writes 2000–2006 plus name 9020. Set 2 writes 2010–2016 plus 9021. Set 3
            // writes 2030–2036 plus 9022. Set 4 writes 2040–2046 plus 9023. That makes eight items
            // for each valid set. Any other number leaves the list empty, and the empty list is
            // still sent to BeginWrite.
            switch (this.writeStandardCoefficients.SetInfo.SetNumber)
            {
                case 1:
                    writeRequest.AddRange(this.CreateSpecificRequest(requestId, 2000));
                    writeRequest.Add(new WriteRequestInfo(requestId, this.Parameter.GetSpecificParameter(9020)) { Value = setName });
                    break;
                case 2:
                    writeRequest.AddRange(this.CreateSpecificRequest(requestId, 2010));
                    writeRequest.Add(new WriteRequestInfo(requestId, this.Parameter.GetSpecificParameter(9021)) { Value = setName });
                    break;
                case 3:
                    writeRequest.AddRange(this.CreateSpecificRequest(requestId, 2030));
                    writeRequest.Add(new WriteRequestInfo(requestId, this.Parameter.GetSpecificParameter(9022)) { Value = setName });
                    break;
                case 4:
                    writeRequest.AddRange(this.CreateSpecificRequest(requestId, 2040));
                    writeRequest.Add(new WriteRequestInfo(requestId, this.Parameter.GetSpecificParameter(9023)) { Value = setName });
                    break;
            }

            return writeRequest;
        }

        /// <summary>
        /// This method is used create a coef request for each set
        /// </summary>
        /// <param name="requestId">Request ID</param>
        /// <param name="startParameter">Start of parameter set</param>
        /// <returns></returns>
        private List<WriteRequestInfo> CreateSpecificRequest(Guid requestId, int startParameter)
        {
            List<WriteRequestInfo> writeRequest = new List<WriteRequestInfo>();
            // The variable named product is read from the Carrier arguments and carrier from the
            // Product arguments. Offsets 1 to 3 receive the Carrier values and offsets 4 to 6
            // receive the Product values.
            StandardCoefficientInfo product = this.writeStandardCoefficients.StandardCoefficientArgs.Carrier;
            StandardCoefficientInfo carrier = this.writeStandardCoefficients.StandardCoefficientArgs.Product;
            // Offsets are fixed relative to startParameter. For set 2 (start 2010), the reference
            // temperature goes to 2010, a density and coefficients A and B go to 2011–2013, and
            // the other density and coefficients go to 2014–2016.
            writeRequest.Add(new WriteRequestInfo(requestId, this.Parameter.GetSpecificParameter(startParameter)) { Value = new FloatValue(this.writeStandardCoefficients.ReferenceTemperature) });
            writeRequest.Add(new WriteRequestInfo(requestId, this.Parameter.GetSpecificParameter(startParameter + 1)) { Value = new FloatValue(product.ReferenceDensity) });
            writeRequest.Add(new WriteRequestInfo(requestId, this.Parameter.GetSpecificParameter(startParameter + 2)) { Value = new FloatValue(product.CoefficientA) });
            writeRequest.Add(new WriteRequestInfo(requestId, this.Parameter.GetSpecificParameter(startParameter + 3)) { Value = new FloatValue(product.CoefficientB) });
            writeRequest.Add(new WriteRequestInfo(requestId, this.Parameter.GetSpecificParameter(startParameter + 4)) { Value = new FloatValue(carrier.ReferenceDensity) });
            writeRequest.Add(new WriteRequestInfo(requestId, this.Parameter.GetSpecificParameter(startParameter + 5)) { Value = new FloatValue(carrier.CoefficientA) });
            writeRequest.Add(new WriteRequestInfo(requestId, this.Parameter.GetSpecificParameter(startParameter + 6)) { Value = new FloatValue(carrier.CoefficientB) });

            // All seven items share the caller's requestId. CreateStandardCoef appends the name
            // item after them.
            return writeRequest;
        }
    }
}
