/*
 * Sends a verification PIN to the device's Enter_PIN parameter. The PIN string is parsed as a
 * 16-bit unsigned number and written as its two bytes. A parse error, an exception from the write
 * and a false write result each end in a response carrying CommLayerDisconnectedError, with
 * IsSucceed left false.
 */
using System;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.Dtm.SELVATRA.Verification.BL.MessageHandlers;
using Welbetor.IA.SELVATRA.Verification.Datatypes;
using Welbetor.IA.SELVATRA.Verification.Datatypes.VFMessage;

namespace Welbetor.IA.Dtm.SELVATRA.Verification.BL.HART.MessageHandlers
{
    public class HartWriteVerificationPINRequestHandler : WriteVerificationPINRequestHandler
    {
        public HartWriteVerificationPINRequestHandler(IFunctionComponentAdaptor parameterAccessor) : base(
            parameterAccessor)
        {
        }

        public override WriteVerificationPINResponseMessage WriteVerificationPIN(string pinCode)
        {
            var resMessage = new WriteVerificationPINResponseMessage
            {
                IsSucceed = false
            };
            WriteParameterResponseInfo response = null;
            try
            {
                // ushort.Parse throws for null, non-numeric text or values above 65535, and each
                // of these lands in the catch below.
                var dataConverter = ushort.Parse(pinCode);
                // BitConverter uses machine byte order: on a little-endian machine "1234" (0x04D2)
                // becomes the bytes D2 04.
                var isSuccesd = ParameterAccessor.WriteParameter("Enter_PIN",
                    new BinaryByteArrayValue(BitConverter.GetBytes(dataConverter)), out response);
                if (isSuccesd)
                {
                    resMessage.IsSucceed = true;
                    resMessage.Reponse = response;
                }
                else
                {
                    // On a false result the accessor's out response is replaced rather than passed
                    // on.
                    response = new WriteParameterResponseInfo
                    {
                        ErrorInfo = new ParameterAccessError
                        {
                            Error = DataAccessError.CommLayerDisconnectedError
                        }
                    };
                    resMessage.Reponse = response;
                }
            }
            catch
            {
                response = new WriteParameterResponseInfo
                {
                    ErrorInfo = new ParameterAccessError
                    {
                        Error = DataAccessError.CommLayerDisconnectedError
                    }
                };
                resMessage.Reponse = response;
            }

            return resMessage;
        }
    }
}
