/*
 * Handles a clear-recover-count request by writing one zero byte to the device parameter
 * ExecCommand226 and reporting whether the write succeeded. The write goes through the function
 * adaptor's device data access. BeginWrite is followed at once by EndWrite, so the call waits for
 * the device. Requests of any other type get null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.DRS.Service.Datatypes.Messages;
using Welbetor.IA.DRS.Service.Datatypes.Parameter;
using Parameter = Welbetor.IA.Dtm.AdvanceFunction.DataTypes.Parameter;

namespace Welbetor.IA.Dtm.DRS.Service.BL.MessageHandlers
{
    internal class ClearRecoverCountRequestHandler : DRSServiceRequestHandler
    {
        public override AdvanceFunctionResponseMessage ProcessDtmMessage(AdvanceFunctionRequestMessage requestMessage)
        {
            ClearRecoverCountRequestMessage dtmMessage = requestMessage as ClearRecoverCountRequestMessage;
            if (dtmMessage != null)
            {
                try
                {
                    List<WriteRequestInfo> writeRequestList = new List<WriteRequestInfo>();
                    // Each write is tagged with a new Guid.
                    WriteRequestInfo write = new WriteRequestInfo(Guid.NewGuid(), new Parameter("ExecCommand226", ""));
                    // new byte[1] holds a single zero byte, which is the value sent to the command
                    // parameter.
                    write.Value = new BinaryByteArrayValue(new byte[1]);
                    writeRequestList.Add(write);

                    var writeAsyncResult = functionAdaptor.DeviceDataAccess.BeginWrite(writeRequestList, null, null, null);
                    IEnumerable<TransactionResponseInfo> writeResult = functionAdaptor.DeviceDataAccess.EndWrite(writeAsyncResult);
                    // A null or empty result falls through to the failure response. Otherwise
                    // success means no entry carries ErrorInfo: for two entries where one has
                    // ErrorInfo set, IsSucceed is false.
                    if (writeResult != null && writeResult.Count() > 0)
                    {

                        var response = new ClearRecoverCountResponseMessage()
                        {
                            IsSucceed = ((from p in writeResult where p.ErrorInfo != null select p).Count() == 0),
                        };
                        return response;
                    }
                }
                catch
                {

                }
                // Reached on any exception or on an empty result, so a matching request always
                // gets a non-null response.
                return new ClearRecoverCountResponseMessage()
                {
                    IsSucceed = false,
                };                
            }
            return null;
        }

        public ClearRecoverCountRequestHandler(IFunctionAdaptor functionAdaptor)
            : base(functionAdaptor)
        {
        }
    }
}
