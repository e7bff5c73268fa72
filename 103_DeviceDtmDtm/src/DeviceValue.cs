/*
 * Holds a count alongside a result buffer preallocated at 256 bytes.
 */
namespace DeviceDtm.Dtm
{
    public class DeviceValue
    {
        public DeviceValue()
        {
            Result = new byte[256];
        }

        public int Count { get; set; }
        public byte[] Result { get; set; } 
    }
}
