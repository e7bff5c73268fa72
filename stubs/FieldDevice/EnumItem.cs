// Stands in for the field device: one entry of the enumeration of a parameter (value and its text), as the device
// holds it for GetEnumList.
namespace FieldDevice
{
    public class EnumItem
    {
        public EnumItem(uint value, string text)
        {
            Value = value;
            Text = text;
        }

        public uint Value { get; private set; }

        public string Text { get; private set; }
    }
}
