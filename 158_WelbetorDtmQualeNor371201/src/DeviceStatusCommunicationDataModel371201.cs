namespace Welbetor.Dtm.QualeNor._371201
{
	/// <summary>
	/// Device Status Communication item list
	/// </summary>
	public class DeviceStatusCommunicationDataModel371201: DeviceStatusCommunicationDataModel
	{
		/// <summary>
		/// The deviceDataModel argument is never read or stored here; setting
		/// IsAssignedDeviceVariables keeps the page from assigning the variables itself.
		/// </summary>
		public DeviceStatusCommunicationDataModel371201(DeviceStatusDataModel deviceDataModel)
		{
			// Variable communication must not set in DeviceStatusPage.xaml.cs.
			this.IsAssignedDeviceVariables = true;
		}
	}
}
