/*
 * Clears the device's recover count by writing a single zero byte to the device parameter
 * "ExecCommand225" through the function adaptor's device data access, and reports whether that
 * write succeeded. The write is started and then waited on at once, so the handler runs
 * synchronously. An exception, a null or empty result list, or any per-write error gives IsSucceed
 * false, and a request of any other type gives null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.EJX910.Service.Datatypes.UIDataAccessMessages;

namespace Welbetor.IA.Dtm.EJX910.Service.BL.Hart.MessageHandlers
{
    class ClearRecoverCountRequestHandler : ServiceRequestHandler
    {
        public IFunctionAdaptor FunctionAdaptor { get; private set; }

        public ClearRecoverCountRequestHandler(IFunctionAdaptor functionAdaptor)
        {
            this.FunctionAdaptor = functionAdaptor;
        }

        public override AdvanceFunctionResponseMessage ProcessDtmMessage(AdvanceFunctionRequestMessage requestMessage)
        {
            var request = requestMessage as ClearRecoverCountRequestMessage;
            if (request != null)
            {
                try
                {
                    var writeRequests = new List<WriteRequestInfo>();
                    // The Guid tags this write request, and new byte[1] is one byte of value zero,
                    // which is the whole payload sent to the command.
                    writeRequests.Add(new WriteRequestInfo(Guid.NewGuid(), new Parameter("ExecCommand225", "")) { Value = new BinaryByteArrayValue(new byte[1]) });

                    var result = FunctionAdaptor.DeviceDataAccess.BeginWrite(writeRequests, null, null, null);
                    // EndWrite waits for the write started just above and returns one result entry
                    // per request.
                    var reads = FunctionAdaptor.DeviceDataAccess.EndWrite(result);

                    // Success needs at least one result and none of them carrying ErrorInfo; a
                    // null or empty list falls through to the failure response below.
                    if (reads != null && reads.Count() > 0)
                        return new ClearRecoverCountResponseMessage
                        {
                            IsSucceed = reads.Count(p => p.ErrorInfo != null) == 0 ? true : false
                        };
                }
                catch
                {
                }

                return new ClearRecoverCountResponseMessage
                {
                    IsSucceed = false, //service failed
                };
            }

            return null;
        }
    }
}
