/*
 * Sealed response returning a NewDeviceInfomationItems object and a success flag. The KnownType
 * attributes register the listed model types, such as DeviceInformationModel, with the data
 * contract serializer, so they can be serialized where a member's declared type does not name
 * them.
 */
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.Common.DataTypes.Verification;
using Welbetor.IA.Rcct.Common.DataTypes;
using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct.Dtm.Message.Verification.Response
{
	#region ReadDeviceInfoResponseMessage
	[DataContract]
	[KnownType(typeof(DeviceInformationModel))]
	[KnownType(typeof(EnhancedVerificationModel))]
	[KnownType(typeof(SensorConstantModel))]
	[KnownType(typeof(StandardVerificationModel))]
	[KnownType(typeof(NewDeviceInfomationItems))]
	public sealed class ReadDeviceInfoResponseMessage
		: AdvancedFunctionDtmResponseMessage
	{
		[DataMember]
		public NewDeviceInfomationItems DeviceInfoItems
		{
			get;
			private set;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="items"></param>
		public ReadDeviceInfoResponseMessage(NewDeviceInfomationItems items) : base()
		{
			this.DeviceInfoItems = items;
		}

		/// <summary>
		/// IsSuccessed is not set by the constructor, so it reads false until assigned.
		/// </summary>
		[DataMember]
		public bool IsSuccessed
		{
			get;
			set;
		}
	}
	#endregion
}
