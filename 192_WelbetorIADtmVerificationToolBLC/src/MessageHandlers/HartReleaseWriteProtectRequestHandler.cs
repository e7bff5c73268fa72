using Welbetor.IA.Device.AdvFunc.Datatypes;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Device.AdvFunc.Datatypes.Utility;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.Device.AdvFunc.BL;
using Welbetor.IA.Dtm.Device.AdvFunc.BL.MessageHandlers;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;

namespace Welbetor.IA.Dtm.VerificationTool.BL.CA.HART.MessageHandlers {
	/// <summary>
	/// The Request Handler of Release Write Protect
	/// </summary>
    public class HartReleaseWriteProtectRequestHandler : ReleaseWriteProtectRequestHandler  {

		/// <summary>
		/// Initializes a new instance of the <see cref="HartReleaseWriteProtectRequestHandler"/> class.
		/// </summary>
		/// <param name="componentAdaptor">The component adaptor.</param>
		public HartReleaseWriteProtectRequestHandler( IFunctionComponentAdaptor componentAdaptor )
			: base( componentAdaptor ) {
		}

		/// <summary>
		/// The password is passed as a string to "Enable write". The device's own answer decides
		/// whether protection is released.
		/// </summary>
		protected override bool ReleaseWriteProtect( string password, out ParameterAccessError error ) {
			WriteParameterResponseInfo resInfo = null;
			// On failure, the adaptor's error info is handed back unchanged.
			if( !base.ComponentAdaptor.WriteParameter( "Enable write", new StringValue( password ), out resInfo ) ) {
				error = resInfo.ErrorInfo;
				return false;
			}
			error = null;
			return true;
		}
    }
}
