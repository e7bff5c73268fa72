/*
 * Response with three required values: a device code, the selected mode as a plain int, and a flag
 * for a user-defined material. All three are value types, so an object built in code always has
 * each one set.
 */
using System.Runtime.Serialization;
using Welbetor.IA.Fcw.Datatypes.Messages;

namespace Welbetor.IA.ExpandFcw.Datatypes.Messages
{
    [DataContract]
    public class GetPrimaryDeviceCodeResponseMessage : FcwResponseMessage
    {
        [DataMember(IsRequired = true)]
        public int DeviceCode { get; set; }
        
        [DataMember(IsRequired = true)]
        public int SelectedMode { get; set; }
        
        [DataMember(IsRequired = true)]
        public bool IsUserDefinedMaterial { get; set; }

        /// <summary>
        /// Arguments follow the declaration order: code, mode, material flag.
        /// </summary>
        public GetPrimaryDeviceCodeResponseMessage(int deviceCode, int selectedMode, bool isUserDefinedMaterial)
        {
            DeviceCode = deviceCode;
            SelectedMode = selectedMode;
            IsUserDefinedMaterial = isUserDefinedMaterial;
        }
    }
}
