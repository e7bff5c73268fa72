/*
 * Leaves service mode by writing a role-dependent two-byte code to the "Service Mode" parameter
 * through the component adaptor. The base handler's LeaveServiceMode override routes to
 * DoLeaveServiceMode.
 */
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
    public class HartLeaveServiceModeRequestHandler : LeaveServiceModeRequestHandler  {
        
		public HartLeaveServiceModeRequestHandler( IFunctionComponentAdaptor componentAdaptor )
			: base( componentAdaptor ) {

		}

		internal bool DoLeaveServiceMode( UserRoles userRole, out ParameterAccessError error ) {
			ushort serviceMode = 0;
			// SERVICE and ENGINEER each map to their own code. Any other role writes 0.
			switch( userRole ) {
				case UserRoles.SERVICE:
					serviceMode = 21323;
					break;
				case UserRoles.ENGINEER:
					serviceMode = 17997;
					break;
				default:
					serviceMode = 0;
					break;
			}

			WriteParameterResponseInfo resInfo2 = null;
			// BitConverter.GetBytes gives the ushort in the platform's byte order. On failure, the
			// adaptor's error info is passed out.
			if( !base.ComponentAdaptor.WriteParameter( "Service Mode", new BinaryByteArrayValue( BitConverter.GetBytes( serviceMode ) ), out resInfo2 ) ) {
				error = resInfo2.ErrorInfo;
				return false;
			}

			error = null;
			return true;
		}

		protected override bool LeaveServiceMode( UserRoles userRole, out ParameterAccessError error ) {
			return DoLeaveServiceMode( userRole, out error );
		}
    }
}
