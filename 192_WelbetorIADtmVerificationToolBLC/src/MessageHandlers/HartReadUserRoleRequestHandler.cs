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
	}
}
