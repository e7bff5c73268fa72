/*
 * Sensor type entry with an ID and a name. The parameterless constructor leaves TypeName null, and
 * ToString returns TypeName, so such an entry converts to a null string.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.ExpandFcw.Datatypes.PrimaryDeviceAndPipeSetup
{
    [DataContract]
    public class SensorTypeCode
    {
        [DataMember]
        public int ID { get; set; }
        
        [DataMember]
        public string TypeName { get; set; }

        public SensorTypeCode()
        {
        }

        public SensorTypeCode(int id, string typeName)
        {
            ID = id;
            TypeName = typeName;
        }

        public override string ToString()
        {
            return TypeName;
        }
    }
}
