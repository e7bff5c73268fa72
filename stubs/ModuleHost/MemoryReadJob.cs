// Stands in for the old frame's module host: the memory read of the EJX service panel (part 093, ServicePanel). The
// panel is a WPF page, which does not run here, so the host does what its Memory Read button does with the panel's
// own reader (RalnoRix.EjxReader over CommInterface and the field device): factory mode on, the memory read entry
// (33) with the address (hex) and length typed in, factory mode off. The input ("<address hex> <length>") passes the
// panel's two input rules first (MemAddressInputRule: an unsigned 32-bit hex number; MemLengthInputRule: a number
// from 1 to 4), which derive from WPF's ValidationRule and are checked here as they state. The input `general` does
// what the panel does on opening (its general data read): factory mode on, entries 0 to 32 read in table order,
// factory mode off; it prints each entry as the panel's text data does.
namespace ModuleHost
{
    using System;
    using System.Globalization;
    using System.Windows.Forms;
    using ServiceCommonUtils;

    public class MemoryReadJob : ModuleJob
    {
        public override Control CreatePage()
        {
            FFDevice.Setup(Manager.Device);
            CommInterface.SetDevice(Manager.Device);
            return null;
        }

        /// <summary>
        /// The panel's input rules; null when the input passes, else the rule's message.
        /// </summary>
        public static string CheckInput(string address, string length)
        {
            uint a;
            if (!uint.TryParse(address, NumberStyles.HexNumber, null, out a))
                return "Value is not a valid hex number.";
            byte l;
            if (!byte.TryParse(length, out l))
                return "Value is not a valid numeric.";
            if (l < 1 || l > 4)
                return "Please enter a number from 1 to 4.";
            return null;
        }

        public override void Start()
        {
            if (Input == "general")
            {
                GeneralRead();
                return;
            }
            string[] input = (Input ?? "00001A20 4").Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
            string address = input[0], length = input.Length > 1 ? input[1] : "4";
            string refused = CheckInput(address, length);
            if (refused != null)
            {
                Finish(true, "memory read: address '" + address + "' length '" + length + "' refused: " + refused);
                return;
            }
            var list = new ParameterInfoList();
            var reader = new RalnoRix.EjxReader();
            reader.PopulateParamList(list);
            reader.InitFactoryMode();
            var commInfo = new BaseDeviceReader.CommDeviceInfo();
            reader.SetParameterData(ref commInfo, 33);
            commInfo.variableData.m_nSendItem1 = (uint)Convert.ToInt32(address, 16);
            commInfo.variableData.m_nParamSize = byte.Parse(length);
            reader.ReadParameters(commInfo);
            reader.ResetFactoryMode();
            var data = (ParameterInfo)commInfo.replyPaket[0];
            Finish(true, "memory read: device " + reader.GetDeviceType() + ", address " + address.ToUpperInvariant() + " length " + length
                + ": data " + data.DisplayValue);
        }

        private void GeneralRead()
        {
            var list = new ParameterInfoList();
            var reader = new RalnoRix.EjxReader();
            reader.PopulateParamList(list);
            var all = new System.Collections.ArrayList();
            for (int index = 0; index < 33; index++)
            {
                var commInfo = new BaseDeviceReader.CommDeviceInfo();
                reader.SetParameterData(ref commInfo, index);
                all.Add(commInfo);
            }
            try
            {
                reader.InitFactoryMode();
                reader.ReadParameters(all);
                reader.ResetFactoryMode();
            }
            catch (Exception e)
            {
                Finish(false, "general data read: " + e);
                return;
            }
            Result.Add("general data read: device " + reader.GetDeviceType());
            for (int i = 0; i < list.Size - 1; i++)
                Result.Add(string.Format("{0,-15:s}\t, {1:s}", list[i].Label, list[i].DisplayValue));
            Finish(true);
        }
    }
}
