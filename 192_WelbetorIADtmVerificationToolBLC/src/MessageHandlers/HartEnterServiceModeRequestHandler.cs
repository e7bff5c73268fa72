using System;
using System.Text;

using Welbetor.IA.Device.AdvFunc.Datatypes;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Device.AdvFunc.Datatypes.Utility;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.Device.AdvFunc.BL;
using Welbetor.IA.Dtm.Device.AdvFunc.BL.MessageHandlers;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;

namespace Welbetor.IA.Dtm.VerificationTool.BL.CA.HART.MessageHandlers {
    /// <summary>
    /// The Handler of Request for Enter Service Mode for the Hart-Related Host or Device
    /// </summary>
    public class HartEnterServiceModeRequestHandler : EnterServiceModeRequestHandler {

		/// <summary>
		/// Initializes a new instance of the <see cref="HartEnterServiceModeRequestHandler"/> class.
		/// </summary>
		/// <param name="componentAdaptor">The component adaptor.</param>
		public HartEnterServiceModeRequestHandler( IFunctionComponentAdaptor componentAdaptor )
			: base( componentAdaptor ) {

		}

		/// <summary>
		/// Parse And Reply According To The Request For Enter Service Mode for Hart Device
		/// </summary>
		/// <returns></returns>
		protected override bool EnterServiceMode( out bool isEnterServiceMode, out ParameterAccessError error ) {
			// The public override only delegates, so the write can also be called directly from
			// inside this assembly.
			return DoEnterServiceMode( out isEnterServiceMode, out error );
		}

		internal bool DoEnterServiceMode( out bool isEnterServiceMode, out ParameterAccessError error ) {

			WriteParameterResponseInfo resInfo2 = null;
			// BitConverter lays the ushort out in the host's byte order, so the device receives
			// exactly those two bytes. The device is only counted as in service mode if the
			// adaptor reports that this write succeeded.
			if( !base.ComponentAdaptor.WriteParameter( "Service Mode", new BinaryByteArrayValue( BitConverter.GetBytes( (ushort)21325 ) ), out resInfo2 ) ) {
				error = resInfo2.ErrorInfo;
				isEnterServiceMode = false;
				return false;
			}

			// On success the error is cleared, so callers can rely on a null error meaning
			// success.
			error = null;
			isEnterServiceMode = true;
			return true;
		}
    }
}
