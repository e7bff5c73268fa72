// Stands in for the old frame's module host: the diagnosis upload of the EJX service panel (part 108,
// ServicePanel). The panel is a WPF page, which does not run here, so the host does what its upload worker does
// with the panel's own reader (SylaRia.EjxReader over CommInterface and the field device): factory mode on, the 51
// device information entries read in table order (device data, history records, memory words), factory mode off.
// It prints the decoded sections of the panel's report (its DecodeData: device information; run times, error records
// and time intervals through ServiceCommonUtils' Decoder over the records the panel takes from the upload; record
// counts, sensor error counts, ranges and maxima through the panel's OutputStringFormater) and each entry as read.
// The input, when given, holds device values, set before the upload (space separated, hex bytes): a parameter as
// BLOCK.PARAM[.ELEMENT]=hex (from the parameter's start), a history record as BLOCK.PARAM/KEY1/KEY2=hex (the record
// that the words KEY1 and KEY2 written to TEST_KEY1's elements 1 and 2 select), memory as @address=hex.
namespace ModuleHost
{
    using System;
    using System.Linq;
    using System.Windows.Forms;
    using FieldDevice;
    using ServiceCommonUtils;

    public class DiagnosisJob : ModuleJob
    {
        private const int NUM_OF_EJX_DEVINFO_PARAMETERS = 51;

        public override Control CreatePage()
        {
            FFDevice.Setup(Manager.Device);
            CommInterface.SetDevice(Manager.Device);
            return null;
        }

