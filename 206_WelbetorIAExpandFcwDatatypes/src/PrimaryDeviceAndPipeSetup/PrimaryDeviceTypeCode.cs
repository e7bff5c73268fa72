/*
 * Code entry for a primary device type, holding an ID, a sub code and its name, a description and
 * its sensor type codes. The parameterless constructor leaves every member at its default,
 * including a null SensorTypeCollection. The full constructor wraps the given list.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Welbetor.IA.ExpandFcw.Datatypes.PrimaryDeviceAndPipeSetup
{
    [KnownType(typeof(SensorTypeCode))]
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

        [DataMember]
        public ReadOnlyCollection<SensorTypeCode> SensorTypeCollection { get; set; }

        public PrimaryDeviceTypeCode()
        {
        }

        public PrimaryDeviceTypeCode(int id, string subCodeName, int subCode, string description, IList<SensorTypeCode> sensorTypeCollection)
        {
            ID = id;
            SubCodeName = subCodeName;
            SubCode = subCode;
            Description = description;
            // ReadOnlyCollection wraps the list rather than copying it, so later changes the
            // caller makes to the list show through. A null list throws ArgumentNullException.
            SensorTypeCollection = new ReadOnlyCollection<SensorTypeCode>(sensorTypeCollection);
        }

        /// <summary>
        /// String conversion shows the description; after the parameterless constructor this is
        /// null.
        /// </summary>
        public override string ToString()
        {
            return Description;
        }
    }
}
