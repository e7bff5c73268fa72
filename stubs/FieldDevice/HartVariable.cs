// Stands in for the field device: one HART dynamic variable (PV, SV, TV or QV) of the device memory, a unit code
// and a value.
namespace FieldDevice
{
    public class HartVariable
    {
        public byte Unit { get; set; }

        public float Value { get; set; }
    }
}
