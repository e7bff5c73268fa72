// Stands in for the old frame's module host: the field devices of the loop test module's variants (part 019: the
// reader that the device type label of the initialization file picks). The field device stand-in is set up as the
// device of that label: the units of its values and the answers of its family's own commands, from its state (the
// loop current that command 40 fixes, the PV over the range): DYF 131 (sensor status, function, analog output
// select), 128 (percent of range, unit, flow), in temperature output 144 (output current, percent of range) and
// 129 (unit, temperature); AXFA11/AXFA14 150 and AXR 128 (percent of range, unit, PV, output current); RCCT3 131
// (Exi output select); AXF 190, the service code of its service module (part 032). YTA and RCCT3 read the
// universal and common-practice commands (15, 2, 1; 50, 60, 66, 3).
namespace ModuleHost
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using FieldDevice;

    public static class LoopTestDevice
    {
        /// <summary>
        /// The variants by the name given in the job's input: the device type label of the initialization file.
        /// </summary>
        public static readonly Dictionary<string, string> Labels = new Dictionary<string, string>
        {
            { "dyf", "DYF" }, { "dyftemp", "DYF" }, { "yta", "YTA" }, { "axfa11", "AXFA11" }, { "axfa14", "AXFA14" },
            { "axr", "AXR" }, { "rcct3", "RCCT3" },
        };

        public static void Setup(Device device, string variant)
        {
            switch (variant)
            {
                case "dyf":
                case "dyftemp":
                    bool temperature = variant == "dyftemp";
                    device.PV.Unit = 19;
                    if (temperature)
                        device.PV.Value = 25f;
                    // Sensor status 1 (temperature sensor), function 0 and analog output select 1 (temperature)
                    // make the DYF's analog output the temperature.
                    device.FamilyCommands[131] = q => new byte[] { (byte)(temperature ? 1 : 0), 0 }.Concat(new byte[8])
                        .Concat(new[] { (byte)(temperature ? 1 : 0) }).ToArray();
                    device.FamilyCommands[128] = q => new byte[] { 0 }.Concat(Float(device.PercentOfRange()))
                        .Concat(new[] { device.PV.Unit }).Concat(Float(device.PV.Value)).ToArray();
                    device.FamilyCommands[144] = q => Float(device.LoopCurrent()).Concat(Float(device.PercentOfRange())).ToArray();
                    // Unit code 0 is degC in the DYF's temperature units.
                    device.FamilyCommands[129] = q => new byte[] { 0, 0 }.Concat(Float(device.PV.Value)).Concat(new byte[5]).ToArray();
                    break;
                case "yta":
                    device.PV.Unit = 32;
                    break;
                case "axfa11":
                case "axfa14":
                case "axr":
                    device.PV.Unit = 19;
                    device.FamilyCommands[variant == "axr" ? 128 : 150] = q => new byte[] { 0 }.Concat(Float(device.PercentOfRange()))
                        .Concat(new[] { device.PV.Unit }).Concat(Float(device.PV.Value)).Concat(new byte[] { 0 })
                        .Concat(Float(device.LoopCurrent())).Concat(new byte[] { 0 }).ToArray();
                    // The AXF service module's service code (190) puts the converter in its service mode; the
                    // answer is the mode, 1.
                    if (variant != "axr")
                        device.FamilyCommands[190] = q => new byte[] { 1 };
                    break;
                case "rcct3":
                    device.PV.Unit = 57;
                    device.SV.Unit = 32;
                    device.SV.Value = 25f;
                    // Exi output select 0: the output selector is free.
                    device.FamilyCommands[131] = q => new byte[9];
                    break;
            }
        }

        private static IEnumerable<byte> Float(float value)
        {
            return Enumerable.Reverse(BitConverter.GetBytes(value));
        }
    }
}
