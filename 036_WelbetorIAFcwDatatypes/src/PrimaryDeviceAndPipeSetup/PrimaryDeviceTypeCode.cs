/*
 * Serializable code record made of an ID, a subcode name, a subcode and a description.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.Datatypes.PrimaryDeviceAndPipeSetup
{
    [DataContract]
    public class PrimaryDeviceTypeCode
    {
        [DataMember]
        public int ID { get; set; }
        [DataMember]
        public string SubCodeName { get; set; }
        [DataMember]
        public int SubCode { get; set; }
        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// The parameterless constructor allows an empty record whose properties are filled
        /// afterwards.
        /// </summary>
        public PrimaryDeviceTypeCode()
        { }
        public PrimaryDeviceTypeCode(int id, string subCodeName, int subCode, string description)
        {
            ID = id;
            SubCodeName = subCodeName;
            SubCode = subCode;
            Description = description;
        }
        /// <summary>
        /// Returns Description, so list controls and string formatting show it; a null Description
        /// yields null.
        /// </summary>
        public override string ToString()
        {
            return Description;
        }
    }
}
