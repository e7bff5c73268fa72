/*
 * Response carrying one byte array plus three strings, one for each flow parameter set, all
 * required when deserializing. The constructor assigns its arguments in order: data, calc, UI,
 * transmitter.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Dyf.Fcw.Datatypes.Messages
{
    [DataContract]
    public class WriteBinaryFileResponseMessage : FcwResponseMessage
    {
        [DataMember(IsRequired = true)] 
        public byte[] Data { get; set; }
        [DataMember(IsRequired = true)]
        public string FlowParamCalcData { get; set; }
        [DataMember(IsRequired = true)]
        public string FlowParamUIData { get; set; }
        [DataMember(IsRequired = true)]
        public string FlowParamXmtrData { get; set; }

        /// <summary>
        /// Nothing is checked or copied; the caller's array reference is stored, so later changes
        /// to that array show through Data.
        /// </summary>
        public WriteBinaryFileResponseMessage(byte[] data, string calcData, string UIData, string xmtrData)
        {
            this.Data = data;
            FlowParamCalcData = calcData;
            FlowParamUIData = UIData;
            FlowParamXmtrData = xmtrData;
        }
    }
}
