using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;
using Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.MessageHandlers;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Device.AdvFunc.Datatypes.Utility;
using Welbetor.IA.License.Management;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.HART.MessageHandlers
{
    /// <summary>
    /// Handler for read current role request 
    /// </summary>
    public class HartReadCurrentRoleRequestHandler : ReadCurrentRoleRequestHandler
    {

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="HartReadCurrentRoleRequestHandler" /> class.
        /// </summary>
        /// <param name="componentAdaptor">The component adaptor.</param>
        public HartReadCurrentRoleRequestHandler(IFunctionComponentAdaptor componentAdaptor) : base(componentAdaptor)
        {
        }

        #endregion

        /// <summary>
        /// Reads the current role.
        /// </summary>
        /// <param name="currentRole">The current role.</param>
        /// <param name="error">The error.</param>
        /// <returns>Read result</returns>
        protected override bool ReadCurrentrole(out uint currentRole, out ParameterAccessError error)
        {
            bool result = true;
            ReadParameterResponseInfo readParameterResponse = null;
            // On failure the response's ErrorInfo becomes the caller's error, so the adaptor must
            // hand back a response object even when the read fails.
            if (ComponentAdaptor.ReadParameter("Current role", out readParameterResponse))
            {
                // Only the first byte of the raw value is the role; a conversion that does not
                // yield a byte array, or an empty array, throws here.
                byte role = ((DataValue<byte[]>)DataValueConverter.ConvertToDataValue(readParameterResponse.Value, Datatype.BinaryByteArray) as BinaryByteArrayValue).Value[0];
                currentRole = (uint)role;
                error = null;
                return result;
            }
          

            // Zero is the fallback role on failure; callers must check the return value, not the
            // role.
            currentRole = 0;
            error = readParameterResponse.ErrorInfo;
            return false;
        }



    }
}
