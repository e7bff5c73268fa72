/*
 * Request for the primary device code, carrying a CultureInfo. The constructor stores it without a
 * null check, and the member is required on the wire.
 */
using System.Runtime.Serialization;
using Welbetor.IA.Fcw.Datatypes.Messages;
using System.Globalization;

namespace Welbetor.IA.ExpandFcw.Datatypes.Messages
{
    [DataContract]
    public class GetPrimaryDeviceCodeRequestMessage : FcwRequestMessage
    {
        [DataMember(IsRequired = true)]
        public CultureInfo CultureInfo { get; set; }

        public GetPrimaryDeviceCodeRequestMessage(CultureInfo cultureInfo)
        {
            CultureInfo = cultureInfo;
        }
    }
}
