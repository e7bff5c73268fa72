using Welbetor.IA.Device.AdvFunc.Datatypes;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Device.AdvFunc.Datatypes.Utility;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.Device.AdvFunc.BL;
using Welbetor.IA.Dtm.Device.AdvFunc.BL.MessageHandlers;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;

namespace Welbetor.IA.Dtm.VerificationTool.BL.CA.HART.MessageHandlers {
	/// <summary>
	/// Request Handler of Request for Reading User Role
	/// </summary>
    public class HartReadUserRoleRequestHandler : ReadUserRoleRequestHandler {

		/// <summary>
		/// Initializes a new instance of the <see cref="HartReadUserRoleRequestHandler"/> class.
		/// </summary>
		/// <param name="componentAdaptor">The component adaptor.</param>
		public HartReadUserRoleRequestHandler( IFunctionComponentAdaptor componentAdaptor )
			: base( componentAdaptor ) {

		}

		/// <summary>
		/// The role is the first byte of the "User role" parameter.
		/// </summary>
		protected override bool ReadUserRole( out UserRoles userRole, out ParameterAccessError error ) {
			ReadParameterResponseInfo readParameterResponse = null;
			if( ComponentAdaptor.ReadParameter( DeviceParameterNames.UserRole, out readParameterResponse ) ) {
				byte role = ( DataValueConverter.ConvertToDataValue( readParameterResponse.Value, Datatype.BinaryByteArray, 1 ) as BinaryByteArrayValue ).Value[0];
				userRole = (UserRoles)role;
				error = null;
				return true;
			}

			userRole = UserRoles.Customer;
			error = readParameterResponse == null ? null : readParameterResponse.ErrorInfo;
			return false;
		}
	}
}
