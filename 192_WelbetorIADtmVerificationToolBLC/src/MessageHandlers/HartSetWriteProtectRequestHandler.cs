using Welbetor.IA.Device.AdvFunc.Datatypes;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.Device.AdvFunc.BL;
using Welbetor.IA.Dtm.Device.AdvFunc.BL.MessageHandlers;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;

namespace Welbetor.IA.Dtm.VerificationTool.BL.CA.HART.MessageHandlers {
	/// <summary>
	/// The Request Handler of Set Write Protect
	/// </summary>
    public class HartSetWriteProtectRequestHandler : SetWriteProtectRequestHandler  {

		/// <summary>
		/// Initializes a new instance of the <see cref="HartSetWriteProtectRequestHandler"/> class.
		/// </summary>
		/// <param name="componentAdaptor">The component adaptor.</param>
		public HartSetWriteProtectRequestHandler( IFunctionComponentAdaptor componentAdaptor )
			: base( componentAdaptor ) {

		}

		/// <summary>
		/// Nothing is written to the device here. The call always reports success with no error,
		/// whatever password is given.
		/// </summary>
		protected override bool SetWriteProtect( string password, out ParameterAccessError error ) {

			error = null;
			return true;
		}
    }
}
