/*
 * Holds one name and value pair of device information, set once by the constructor and
 * serializable through both data contracts and binary serialization.
 */
using System;
using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct.Common.DataTypes.Verification
{
    [Serializable()]
    [DataContract]
    public class DeviceInformationModel
    {
        [DataMember]
        public string Name
        {
            get;
            private set;
        }

        [DataMember]
        public string Value
        {
            get;
            private set;
        }

        public DeviceInformationModel(string name, string value)
        {
            this.Name = name;
            this.Value = value;
        }
    }
}
