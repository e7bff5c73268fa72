using Welbetor.IA.Device.AdvFunc.Datatypes;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.Device.AdvFunc.BL;
using Welbetor.IA.Dtm.Device.AdvFunc.BL.MessageHandlers;
using Welbetor.IA.Dtm.Device.AdvFunc.Interfaces;

namespace Welbetor.IA.Dtm.VerificationTool.BL.CA.HART.MessageHandlers {
	/// <summary>
	/// Handler of HART Request for Read Device Information
	/// </summary>
    public partial class HartReadDeviceTypeIDRequestHandler : GetDeviceInfoFromDeviceRequestHandler {

		/// <summary>
		/// Initializes a new instance of the <see cref="HartReadDeviceTypeIDRequestHandler"/> class.
		/// </summary>
		/// <param name="componentAdaptor">The component adaptor.</param>
		public HartReadDeviceTypeIDRequestHandler( IFunctionComponentAdaptor componentAdaptor )
			: base( componentAdaptor ) {
		}

		/// <summary>
		/// Get Device Information By DTM and Response according to Request
		/// </summary>
		/// <param name="deviceInfo">The device info.</param>
		/// <param name="error">The error.</param>
		/// <returns></returns>
		protected override bool GetDeviceInfo( out DeviceInfo deviceInfo, out ParameterAccessError error ) {
			// Both out values are set before the try, so every exit path leaves them assigned.
			deviceInfo = null;
			error = null;
			try {
				deviceInfo = new DeviceInfo();
				deviceInfo.TypeInfo = new DeviceTypeInfo();
				deviceInfo.TypeInfo.ProtocolID = "HART";
				deviceInfo.TypeInfo.ManufacturerID = "000037";
				string deviceType = string.Empty;
				string deviceRev = string.Empty;
				string deviceID = string.Empty;

				// Type, revision and ID are copied only when the lookup succeeds. On failure,
				// deviceInfo may remain partly built while false is returned.
				if (GetDeviceDevRev(out deviceType, out deviceRev, out deviceID))
				{
					deviceInfo.TypeInfo.DeviceType = deviceType;
					deviceInfo.TypeInfo.DeviceRev = deviceRev;
					deviceInfo.DeviceID = deviceID;
					return true;
				}

			} catch {
			}
			error = new ParameterAccessError() { Error = DataAccessError.APPLICATION_ACCESS_ERROR };
			return false;
		}
	
	}
}
