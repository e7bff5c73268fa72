// Stands in for the field device: its HART face. Hart() takes a command number and the request data bytes and
// gives the response code and the response data bytes (without the device status byte), as a HART slave answers.
// The universal commands 0, 1, 2, 3, 6, 11, 12, 13, 15, 16, 17, 18, 19, 20 and 22 and the common-practice command 40
// (enter/exit fixed current mode, refused while write protected) and 50, 60 and 66 (dynamic variable assignments,
// analog channels: channel 1 is the loop current, channel n follows dynamic variable n over the range, each can be
// fixed, a NaN level frees it) are served from the memory below. A device family's own commands (FamilyCommands)
// are answered from the device's state by the handler that the family's setup gives.
// Device-specific setting commands (SettingCommands) are accepted and answered with their request. Any other command
// is served from a generic memory of responses keyed by command number and request bytes, which a test or the frame
// stand-in loads with SetHartData; a device-specific write command that WriteReadPairs pairs with a read command
// stores its request (two-byte parameter id followed by the value) as the answer of that read command to the same id.
// Parameters of such a pair can be records (DefineHartRecords): one value for each value of a selector parameter.
// The device-specific memory read (MemoryReadCommand, 238 on this maker's devices) answers from Memory.
// Floats are IEEE 754, most significant byte first; tag, descriptor and message are packed ASCII.
namespace FieldDevice
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    public partial class Device
    {
        public const int Success = 0;
        public const int InvalidSelection = 2;
        public const int TooFewDataBytes = 5;
        public const int InWriteProtectMode = 7;
        public const int CommandNotImplemented = 64;

        /// <summary>
        /// Returned by Hart() when the device gives no reply (command 11 with another tag).
        /// </summary>
        public const int NoReply = -1;

        /// <summary>
        /// Write/read pairs of the AXG verification tool (parts 010, 192): the parameter ids that the write command
        /// sends are the ones the read command reads.
        /// </summary>
        public static readonly IReadOnlyDictionary<int, int> VerificationToolPairs = new Dictionary<int, int>
        {
            { 170, 128 }, { 171, 129 }, { 178, 136 }, { 182, 140 }, { 215, 200 }, { 216, 201 }, { 224, 209 },
        };

        /// <summary>
        /// Write/read pairs of the SELVATRA advanced functions (part 195).
        /// </summary>
        public static readonly IReadOnlyDictionary<int, int> SelvatraPairs = new Dictionary<int, int>
        {
            { 131, 130 }, { 141, 140 }, { 143, 142 }, { 155, 154 },
        };

        private readonly Dictionary<string, byte[]> hartData = new Dictionary<string, byte[]>();

        /// <summary>
        /// Device-specific write command -> read command whose answer it sets. The command sets differ between
        /// device families (155 is a write on one, a read on another), so a device takes the pairs of its family.
        /// </summary>
        public Dictionary<int, int> WriteReadPairs { get; } = new Dictionary<int, int>();

        public ushort ManufacturerId { get; set; }
        public ushort DeviceType { get; set; }
        public byte UniversalRevision { get; set; } = 7;
        public byte DeviceRevision { get; set; }
        public byte SoftwareRevision { get; set; }
        public byte HardwareRevision { get; set; }
        public byte PhysicalSignaling { get; set; }
        public byte Flags { get; set; }
        public uint DeviceId { get; set; }
        public byte Preambles { get; set; } = 5;
        public byte MaxDeviceVariables { get; set; } = 4;
        public ushort ConfigChangeCounter { get; set; }
        public byte ExtendedStatus { get; set; }

        /// <summary>
        /// The field device status byte that goes with every reply (bit 6 configuration changed, bit 4 more status
        /// available and so on).
        /// </summary>
        public byte FieldDeviceStatus { get; set; }
        public ushort PrivateLabelDistributor { get; set; }
        public byte DeviceProfile { get; set; } = 1;

        public byte PollingAddress { get; set; }
        public byte LoopCurrentMode { get; set; } = 1;

        public HartVariable PV { get; } = new HartVariable();
        public HartVariable SV { get; } = new HartVariable();
        public HartVariable TV { get; } = new HartVariable();
        public HartVariable QV { get; } = new HartVariable();

        public byte AlarmSelect { get; set; }
        public byte TransferFunction { get; set; }
        public byte RangeUnit { get; set; }
        public float UpperRange { get; set; } = 100;
        public float LowerRange { get; set; }
        public float Damping { get; set; }
        public byte AnalogChannelFlags { get; set; }
        public uint FinalAssemblyNumber { get; set; }

        /// <summary>
        /// Loop current in mA fixed by command 40 (loop test); 0 when the device is not in fixed current mode.
        /// </summary>
        public float FixedCurrent { get; set; }

        public string Message { get; set; } = "";
        public string Descriptor { get; set; } = "";
        public string LongTag { get; set; } = "";

        /// <summary>
        /// Day, month, year - 1900.
        /// </summary>
        public byte[] Date { get; set; } = new byte[3];

        /// <summary>
        /// Device-specific commands that set something in the device (a loop test output, say) and answer with their
        /// request data, by command number and request length; refused while write protected. The last request of
        /// each is in LastRequest.
        /// </summary>
        public Dictionary<int, int> SettingCommands { get; } = new Dictionary<int, int>();

        public Dictionary<int, byte[]> LastRequest { get; } = new Dictionary<int, byte[]>();

        /// <summary>
        /// Device-specific commands of the device's family, by number: the handler takes the request and gives the
        /// answer, from the device's state.
        /// </summary>
        public Dictionary<int, Func<byte[], byte[]>> FamilyCommands { get; } = new Dictionary<int, Func<byte[], byte[]>>();

        /// <summary>
        /// The device variable numbers of PV, SV, TV and QV (command 50).
        /// </summary>
        public byte[] DynamicVariableAssignments { get; set; } = { 0, 1, 2, 3 };

        /// <summary>
        /// Analog channels above 1 fixed by command 66, by channel number, in mA (channel 1 is FixedCurrent).
        /// </summary>
        public Dictionary<byte, float> FixedChannels { get; } = new Dictionary<byte, float>();

        /// <summary>
        /// The device-specific command that reads Memory (0: none): the request is a three-byte address (most
        /// significant first) and a length; the answer echoes both and gives that many bytes of Memory from the
        /// address (0 where nothing is stored).
        /// </summary>
        public int MemoryReadCommand { get; set; } = 238;

        /// <summary>
        /// The setting commands of the DYF pulse/status loop test (part 077): 180 pulse output value (float), 181
        /// status output (1 byte), 162 end of the loop test (no data).
        /// </summary>
        public static readonly IReadOnlyDictionary<int, int> DyfLoopTestCommands = new Dictionary<int, int>
        {
            { 180, 4 }, { 181, 1 }, { 162, 0 },
        };

        public void UsePairs(IReadOnlyDictionary<int, int> pairs)
        {
            foreach (var pair in pairs)
                WriteReadPairs[pair.Key] = pair.Value;
        }

        /// <summary>
        /// Loads the answer of a command to a request (for a command read by parameter id, the request is the
        /// two-byte id and the answer is the id followed by the value).
        /// </summary>
        public void SetHartData(int command, byte[] request, byte[] response)
        {
            lock (sync)
                hartData[HartKey(command, request)] = response.ToArray();
        }

        private static string HartKey(int command, byte[] request)
        {
            return command + ":" + BitConverter.ToString(request ?? new byte[0]);
        }

        private readonly Dictionary<string, string> hartRecordSelectors = new Dictionary<string, string>();

        /// <summary>
        /// Makes parameters of a write/read pair records, as DefineRecords does for FF parameters: the device holds one
        /// value of each for every value of the selector parameter as last written; a read or write goes to the value
        /// selected (one not written yet reads as the parameter was loaded). The parameters are given by their two-byte ids.
        /// </summary>
        public void DefineHartRecords(int readCommand, byte[] selector, params byte[][] parameters)
        {
            lock (sync)
                foreach (var parameter in parameters)
                    hartRecordSelectors[HartKey(readCommand, parameter)] = HartKey(readCommand, selector);
        }

        private string SelectedHart(string key)
        {
            string selector;
            byte[] value;
            if (!hartRecordSelectors.TryGetValue(key, out selector) || !hartData.TryGetValue(key, out value))
                return key;
            string selected = key + "\n" + (hartData.ContainsKey(selector) ? BitConverter.ToString(hartData[selector]) : "");
            if (!hartData.ContainsKey(selected))
                hartData[selected] = value.ToArray();
            return selected;
        }

        public int Hart(int command, byte[] request, out byte[] data)
        {
            request = request ?? new byte[0];
            data = null;
            lock (sync)
            {
                var response = new List<byte>();
                int code = Hart(command, request, response);
                if (code == Success)
                    data = response.ToArray();
                return code;
            }
        }

        private int Hart(int command, byte[] request, List<byte> r)
        {
            switch (command)
            {
                case 0:
                    Identity(r);
                    return Success;
                case 1:
                    r.Add(PV.Unit);
                    Put(r, PV.Value);
                    return Success;
                case 2:
                    Put(r, LoopCurrent());
                    Put(r, PercentOfRange());
                    return Success;
                case 3:
                    Put(r, LoopCurrent());
                    foreach (var v in new[] { PV, SV, TV, QV })
                    {
                        r.Add(v.Unit);
                        Put(r, v.Value);
                    }
                    return Success;
                case 6:
                    if (request.Length < 1)
                        return TooFewDataBytes;
                    if (WriteProtected)
                        return InWriteProtectMode;
                    if (request[0] > 63)
                        return InvalidSelection;
                    PollingAddress = request[0];
                    LoopCurrentMode = request.Length > 1 ? request[1] : (byte)(request[0] == 0 ? 1 : 0);
                    ConfigChangeCounter++;
                    r.Add(PollingAddress);
                    r.Add(LoopCurrentMode);
                    return Success;
                case 11:
                    if (request.Length < 6 || !request.Take(6).SequenceEqual(Pack(Tag, 8)))
                        return NoReply;
                    Identity(r);
                    return Success;
                case 12:
                    r.AddRange(Pack(Message, 32));
                    return Success;
                case 13:
                    r.AddRange(Pack(Tag, 8));
                    r.AddRange(Pack(Descriptor, 16));
                    r.AddRange(Date);
                    return Success;
                case 15:
                    r.Add(AlarmSelect);
                    r.Add(TransferFunction);
                    r.Add(RangeUnit);
                    Put(r, UpperRange);
                    Put(r, LowerRange);
                    Put(r, Damping);
                    r.Add((byte)(WriteProtected ? 1 : 0));
                    r.Add((byte)PrivateLabelDistributor);
                    r.Add(AnalogChannelFlags);
                    return Success;
                case 16:
                    Put24(r, FinalAssemblyNumber);
                    return Success;
                case 17:
                    return Store(request, 24, r, () => Message = Unpack(request, 24));
                case 18:
                    return Store(request, 21, r, () =>
                    {
                        Tag = Unpack(request, 6);
                        Descriptor = Unpack(request.Skip(6).ToArray(), 12);
                        Date = request.Skip(18).Take(3).ToArray();
                    });
                case 19:
                    return Store(request, 3, r, () => FinalAssemblyNumber = (uint)(request[0] << 16 | request[1] << 8 | request[2]));
                case 40:
                    if (request.Length < 4)
                        return TooFewDataBytes;
                    if (WriteProtected)
                        return InWriteProtectMode;
                    FixedCurrent = BitConverter.ToSingle(request.Take(4).Reverse().ToArray(), 0);
                    Put(r, FixedCurrent);
                    return Success;
                case 50:
                    r.AddRange(DynamicVariableAssignments);
                    return Success;
                case 60:
                    if (request.Length < 1)
                        return TooFewDataBytes;
                    if (request[0] < 1 || request[0] > 4)
                        return InvalidSelection;
                    r.Add(request[0]);
                    r.Add(39);
                    Put(r, ChannelLevel(request[0]));
                    Put(r, PercentOfRange(new[] { PV, SV, TV, QV }[request[0] - 1]));
                    return Success;
                case 66:
                    if (request.Length < 6)
                        return TooFewDataBytes;
                    if (WriteProtected)
                        return InWriteProtectMode;
                    if (request[0] < 1 || request[0] > 4)
                        return InvalidSelection;
                    float level = BitConverter.ToSingle(request.Skip(2).Take(4).Reverse().ToArray(), 0);
                    if (request[0] == 1)
                        FixedCurrent = float.IsNaN(level) ? 0 : level;
                    else if (float.IsNaN(level))
                        FixedChannels.Remove(request[0]);
                    else
                        FixedChannels[request[0]] = level;
                    r.AddRange(request.Take(6));
                    return Success;
                case 20:
                    var longTag = Encoding.GetEncoding(28591).GetBytes(LongTag);
                    r.AddRange(longTag.Concat(new byte[32]).Take(32));
                    return Success;
                case 22:
                    return Store(request, 32, r, () => LongTag = Encoding.GetEncoding(28591).GetString(request, 0, 32).TrimEnd('\0'));
            }

            int serviceCode;
            if (ServiceCommand(command, request, r, out serviceCode))
                return serviceCode;
            Func<byte[], byte[]> family;
            if (FamilyCommands.TryGetValue(command, out family))
            {
                r.AddRange(family(request));
                return Success;
            }

            byte[] stored;
            int read;
            int settingLength;
            if (SettingCommands.TryGetValue(command, out settingLength))
            {
                if (request.Length < settingLength)
                    return TooFewDataBytes;
                if (WriteProtected)
                    return InWriteProtectMode;
                LastRequest[command] = request.Take(settingLength).ToArray();
                r.AddRange(LastRequest[command]);
                return Success;
            }

            if (WriteReadPairs.TryGetValue(command, out read))
            {
                if (WriteProtected)
                    return InWriteProtectMode;
                if (request.Length <= 2)
                    return TooFewDataBytes;
                string key = SelectedHart(HartKey(read, request.Take(2).ToArray()));
                if (!hartData.TryGetValue(key, out stored))
                    return InvalidSelection;
                if (request.Length < stored.Length)
                    return TooFewDataBytes;
                hartData[key] = request.Take(stored.Length).ToArray();
                ConfigChangeCounter++;
                r.AddRange(hartData[key]);
                return Success;
            }

            if (WriteReadPairs.ContainsValue(command))
            {
                if (request.Length < 2)
                    return TooFewDataBytes;
                if (!hartData.TryGetValue(SelectedHart(HartKey(command, request.Take(2).ToArray())), out stored))
                    return InvalidSelection;
                r.AddRange(stored);
                return Success;
            }

            if (command == MemoryReadCommand && command != 0 && !hartData.ContainsKey(HartKey(command, request)))
            {
                if (request.Length < 4)
                    return TooFewDataBytes;
                r.AddRange(request.Take(4));
                uint address = (uint)(request[0] << 16 | request[1] << 8 | request[2]);
                for (uint i = 0; i < request[3]; i++)
                {
                    byte b;
                    Memory.TryGetValue(address + i, out b);
                    r.Add(b);
                }
                return Success;
            }

            if (!hartData.TryGetValue(HartKey(command, request), out stored))
                return CommandNotImplemented;
            r.AddRange(stored);
            return Success;
        }

        private int Store(byte[] request, int length, List<byte> r, Action store)
        {
            if (WriteProtected)
                return InWriteProtectMode;
            if (request.Length < length)
                return TooFewDataBytes;
            store();
            ConfigChangeCounter++;
            r.AddRange(request.Take(length));
            return Success;
        }

        private void Identity(List<byte> r)
        {
            r.Add(254);
            if (UniversalRevision >= 7)
            {
                r.Add((byte)(DeviceType >> 8));
                r.Add((byte)DeviceType);
            }
            else
            {
                r.Add((byte)ManufacturerId);
                r.Add((byte)DeviceType);
            }
            r.Add(Preambles);
            r.Add(UniversalRevision);
            r.Add(DeviceRevision);
            r.Add(SoftwareRevision);
            r.Add((byte)(HardwareRevision << 3 | PhysicalSignaling & 0x07));
            r.Add(Flags);
            Put24(r, DeviceId);
            if (UniversalRevision < 6)
                return;
            r.Add(Preambles);
            r.Add(MaxDeviceVariables);
            r.Add((byte)(ConfigChangeCounter >> 8));
            r.Add((byte)ConfigChangeCounter);
            r.Add(ExtendedStatus);
            if (UniversalRevision < 7)
                return;
            r.Add((byte)(ManufacturerId >> 8));
            r.Add((byte)ManufacturerId);
            r.Add((byte)(PrivateLabelDistributor >> 8));
            r.Add((byte)PrivateLabelDistributor);
            r.Add(DeviceProfile);
        }

        public float PercentOfRange()
        {
            return PercentOfRange(PV);
        }

        private float PercentOfRange(HartVariable variable)
        {
            return (variable.Value - LowerRange) / (UpperRange - LowerRange) * 100f;
        }

        /// <summary>
        /// Analog channel n in mA: channel 1 is the loop current, another its fixed level or 4-20 mA over the range
        /// of dynamic variable n.
        /// </summary>
        public float ChannelLevel(byte channel)
        {
            float level;
            if (channel == 1)
                return LoopCurrent();
            return FixedChannels.TryGetValue(channel, out level) ? level : 4f + 16f * PercentOfRange(new[] { PV, SV, TV, QV }[channel - 1]) / 100f;
        }

        /// <summary>
        /// 4-20 mA over the range; parked at 4 mA when loop current signaling is off (multidrop); the fixed current
        /// while command 40 holds one.
        /// </summary>
        public float LoopCurrent()
        {
            if (FixedCurrent != 0)
                return FixedCurrent;
            return LoopCurrentMode == 0 ? 4f : 4f + 16f * PercentOfRange() / 100f;
        }

        private static void Put(List<byte> r, float value)
        {
            r.AddRange(BitConverter.GetBytes(value).Reverse());
        }

        private static void Put24(List<byte> r, uint value)
        {
            r.Add((byte)(value >> 16));
            r.Add((byte)(value >> 8));
            r.Add((byte)value);
        }

        /// <summary>
        /// Packed ASCII: the text padded with spaces to chars characters, six bits each, four characters in three bytes.
        /// </summary>
        public static byte[] Pack(string text, int chars)
        {
            string padded = (text ?? "").ToUpperInvariant().PadRight(chars).Substring(0, chars);
            var bytes = new byte[chars * 3 / 4];
            for (int i = 0; i < chars; i += 4)
            {
                int bits = 0;
                for (int j = 0; j < 4; j++)
                    bits = bits << 6 | (padded[i + j] & 0x3F);
                bytes[i / 4 * 3] = (byte)(bits >> 16);
                bytes[i / 4 * 3 + 1] = (byte)(bits >> 8);
                bytes[i / 4 * 3 + 2] = (byte)bits;
            }
            return bytes;
        }

        public static string Unpack(byte[] bytes, int length)
        {
            var text = new StringBuilder();
            for (int i = 0; i + 2 < length; i += 3)
            {
                int bits = bytes[i] << 16 | bytes[i + 1] << 8 | bytes[i + 2];
                for (int j = 18; j >= 0; j -= 6)
                {
                    int c = bits >> j & 0x3F;
                    text.Append((char)((c & 0x20) == 0 ? c | 0x40 : c));
                }
            }
            return text.ToString();
        }
    }
}
