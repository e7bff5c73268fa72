/*
 * Answers a concentration measurement-selection read request by reading one device parameter and
 * returning its selected enumeration index, and passes other request types along the successor
 * chain. The read goes through the adaptor's device data access as a Begin/End pair, and a fresh
 * request id ties the single request entry to its response entries. An invalid response, no
 * matching entry or an exception leaves the result null, and exceptions are only logged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fdt.Datatypes;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Common.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Rcct.Dtm.Message;
using Welbetor.IA.Rcct.Dtm.Message.Concentration.Request;
using Welbetor.IA.Rcct.Dtm.Message.Concentration.Response;
using Welbetor.IA.Rcct4.Dtm.Parameters;

namespace Welbetor.IA.Rcct4.Dtm.Handler.Concentration
{
    public class RCCT3ReadConcMeasurementDtmRequestHandler : DtmRequestHandler
    {
        public override AdvancedFunctionDtmResponseMessage ProcessDtmMessage(AdvancedFunctionDtmRequestMessage requestMessage)
        {
            ReadConcMeasurementDtmResponseMessage response = null;
            var readMeasurementMeasagee = requestMessage as ReadConcMeasurementDtmRequestMessage;

            // If the request is of another type and there is no successor, execution falls through
            // and null is returned instead of an exception being thrown as in the sibling
            // handlers.
            if (readMeasurementMeasagee == null)
            {
                if (Successor != null)
                {
                    return Successor.ProcessDtmMessage(requestMessage);
                }
            }
            else
            {
                Guid requestId = Guid.NewGuid();
                // Stays 0 when the index text cannot be parsed, because int.TryParse also writes 0
                // on failure, so an index above int.MaxValue yields 0.
                int measurementSelected = 0;
                List<ReadRequestInfo> reqInfo = new List<ReadRequestInfo>();
                reqInfo.Add(new ReadRequestInfo(requestId, Parameter.GetSpecificParameter(DD4Parameter.MeasurementSelect)));
                try
                {
                    var readAsyncResult = Adaptor.DeviceDataAccess.BeginRead(reqInfo, null, null, null);
                    var response1 = Adaptor.DeviceDataAccess.EndRead(readAsyncResult).ToList();
                    if (CheckResponseErrorInfoUtility.IsValidResponse(requestId, response1))
                    {
                        if (response1 != null && response1.Count() > 0)
                        {
                            // If several entries carry the request id, each one overwrites
                            // response, so the last match wins.
                            response1.ForEach((result) =>
                            {
                                if (result != null && result is ReadResponseInfo && result.ID == requestId)
                                {
						            int.TryParse(((EnumValue)((ReadResponseInfo)result).DataValue).Value.Index.ToString(), out measurementSelected);
                                    response = new ReadConcMeasurementDtmResponseMessage(measurementSelected, false, null);
                                }
                            });
                        }
                    }
                }
                catch (Exception e)
                {
                    LoggerUtility.Log(e.Message, e.StackTrace);
                }
            }
            return response;
        }
    }
}
