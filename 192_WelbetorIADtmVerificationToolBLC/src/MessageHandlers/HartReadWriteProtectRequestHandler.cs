using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Device.AdvFunc.Datatypes.Utility;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.Device.AdvFunc.BL;
using Welbetor.IA.Dtm.Device.AdvFunc.BL.MessageHandlers;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;

namespace Welbetor.IA.Dtm.VerificationTool.BL.CA.HART.MessageHandlers {
	/// <summary>
	///  The Request Handler of Read Write protect
	/// </summary>
    public class HartReadWriteProtectRequestHandler : ReadWriteProtectRequestHandler  {

		/// <summary>
		/// Initializes a new instance of the <see cref="HartReadWriteProtectRequestHandler"/> class.
		/// </summary>
		/// <param name="componentAdaptor">The component adaptor.</param>
		public HartReadWriteProtectRequestHandler( IFunctionComponentAdaptor componentAdaptor )
			: base( componentAdaptor ) {

		}

		/// <summary>
		/// The first byte of the "Write protect" parameter is 0 when writing is enabled and
		/// anything else when the device is protected.
		/// </summary>
		protected override bool ReadWriteProtect( out bool isWriteProtect, out ParameterAccessError error ) {
			ReadParameterResponseInfo readParameterResponse = null;
			if( ComponentAdaptor.ReadParameter( "Write protect", out readParameterResponse ) ) {
				byte code = ( DataValueConverter.ConvertToDataValue( readParameterResponse.Value, Datatype.BinaryByteArray, 1 ) as BinaryByteArrayValue ).Value[0];
				isWriteProtect = code != 0;
				error = null;
				return true;
			}

			isWriteProtect = true;
			error = readParameterResponse == null ? null : readParameterResponse.ErrorInfo;
			return false;
		}

    }
}
