/*
 * Reads a block of device memory. The request's address and length become a Hart238ReadCommand on
 * an unnamed service parameter, which ReadParameterHandler sends through the function adaptor. The
 * parsed bytes are returned together with the echoed address and length.
 */
using System.Linq;

using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.DRS.Service.Datatypes.Messages;
using Welbetor.IA.DRS.Service.Datatypes.Parameter;

namespace Welbetor.IA.Dtm.DRS.Service.BL.MessageHandlers
{
    /// <summary>
    /// Handler to handle read memory request message
    /// </summary>
    class ReadMemoryRequestHandler : DRSServiceRequestHandler
    {
        public ReadMemoryRequestHandler(IFunctionAdaptor functionAdaptor)
            : base(functionAdaptor)
        {
        }

        /// <summary>
        /// Process ReadMemoryRequestMessage
        /// </summary>
        /// <param name="requestMessage">ReadMemoryRequestMessage</param>
        /// <returns>ReadMemoryResponseMessage</returns>
        public override AdvanceFunctionResponseMessage ProcessDtmMessage(AdvanceFunctionRequestMessage requestMessage)
        {
            ReadMemoryRequestMessage readMemoryMessage = requestMessage as ReadMemoryRequestMessage;
            if (readMemoryMessage != null)
            {
                try
                {
                    ReadParameterHandler handler = new ReadParameterHandler();
                    // Length is converted to a byte and passed twice, with 0 between the two; the
                    // parameter name is empty because the parameter is not looked up in any table.
                    ServiceParameter parameter = new ServiceParameter("", new Hart238ReadCommand(readMemoryMessage.Address,
                        (byte)readMemoryMessage.Length, 0, (byte)readMemoryMessage.Length));
                    if (handler.ReadParameter(parameter, this.functionAdaptor))
                    {
                        return new ReadMemoryResponseMessage()
                        {
                            IsSucceed = true,
                            Address = readMemoryMessage.Address,
                            Length = readMemoryMessage.Length,
                            Data = ((DataValue<byte[]>)(parameter.Value as BinaryByteArrayValue)).Value.ToArray()
                        };
                    }
                    else
                    {
                        // Carries the device error recorded by ReadParameterHandler, which is null
                        // when no response came back.
                        return new ReadMemoryResponseMessage()
                        {
                            IsSucceed = false,
                            ErrorInfo = parameter.ErrorInfo
                        };
                    }
                }
                catch { }
                return new ReadMemoryResponseMessage() { IsSucceed = false };
            }
            else
                return null;
        }
    }
}
