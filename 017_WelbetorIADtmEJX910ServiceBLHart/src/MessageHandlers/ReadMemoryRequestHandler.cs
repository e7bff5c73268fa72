/*
 * Reads a block of device memory by building a HART command-238 read from the request's address
 * and length and running it through a HartParameterAccess session bound to the function adaptor.
 * On a parsed value, the bytes are returned together with the request's address and length. A null
 * parsed value gives failure with the read's ErrorInfo; a null read result or any exception gives
 * a plain failure; a request of another type gives null.
 */
using System.Linq;

using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.EJX910.Service.BL.Hart.Parameters.ReadCommands;
using Welbetor.IA.EJX910.Service.Datatypes.UIDataAccessMessages;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Service.BL.Hart;
using Welbetor.IA.Service.Datatypes;

namespace Welbetor.IA.Dtm.EJX910.Service.BL.Hart.MessageHandlers
{
    class ReadMemoryRequestHandler : ServiceRequestHandler
    {
        public IFunctionAdaptor FunctionAdaptor { get; private set; }

        public ReadMemoryRequestHandler(IFunctionAdaptor functionAdaptor)
        {
            this.FunctionAdaptor = functionAdaptor;
        }

        public override AdvanceFunctionResponseMessage ProcessDtmMessage(AdvanceFunctionRequestMessage requestMessage)
        {
            var request = requestMessage as ReadMemoryRequestMessage;
            if (request != null)
            {
                try
                {
                    // A new session is built per request, so nothing carries over between reads;
                    // the command below casts request.Length to byte, keeping only the low 8 bits,
                    // so 300 would become 44.
                    HartParameterAccess session = new HartParameterAccess() { FunctionAdaptor = this.FunctionAdaptor };

                    // RES: MS Data +四バイト分をあらかじめ省くので、単に要求結果を返すだけで良い。
                    var cmdReadMemory = new Hart238ReadCommand(request.Address, (byte)request.Length, 0, (byte)request.Length);
                    // With resStart 0 the command's ByteOffset is 6, so the returned data starts
                    // right after the reply's six header bytes.
                    var res = session.Read(cmdReadMemory);

                    if (res != null)
                    {
                        if (res.Value != null)
                        {
                            // A value that is not a BinaryByteArrayValue makes the cast yield
                            // null, and the resulting exception lands in the catch, giving the
                            // plain failure response.
                            return new ReadMemoryResponseMessage
                            {
                                IsSucceed = true,
                                Address = request.Address,
                                Length = request.Length,
                                Data = (res.Value as BinaryByteArrayValue).Value.ToArray(),
                            };
                        }
                        else
                        {
                            // A null value here means the command's reply check or parsing failed,
                            // so the read's ErrorInfo is passed on to the caller.
                            return new ReadMemoryResponseMessage()
                            {
                                IsSucceed = false,
                                ErrorInfo = res.ErrorInfo
                            };
                        }
                    }
                }
                catch
                {
                }

                // Reached when the read returned null or anything in the try threw.
                return new ReadMemoryResponseMessage
                {
                    IsSucceed = false, //service failed
                };
            }

            return null;
        }
    }
}
