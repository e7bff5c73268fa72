using System.Collections.Generic;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Device.AdvFunc.Datatypes.Utility;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.Dtm.VerificationTool.BL.CA.HART.MessageHandlers {
    public partial class HartReadDeviceTypeIDRequestHandler {

		/// <summary>
		/// Reads the three identity values in a single request: the device type as four hex
		/// digits, the revision as two and the device ID as six. A failed read leaves all three
		/// empty and returns false; a value that is not a number throws, which the caller catches.
		/// </summary>
		private bool GetDeviceDevRev( out string deviceType, out string deviceRev, out string deviceID ) {
			var paramIds = new List<string>() { DeviceParameterNames.DeviceType, DeviceParameterNames.DevRev, DeviceParameterNames.DeviceID };
			List<ReadParameterResponseInfo> responseInfos = null;
			if( ParameterAccessor.ReadParameter( paramIds, out responseInfos ) ) {
				var typeInfo = responseInfos.Find( r => r.Id == DeviceParameterNames.DeviceType );
				var revInfo = responseInfos.Find( r => r.Id == DeviceParameterNames.DevRev );
				var idInfo = responseInfos.Find( r => r.Id == DeviceParameterNames.DeviceID );

				var typeValue = DataValueConverter.ConvertToDataValue( typeInfo.Value, Datatype.ASCIIString, 1, false );
				var revValue = DataValueConverter.ConvertToDataValue( revInfo.Value, Datatype.ASCIIString, 4, false );
				var idValue = DataValueConverter.ConvertToDataValue( idInfo.Value, Datatype.ASCIIString, 4, false );
				deviceType = string.Format( "{0:X4}", ( typeValue as StringValue ).Value );
				deviceRev = string.Format( "{0:X2}", uint.Parse( ( revValue as StringValue ).Value ) );
				deviceID = string.Format( "{0:X6}", uint.Parse( ( idValue as StringValue ).Value ) );
				return true;
			}

			deviceType = string.Empty;
			deviceRev = string.Empty;
			deviceID = string.Empty;
			return false;
		}
	}
}
