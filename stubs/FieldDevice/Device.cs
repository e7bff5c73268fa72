// Stands in for the field device: its parameter memory and its FF/ISA100 face. A parameter is addressed by block tag,
// parameter name and element name ("" for the whole parameter) or, for ISA100 and FF index access, by index and
// subindex. A parameter exists once a test or the frame stand-in has defined it; a read returns the bytes last stored,
// a write stores new bytes. Refused as a real device refuses: an unknown parameter, any write while the device is
// write protected, a write to a read-only parameter, a write of another length than the parameter has. A parameter
// can be the device's memory read (DefineMemoryRead): a write of an address and a length fills it with the memory;
// or a record parameter (DefineRecords): it holds one value for each selection that its selector parameters make.
namespace FieldDevice
{
    using System.Collections.Generic;
    using System.Linq;

    public enum DeviceStatus
    {
        Ok = 0,
        UnknownParameter,
        WriteProtected,
        ReadOnlyParameter,
        WrongLength,
    }

    public partial class Device
    {
        private class Parameter
        {
            public byte[] Value;
            public bool Writable;
        }

        private readonly object sync = new object();
        private readonly Dictionary<string, Parameter> named = new Dictionary<string, Parameter>();
        private readonly Dictionary<uint, Parameter> indexed = new Dictionary<uint, Parameter>();
        private readonly Dictionary<string, List<EnumItem>> enumLists = new Dictionary<string, List<EnumItem>>();

        /// <summary>
        /// Device tag: the FF physical device tag, or the HART tag (at most 8 characters, commands 13/18).
        /// </summary>
        public string Tag { get; set; } = "";

        /// <summary>
        /// Hardware write protection: every write is refused while it is set.
        /// </summary>
        public bool WriteProtected { get; set; }

        private static string Key(string blockTag, string paraName, string elemName)
        {
            return (blockTag ?? "") + "\n" + (paraName ?? "") + "\n" + (elemName ?? "");
        }

        private static uint Key(ushort index, ushort subindex)
        {
            return ((uint)index << 16) | subindex;
        }

        public void Define(string blockTag, string paraName, string elemName, byte[] value, bool writable = true)
        {
            lock (sync)
                named[Key(blockTag, paraName, elemName)] = new Parameter { Value = value.ToArray(), Writable = writable };
        }

        public void Define(ushort index, ushort subindex, byte[] value, bool writable = true)
        {
            lock (sync)
                indexed[Key(index, subindex)] = new Parameter { Value = value.ToArray(), Writable = writable };
        }

        public DeviceStatus Read(string blockTag, string paraName, string elemName, out byte[] value)
        {
            lock (sync)
            {
                Parameter parameter;
                named.TryGetValue(Selected(Key(blockTag, paraName, elemName)), out parameter);
                return Read(parameter, out value);
            }
        }

        public DeviceStatus Write(string blockTag, string paraName, string elemName, byte[] value)
        {
            lock (sync)
            {
                Parameter parameter;
                named.TryGetValue(Selected(Key(blockTag, paraName, elemName)), out parameter);
                DeviceStatus status = Write(parameter, value);
                int dataOffset;
                if (status == DeviceStatus.Ok && memoryReads.TryGetValue(Key(blockTag, paraName, elemName), out dataOffset))
                    FillMemoryRead(parameter.Value, dataOffset);
                return status;
            }
        }

        private readonly Dictionary<string, int> memoryReads = new Dictionary<string, int>();

        /// <summary>
        /// The device's internal memory by address, read through a memory read parameter.
        /// </summary>
        public Dictionary<uint, byte> Memory { get; } = new Dictionary<uint, byte>();

        /// <summary>
        /// Makes a defined parameter the device's memory read: a write of the address (4 bytes, most significant
        /// first) and the length (1 byte) leaves that many bytes of Memory from the address (0 where nothing is
        /// stored) in the parameter at dataOffset, for the following read.
        /// </summary>
        public void DefineMemoryRead(string blockTag, string paraName, string elemName, int dataOffset)
        {
            lock (sync)
                memoryReads[Key(blockTag, paraName, elemName)] = dataOffset;
        }

