/*
 * Response returning a DeviceTypeInfo in TypeInfo; the KnownType attribute lets the data contract
 * serializer accept DeviceInfo instances within the serialized graph.
 */
using System.Runtime.Serialization;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.VerificationTool.Datatypes.Messages;
using Welbetor.IA.Device.AdvFunc.Datatypes;

namespace Welbetor.IA.VerificationTool.Datatypes.Messages
{
	[DataContract]
	[KnownType(typeof(DeviceInfo))]
	public class GetDeviceTypeInfoFromBLResponseMessage : VerificationToolResponseMessage
	{
		[DataMember]
		public DeviceTypeInfo TypeInfo { get; set; }
	}
}
