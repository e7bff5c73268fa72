using System.Linq;
using Xunit;

namespace Welbetor.Tests
{
    /// <summary>
    /// The offline parameter view's download and upload through the frame stand-in (job offlinedownload): values edited
    /// into the offline data set go to the device by the offline image's commands (dragonX_2.xml: command 161 writes a
    /// parameter by its two-byte id, 160 reads it), are read back and uploaded into the data set; a write-protected
    /// device (write_protect by command 15) gets nothing.
    /// </summary>
    public class FrameOfflineParameterTests
    {
        [Fact]
        public void OfflineDownloadWritesTheEditedParametersUnlessTheDeviceIsWriteProtected()
        {
            var values = new[] { "flow_calculation_mode=2", "fixed_flow_value=1250.5", "config_who=engineer" };
            var frame = new FdtFrame.Frame("QualeNor 375D");
            Assert.Equal("write_protect: 01\ndevice write protected: nothing written\n",
                FdtFrame.Jobs.OfflineParameterJobs.OfflineDownload(frame, new[] { "protect" }.Concat(values).ToArray()));
            Assert.Equal(new byte[] { 0x4E, 0x21, 0 }, Held(frame, 20001));

            frame = new FdtFrame.Frame("QualeNor 375D");
            Assert.Equal("write_protect: 00\ndownload: 3 (result True)\n" +
                "flow_calculation_mode: downloaded 2 (02), read back 2, uploaded 2, data set 2\n" +
                "config_who: downloaded engineer (65-6E-67-69-6E-65-65-72" + string.Concat(Enumerable.Repeat("-00", 24)) + "), read back engineer, uploaded engineer, data set engineer\n" +
                "fixed_flow_value: downloaded 1250.5 (00-50-9C-44), read back 1250.5, uploaded 1250.5, data set 1250.5\n",
                FdtFrame.Jobs.OfflineParameterJobs.OfflineDownload(frame, values));
            Assert.Equal(new byte[] { 0x4E, 0x21, 2 }, Held(frame, 20001));
            Assert.Equal(new byte[] { 0x4E, 0x28, 0x44, 0x9C, 0x50, 0 }, Held(frame, 20008));
        }

        private static byte[] Held(FdtFrame.Frame frame, int id)
        {
            byte[] data;
            frame.Device.Hart(160, new[] { (byte)(id >> 8), (byte)id }, out data);
            return data;
        }
    }
}

namespace Welbetor.Tests
{
    /// <summary>
    /// The trees the device DTM's parameter views start from (job parameterviews), built as part 163's view models
    /// build them: the frame's DD holds the root menu 1000 and the enhanced menus of the online view, with values read
    /// from the device (a refused read shows its response code), and the offline image the block root 1003, with data
    /// set values, each row with the view model that ClassFactoryEddlOfflineView's view for its type creates (an
    /// enumeration, a text, a number and a date row).
    /// </summary>
    public class FrameParameterViewTests
    {
        [Fact]
        public void ParameterViewsShowTheOnlineMenusWithDeviceValuesAndTheOfflineBlockWithDataSetValues()
        {
            var text = FdtFrame.Program.Run("parameterviews", "QualeNor 375D", "fixed_flow_value=1250.5", "flow_calculation_mode=2", "config_who=engineer", "date=2023-12-24");
            Assert.StartsWith("online:\n  EJX HART7 (dashboard)\n    Device identity\n        Device type = 14173\n        Field device revision = 1\n" +
                "        Device ID = 291\n        Tag = PT-101\n    Device setup\n        Final assembly number = 258\n" +
                "        Transducer serial number = (response code 64)\n    Flow configuration\n        flow_calculation_mode = 0\n", text);
            Assert.Contains("    Write protection\n        write_protect = 0\noffline: Offline parameters\n" +
                "    flow_calculation_mode (EddlOfflineEnumVariableViewModel) = , edit 2\n", text);
            var offline = text.Substring(text.IndexOf("offline:"));
            Assert.Contains("    config_who (EddlOfflineStrVariableViewModel) = , edit engineer\n", offline);
            Assert.Contains("    fixed_flow_value (EddlOfflineNumericVariableViewModel) = , edit 1250.5\n", offline);
            Assert.Contains("    date (EddlOfflineDateVariableViewModel) = , edit 12/24/2023\n", offline);
        }
    }
}
