// Stand-in for the FDT 2 standard library type Fdt.Frame.AuditTrail.ParameterDescription: a parameter as the audit trail shows it: its name, its value as text and its unit.
using System.Runtime.Serialization;

namespace Fdt.Frame.AuditTrail
{
    [DataContract]
    public class ParameterDescription
    {
        public ParameterDescription(string name, string value, string unit)
        {
            Name = name;
            Value = value;
            Unit = unit;
        }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Value { get; set; }

        [DataMember]
        public string Unit { get; set; }
    }
}
