// Stands in for the old frame's module host: the service parameters of the EJX (FF) transmitter on its line, as the
// service panels of parts 093 and 108 (ServiceCommonUtils.BaseDeviceReader) read them: block mode and test keys,
// device type 12 (EJX (FF)) and revision, the memory read parameter TEST_4 (address, length and key, then the data
// from byte 7) over a device memory, the history records (TEST_KEY3/TEST_KEY2, one for each selection that TEST_KEY1
// makes), the device information (with the special order id and the software description that 093's general read
// names) and the memory words that the panels show.
namespace ModuleHost
{
    using System;
    using System.Linq;
    using System.Text;
    using FieldDevice;

    public static class FFDevice
    {
        public static void Setup(Device device)
        {
            device.Define("STB", "MODE_BLK", "TARGET", new byte[] { 8 });
            device.Define("STB", "TEST_1", "", new byte[2]);
            device.Define("STB", "TEST_KEY1", "1", new byte[2]);
            device.Define("STB", "TEST_KEY1", "2", new byte[2]);
            device.Define("RS", "DEV_TYPE", "", new byte[] { 0, 12 });
            device.Define("RS", "DEV_REV", "", new byte[] { 3, 0, 0, 0 });
            device.Define("STB", "TEST_4", "", new byte[39]);
            device.DefineMemoryRead("STB", "TEST_4", "", 7);
            device.Define("MIB", "PD_TAG", "", Text("PT-101", 32));
            device.Define("STB", "SENSOR_SN", "", Text("S5W123456", 32));
            // Manufacture date: 7 bytes, low byte first (ms, min, hour, day, month, year after 2000 as the panel reads
            // it): 15 June 2024, 12:00.
            device.Define("STB", "MANUFAC_DATE", "", new byte[] { 0, 0, 0, 12, 15, 6, 24 });
            device.Define("RS", "SOFT_REV", "", Text("R3.02", 32));
            device.Define("STB", "SPECIAL_ORDER_ID", "", Text("SO-0001", 32));
            device.Define("RS", "SOFT_DESC", "", Text("Standard", 32));
            // The history records: TEST_KEY3/TEST_KEY2 give the record that TEST_KEY1 (elements 1 and 2) selects.
            device.Define("STB", "TEST_KEY3", "", new byte[100]);
            device.Define("STB", "TEST_KEY2", "", new byte[100]);
            device.DefineRecords("STB", "TEST_KEY3", "", "STB", "TEST_KEY1", "1", "2");
            device.DefineRecords("STB", "TEST_KEY2", "", "STB", "TEST_KEY1", "1", "2");
            // Memory: the DP and SP maximum ranges (floats, low byte first as the panel reads them) and the
            // oscillation counters.
            Store(device, 0x20010C4, BitConverter.GetBytes(100f));
            Store(device, 0x20010C4 + 16, BitConverter.GetBytes(16000f));
            Store(device, 0x40012C, new byte[] { 3, 0, 1, 0, 0, 0, 2, 0 });
            Store(device, 0x1A20, new byte[] { 0x12, 0x34, 0x56, 0x78 });
        }

        private static void Store(Device device, uint address, byte[] bytes)
        {
            for (int i = 0; i < bytes.Length; i++)
                device.Memory[address + (uint)i] = bytes[i];
        }

        private static byte[] Text(string text, int length)
        {
            return Encoding.ASCII.GetBytes(text).Concat(new byte[length]).Take(length).ToArray();
        }
    }
}