        private void FillMemoryRead(byte[] value, int dataOffset)
        {
            if (value.Length < 5)
                return;
            uint address = (uint)(value[0] << 24 | value[1] << 16 | value[2] << 8 | value[3]);
            for (int i = 0; i < value[4] && dataOffset + i < value.Length; i++)
            {
                byte b;
                Memory.TryGetValue(address + (uint)i, out b);
                value[dataOffset + i] = b;
            }
        }

        private readonly Dictionary<string, string[]> recordSelectors = new Dictionary<string, string[]>();

        /// <summary>
        /// Makes a defined parameter a record parameter: the device holds one value of it for each selection, the
        /// values of the selector's elements as last written; a read or write goes to the value selected (one not
        /// written yet reads as the parameter was defined).
        /// </summary>
        public void DefineRecords(string blockTag, string paraName, string elemName, string selectorBlockTag, string selectorParaName, params string[] selectorElemNames)
        {
            lock (sync)
                recordSelectors[Key(blockTag, paraName, elemName)] = selectorElemNames.Select(e => Key(selectorBlockTag, selectorParaName, e)).ToArray();
        }

        private string Selected(string key)
        {
            string[] selectors;
            Parameter parameter;
            if (!recordSelectors.TryGetValue(key, out selectors) || !named.TryGetValue(key, out parameter))
                return key;
            string selected = key + "\n" + string.Join("/", selectors.Select(s => named.ContainsKey(s) ? System.BitConverter.ToString(named[s].Value) : ""));
            if (!named.ContainsKey(selected))
                named[selected] = new Parameter { Value = parameter.Value.ToArray(), Writable = parameter.Writable };
            return selected;
        }

        public DeviceStatus Read(ushort index, ushort subindex, out byte[] value)
        {
            lock (sync)
            {
                Parameter parameter;
                indexed.TryGetValue(Key(index, subindex), out parameter);
                return Read(parameter, out value);
            }
        }

        public DeviceStatus Write(ushort index, ushort subindex, byte[] value)
        {
            lock (sync)
            {
                Parameter parameter;
                indexed.TryGetValue(Key(index, subindex), out parameter);
                return Write(parameter, value);
            }
        }

        private static DeviceStatus Read(Parameter parameter, out byte[] value)
        {
            value = null;
            if (parameter == null)
                return DeviceStatus.UnknownParameter;
            value = parameter.Value.ToArray();
            return DeviceStatus.Ok;
        }

        private DeviceStatus Write(Parameter parameter, byte[] value)
        {
            if (parameter == null)
                return DeviceStatus.UnknownParameter;
            if (WriteProtected)
                return DeviceStatus.WriteProtected;
            if (!parameter.Writable)
                return DeviceStatus.ReadOnlyParameter;
            if (value == null || value.Length != parameter.Value.Length)
                return DeviceStatus.WrongLength;
            parameter.Value = value.ToArray();
            return DeviceStatus.Ok;
        }

        /// <summary>
        /// Loads the enumeration (values and texts) of a parameter.
        /// </summary>
        public void SetEnumList(string blockTag, string paraName, string elemName, IEnumerable<EnumItem> items)
        {
            lock (sync)
                enumLists[Key(blockTag, paraName, elemName)] = items.ToList();
        }

        /// <summary>
        /// The enumeration of a parameter; UnknownParameter (and null) when none was loaded for it.
        /// </summary>
        public DeviceStatus GetEnumList(string blockTag, string paraName, string elemName, out List<EnumItem> items)
        {
            lock (sync)
            {
                List<EnumItem> list;
                enumLists.TryGetValue(Key(blockTag, paraName, elemName), out list);
                items = list == null ? null : list.ToList();
                return list == null ? DeviceStatus.UnknownParameter : DeviceStatus.Ok;
            }
        }
    }
}
