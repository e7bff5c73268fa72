// Stands in for the old frame's module host: the diagnosis upload of the EJX service panel (part 108,
// ServicePanel). The panel is a WPF page, which does not run here, so the host does what its upload worker does
// with the panel's own reader (SylaRia.EjxReader over CommInterface and the field device): factory mode on, the 48
// device information entries read in table order (device data, history records, memory words), factory mode off.
// It prints the decoded sections of the panel's report that need no error-record decoding (device information,
// sensor error counts, maximum ranges, through the panel's OutputStringFormater) and each entry as read; the input,
// when given, is the label of the only raw entry to print.
namespace ModuleHost
{
    using System.Windows.Forms;
    using ServiceCommonUtils;

    public class DiagnosisJob : ModuleJob
    {
        private const int NUM_OF_EJX_DEVINFO_PARAMETERS = 48;

        public override Control CreatePage()
        {
            FFDevice.Setup(Manager.Device);
            CommInterface.SetDevice(Manager.Device);
            return null;
        }

        public override void Start()
        {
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
            Result.Add("------------Sensor Error Count(RAM)-------------------------------------");
            Add(() => formater.UpdateHEXorFLOATDecodeString("Fc Unosc Count", "Fc Unosc"));
            Add(() => formater.UpdateHEXorFLOATDecodeString("Fr Unosc Count", "Fr Unosc"));
            Add(() => formater.UpdateHEXorFLOATDecodeString("Fc Outside Count", "Fc Outside"));
            Add(() => formater.UpdateHEXorFLOATDecodeString("Fr Outside Count", "Fr Outside"));
            Result.Add("------------Maximum Range-----------------------------------------------");
            Add(() => formater.UpdateHEXorFLOATDecodeString("DP Max Range", "DP Max Range"));
            Add(() => formater.UpdateHEXorFLOATDecodeString("SP Max Range", "SP Max Range"));
            Result.Add("------------Upload Data (raw, as read) --------------------------------");
            for (int index = 0; index < NUM_OF_EJX_DEVINFO_PARAMETERS; index++)
            {
                var info = list[index];
                if (Input == null || Input == info.Label)
                    Result.Add(string.Format("{0,-15:s}\t, {1:s}", info.Label, info.DisplayValue));
            }
            Finish(true);
        }

        private void Add(System.Func<string> line)
        {
            try
            {
                Result.Add(line().TrimEnd());
            }
            catch (System.Exception e)
            {
                Result.Add("(the formatter failed: " + e.GetType().Name + ": " + e.Message + ")");
            }
        }
    }
}
