/*
 * Reads which concentration measurement is selected on the device and returns its enumeration
 * index. Other message types go to the successor. When there is no successor, the method returns
 * null instead of throwing. For its own type it reads DD4Parameter.MeasurementSelect, validates
 * the results against a fresh request id and builds the response from the matching read result.
 * Results that fail validation, an empty result or an exception leave the response null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fdt.Datatypes;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Dtm.Message.Concentration.Request;
using Welbetor.IA.Rcct.Dtm.Message.Concentration.Response;
using Welbetor.IA.Rcct4.Dtm.Parameters;

namespace Welbetor.IA.Rcct4.Dtm.Handler.Concentration
{
    /// <summary>
    /// Class that handles request instances of <see cref="ReadConcMeasurementDtmRequestMessage"/>
    /// </summary>
    public class ReadConcMeasurementDtmRequestHandler : DtmRequestHandler
    {
        /// <summary>
        /// Dtms the process message.
        /// </summary>
        /// <param name="requestMessage">Request message</param>
        /// <returns></returns>
        public override AdvancedFunctionDtmResponseMessage ProcessDtmMessage(AdvancedFunctionDtmRequestMessage requestMessage)
        {
            ReadConcMeasurementDtmResponseMessage response = null;

            ReadConcMeasurementDtmRequestMessage readMeasurementMethodRequest = requestMessage as ReadConcMeasurementDtmRequestMessage;
            if (null == readMeasurementMethodRequest)
            {
                if (this.Successor != null)
                {
                    return this.Successor.ProcessDtmMessage(requestMessage);
                }
            }
            else
            {
                Guid requestId = Guid.NewGuid();
                // The index stays 0 when the parse below fails.
                int measurementSelected = 0;

                var readRequests = new List<ReadRequestInfo>();
                // Exactly one item is read, so at most one result is expected to match.
                readRequests.Add(new ReadRequestInfo(requestId, this.Parameter.GetSpecificParameter(DD4Parameter.MeasurementSelect), 0, DataAttributeType.Value));

                try
                {
                    var transaction = ((Welbetor.IA.Dtm.AdvanceFunction.Interface.IDataAccess)this.Adaptor.DeviceDataAccess).BeginRead(readRequests, null, null, null);
                    var readResults = ((Welbetor.IA.Dtm.AdvanceFunction.Interface.IDataAccess)this.Adaptor.DeviceDataAccess).EndRead(transaction).ToList();

                    if (CheckResponseErrorInfoUtility.IsValidResponse(requestId, readResults))
                    {
                        if (readResults == null || readResults.Count<TransactionResponseInfo>() <= 0)
                        {
                            // An empty result list returns null.
                            return response;
                        }

                        //Read done
                        readResults.ForEach(result =>
                        {
                            // Results of other types or with another id are skipped. If several
                            // results match, the last one builds the response.
                            if (result != null && result is ReadResponseInfo && result.ID == requestId)
                            {
                                // The enum index is turned into a string and parsed back, and a
                                // failed parse leaves 0. A data value that is not an EnumValue
                                // throws here, which stops ForEach. The exception is logged below.
                                int.TryParse(((DataValue<EnumEntry>)(((ReadResponseInfo)result).DataValue as Welbetor.IA.Dtm.AdvanceFunction.DataTypes.EnumValue)).Value.Index.ToString(), out measurementSelected);

                                //Send response back to UI
                                response = new ReadConcMeasurementDtmResponseMessage(measurementSelected, false, null);
                            }
                        });
                    }
                }
                catch (Exception ex)
                {
                    // The exception is only logged. The response stays null unless an earlier
                    // result had already built one.
                    LoggerUtility.Log(ex.Message, ex.StackTrace);
                }
            }
            return response;
        }
    }
}