        public override void Start()
        {
            foreach (string value in (Input ?? "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                Give(value.Split('=')[0], Enumerable.Range(0, value.Split('=')[1].Length / 2).Select(n => Convert.ToByte(value.Split('=')[1].Substring(2 * n, 2), 16)).ToArray());
            var list = new ParameterInfoList();
            var reader = new SylaRia.EjxReader();
            reader.PopulateParamList(list);
            reader.InitFactoryMode();
            for (int index = 0; index < NUM_OF_EJX_DEVINFO_PARAMETERS; index++)
            {
                var commInfo = new BaseDeviceReader.CommDeviceInfo();
                reader.SetParameterData(ref commInfo, index);
                reader.ReadParameters(commInfo);
            }
            reader.ResetFactoryMode();
            // The decoded sections of the panel's report, through the panel's formatter (ServiceCommonUtils).
            var formater = new OutputStringFormater { ParameterList = list };
            Result.Add(reader.GetDeviceType() + " - Diagnosis Information");
            Result.Add("------------Device Information -----------------------------------------");
            Add(() => formater.UpdateBSTRDataString("PD Tag", "PD Tag"));
            Add(() => formater.UpdateBSTRDataString("Sensor Serial Number", "Sensor Serial Number"));
            Add(() => formater.UpdateDATEDataString("Manufacture Date", "Manufacture Date"));
            Add(() => formater.UpdateHEXorFLOATDecodeString("Soft rev", "Soft rev"));
            // The error records as the panel takes them from the upload (PrepareDecodeStruct: record point 0).
            var records = new ErrRec();
            var decoder = new Decoder();
            string text = string.Empty;
            Result.Add("------------Time Information--------------------------------------------");
            Add(() =>
            {
                records.runtime = Convert.ToUInt64(list.GetItemByID("Runtime").Value);
                records.runtimeErr = Convert.ToUInt64(list.GetItemByID("Runtime@Error(latest)").Value);
                for (int i = 0; i < 8; i++)
                {
                    records.errRecA[i] = Convert.ToUInt64(list.GetItemByID("ErrRec " + (i + 1) + "A").Value);
                    records.errRecB[i] = Convert.ToUInt64(list.GetItemByID("ErrRec " + (i + 1) + "B").Value);
                    records.interval[i] = Convert.ToInt32(list.GetItemByID("Interval " + (i + 1)).Value);
                }
                decoder.decodeData(0, records, ref text);
                text += "\r\n";
                decoder.decodeData(1, records, ref text);
                return text;
            });
            Result.Add("------------Error Record and Time Interval------------------------------");
            for (int i = 0; i < 8; i++)
            {
                records.reqRec = i;
                string interval = string.Empty, record = string.Empty;
                Result.Add(string.Format(i == 0 ? "Record {0:d} (latest):" : "Record {0:d}:", i + 1));
                if (decoder.decodeData(3, records, ref interval) == 0)
                    Result.Add(string.Format("  Time interval ({0}->{1:d}): {2:s}", i == 0 ? "now" : i.ToString(), i + 1, interval));
                if (decoder.decodeData(2, records, ref record) == 0)
                    Add(() => record);
            }
            Section("EEPROM Record Count", "Runtime Count", "RunTime", "ErrRec Count", "ErrRec ", "MaxMin Count", "Max/Min");
            Section("Sensor Error Count(RAM)", "Fc Unosc Count", "Fc Unosc", "Fr Unosc Count", "Fr Unosc", "Fc Outside Count", "Fc Outside", "Fr Outside Count", "Fr Outside");
            Section("Maximum Range", "DP Max Range", "DP Max Range", "SP Max Range", "SP Max Range");
            Section("Maximum/Minimum", "DPcomp Max", "DPcomp Max", "DPcomp Min", "DPcomp Min", "SPcomp Max", "SPcomp Max", "SPcomp Min", "SPcomp Min", "CapTemp Max", "CapTemp Max", "CapTemp Min", "CapTemp Min", "AmpTemp Max", "AmpTemp Max", "AmpTemp Min", "AmpTemp Min");
            Section("Sensor Frequency@ Error", "Fc@Error", "Fc @ Error", "Fr@Error", "Fr @ Error", "Fts@Error", "Fts @ Error", "Fta@Error", "Fta @ Error");
            Result.Add("------------Upload Data (raw, as read) --------------------------------");
            for (int index = 0; index < NUM_OF_EJX_DEVINFO_PARAMETERS; index++)
                Result.Add(string.Format("{0,-15:s}\t, {1:s}", list[index].Label, list[index].DisplayValue));
            Finish(true);

            void Section(string title, params string[] namesAndLabels)
            {
                Result.Add(("------------" + title).PadRight(72, '-'));
                for (int i = 0; i < namesAndLabels.Length; i += 2)
                    Add(() => formater.UpdateHEXorFLOATDecodeString(namesAndLabels[i], namesAndLabels[i + 1]));
            }
        }

        /// <summary>
        /// Sets a device value of the input: memory, or a parameter (a history record: selected first, as the panel
        /// selects it), its bytes from the start and the rest as the device holds it.
        /// </summary>
        private void Give(string name, byte[] bytes)
        {
            Device device = Manager.Device;
            string[] path = name.Split('/'), names = path[0].Split('.');
            if (name.StartsWith("@"))
            {
                for (int i = 0; i < bytes.Length; i++)
                    device.Memory[Convert.ToUInt32(name.Substring(1), 16) + (uint)i] = bytes[i];
                return;
            }
            for (int key = 1; key < path.Length; key++)
            {
                ushort word = Convert.ToUInt16(path[key], 16);
                device.Write(names[0], "TEST_KEY1", key.ToString(), new[] { (byte)(word >> 8), (byte)word });
            }
            byte[] stored;
            device.Read(names[0], names[1], names.Length > 2 ? names[2] : "", out stored);
            DeviceStatus status = device.Write(names[0], names[1], names.Length > 2 ? names[2] : "", bytes.Concat((stored ?? new byte[0]).Skip(bytes.Length)).ToArray());
            if (status != DeviceStatus.Ok)
                Result.Add("device value " + name + ": " + status);
        }

        private void Add(Func<string> lines)
        {
            try
            {
                foreach (string line in lines().TrimEnd().Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries))
                    Result.Add(line.TrimEnd());
            }
            catch (Exception e)
            {
                Result.Add("(the formatter failed: " + e.GetType().Name + ": " + e.Message + ")");
            }
        }
    }
}
