/*
 * Request with no fields of its own beyond those it inherits from VerificationToolRequestMessage.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.VerificationTool.Datatypes.Messages
{
	[DataContract]
	public class GetDeviceTypeInfoFromBLRequestMessage : VerificationToolRequestMessage
	{
		public GetDeviceTypeInfoFromBLRequestMessage()
		{

		}
	}

	
}
