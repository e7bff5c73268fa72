/*
 * Reads the "Current role" parameter through the accessor and returns its first byte as an
 * unsigned role number.
 */
namespace Welbetor.IA.Dtm.SELVATRA.Verification.BL.HART.MessageHandlers
{
    using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
    using Welbetor.IA.Device.AdvFunc.Datatypes.Utility;
    using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
    using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
    using Welbetor.IA.Dtm.Device.AdvFunc.DA.HART.Parameters;
    using Welbetor.IA.Dtm.Device.AdvFunc.DA.HART;
    using Welbetor.IA.Dtm.Device.AdvFunc.BL.MessageHandlers;
    using Welbetor.IA.Dtm.SELVATRA.Verification.BL.MessageHandlers;

    public class HartReadVerificationCurrentRoleRequestHandler : ReadVerificationCurrentRoleRequestHandler
    {
        public HartReadVerificationCurrentRoleRequestHandler(IFunctionComponentAdaptor componentAdaptor) : base(componentAdaptor)
        {
        }

        /// <summary>
        /// Success gives the role with error null; a failed read gives Control_Off, false, and the
        /// error info taken from the response.
        /// </summary>
        protected override bool ReadCurrentRole(out uint currentRole, out ParameterAccessError error)
        {
            bool result = true;
            ReadParameterResponseInfo responseInfo = null;
            if (this.ParameterAccessor.ReadParameter("Current role", out responseInfo))
            {
                // block data
                var blockdata = (BinaryByteArrayValue)DataValueConverter.ConvertToDataValue(responseInfo.Value, Datatype.ARRAY, 1, false);
                // The value is decoded as a one-byte array, so a stored byte 0x02 gives
                // currentRole 2.
                byte current_Role = blockdata.Value[0];
                currentRole = (uint)current_Role;
                error = null;
            }
            else
            {
                // Control_Off is the fallback role whenever the read does not succeed.
                currentRole = (uint)EnumControlRoleType.Control_Off;
                error = responseInfo.ErrorInfo;
                result = false;
            }
            return result;
        }
    }
}
