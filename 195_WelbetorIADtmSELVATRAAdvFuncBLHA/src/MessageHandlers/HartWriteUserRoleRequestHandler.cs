/*
 * Switches the user role by parsing a numeric PIN and writing it as two bytes to the "Enter_PIN"
 * parameter.
 */
using System;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.Device.AdvFunc.BL.MessageHandlers;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
namespace Welbetor.IA.Dtm.SELVATRA.AdvFunc.BL.HART.MessageHandlers
{
    public class HartWriteUserRoleRequestHandler : WriteUserRoleRequestHandler
    {
        public HartWriteUserRoleRequestHandler(IFunctionComponentAdaptor componentAdaptor) : base(componentAdaptor)
        {

        }

        protected override bool WriteUserRole(string userRolePinCode, out ParameterAccessError error)
        {
            WriteParameterResponseInfo writeInfo = null;
            try
            {
                // The PIN is parsed as a decimal ushort, so "1234" is written as the value 1234 in
                // host byte order. Null, empty or non-numeric text, or anything above 65535 such
                // as "70000", throws and ends in InvalidFormat.
                ushort code = ushort.Parse(userRolePinCode);
                if (ComponentAdaptor.WriteParameter("Enter_PIN", new BinaryByteArrayValue(BitConverter.GetBytes(code)), out writeInfo))
                {
                    error = null;
                    return true;
                }
                else
                {
                    error = writeInfo.ErrorInfo;
                    return false;
                }
        
            }
            catch
            { 
             
            }
            // Also reached when anything else in the try block throws, since the catch is untyped;
            // such failures are reported as InvalidFormat too.
            writeInfo = new WriteParameterResponseInfo()
            {
                ErrorInfo = new ParameterAccessError() { Error = DataAccessError.InvalidFormat }
            };
            error = writeInfo.ErrorInfo;
            return false;
        }

    }

}
