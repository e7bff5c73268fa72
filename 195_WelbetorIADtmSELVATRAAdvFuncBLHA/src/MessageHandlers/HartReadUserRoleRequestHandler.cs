/*
 * Reads the device's current access level through the component adaptor and reports it as a
 * UserRoles value, falling back to Customer when the read fails.
 */
using Welbetor.IA.Device.AdvFunc.Datatypes;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Device.AdvFunc.Datatypes.Utility;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.Device.AdvFunc.BL.MessageHandlers;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;

namespace Welbetor.IA.Dtm.SELVATRA.AdvFunc.BL.HART.MessageHandlers
{
    /// <summary>
    /// Binds the base handler to the HART component adaptor; the role is the first byte of the
    /// "Current role" parameter.
    /// </summary>
    public class HartReadUserRoleRequestHandler : ReadUserRoleRequestHandler
    {
        public HartReadUserRoleRequestHandler(IFunctionComponentAdaptor componentAdaptor)
            : base(componentAdaptor)
        { 

        }

        protected override bool ReadUserRole(out UserRoles userRole, out ParameterAccessError error)
        {
            ReadParameterResponseInfo readParameterResponse = null;
            if (ComponentAdaptor.ReadParameter("Current role", out readParameterResponse))
            {
                // The value is converted to a one-byte array and its first byte is cast to
                // UserRoles without a range check, so a byte with no matching enum member still
                // yields that numeric value.
                byte role = ((DataValue<byte[]>)DataValueConverter.ConvertToDataValue(readParameterResponse.Value, Datatype.BinaryByteArray, 1) as BinaryByteArrayValue).Value[0];
                userRole = (UserRoles)role;
                error = null;
                return true;
            }

            // On a failed read the adaptor's response info carries the error, so it must have been
            // filled in.
            userRole = UserRoles.Customer;
            error = readParameterResponse.ErrorInfo;
            return false;
        }
    }
}
