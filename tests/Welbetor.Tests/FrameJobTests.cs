/*
 * These tests drive the frame through FdtFrame.Program.Run, which takes a job name and its
 * arguments and returns the job's report as text with one line per result. Each test compares that
 * text against the exact expected lines, or checks a prefix and a few contained lines. The restore
 * test builds a Frame directly and starts it in a chosen dataset state. The serialization test
 * writes messages with a contract for their base type and checks that the derived type comes back.
 */
using System;
using System.IO;
using Xunit;

namespace Welbetor.Tests
{
    /// <summary>
    /// The frame stand-in (stubs/FdtFrame) runs its jobs through the DTM's own classes: the device types of the DTM
    /// configuration (004), a new DTM instance whose instance data is saved in the dataset and opened again by a
    /// second instance (103 over 133), and the offline parameter report (103's YReporting). The online jobs go below
    /// YDeviceModel.ProcessUiMessage (it names a WPF type): the frame calls the handlers and the communication
    /// controller that the dispatcher hands the messages to, over the HART channel to the field device stand-in
    /// (final assembly number 0x000102, PV 12.5 kPa in 0..100). Paths in the parts are joined with backslashes:
    /// MONO_IOMAP=all (.ci/run exports it).
    /// </summary>
    public class FrameJobTests
    {
        [Fact]
        public void TypesListsTheDeviceTypesOfTheSupportedDevicesFile()
        {
            // One tab-separated line per device type; because the whole string is compared, the
            // order of the lines and the final newline both matter.
            Assert.Equal("QualeNor 375D\tWELBETOR\tab642011-0acf-4502-9761-96b5ed44d7b5\trevision 01\t3deb902b-b824-41ac-a700-3fc391cdf5cb\n" +
                "QualeNor 3713\tWELBETOR\t1f768cd6-5d63-4023-acd7-132c2313209e\trevision 01\ta3462f17-7b18-4c36-8cb3-4b3b2003d17c\n",
                FdtFrame.Program.Run("types"));
        }

        [Fact]
        public void DatasetSavedByANewInstanceIsLoadedByTheNext()
        {
            // Both lines name the same dataset, so the test holds only if the second instance
            // loads what the first one saved.
            Assert.Equal("saved: Welbetor_Devce_Dataset\nloaded: Welbetor_Devce_Dataset\n", FdtFrame.Program.Run("dataset", "QualeNor 375D"));
        }

        [Fact]
        public void ARestoredDatasetWithoutOldFormatDataStartsWithAFreshDataset()
        {
            var frame = new FdtFrame.Frame("QualeNor 375D");
            // The dataset is restored although no earlier instance saved one, so a fresh dataset
            // must be created.
            frame.Start(Fdt.Dtm.DatasetState.DatasetRestore);
            Assert.NotNull(frame.Model.Dataset);
            // The host is released so that the instance does not outlive the test.
            frame.Host.Release(false);
        }

        [Fact]
        public void ReportWritesTheOfflineParameterPage()
        {
            // The "N" format gives 32 hex digits without dashes, a unique folder name for each
            // run.
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string text = FdtFrame.Program.Run("report", "QualeNor 375D", folder);
            Assert.StartsWith("report: OfflineParameter.xhtml\n<HTML>", text);
            Assert.Contains("<H2>Offline parameters</H2>", text);
            Assert.True(File.Exists(Path.Combine(folder, "OfflineParameter.xhtml")));
        }

        /// <summary>
        /// These two lines are the prefix that every online job prints before its own lines.
        /// </summary>
        private const string Device = "create device: True\ndevice: QualeNor 375D type 375D (0x375D) revision 01 vendor WELBETOR (0x0037)\n";

        [Fact]
        public void ReadGivesTheDynamicVariablesAndADdVariableOfTheDevice()
        {
            // 258 is 0x000102, and the bytes are shown low byte first: 02-01-00.
            Assert.Equal(Device + "loop current 6 mA, PV 12.5 kilopascals, SV 21 Degrees Celsius\nfinal_assembly_number = 258 (02-01-00)\n",
                FdtFrame.Program.Run("read", "QualeNor 375D", "final_assembly_number"));
        }

        [Fact]
        public void WrittenVariableIsReadBackFromTheDevice()
        {
            // 1193046 is 0x123456, shown low byte first as 56-34-12; reading it back after the
            // write confirms that the device holds the new value.
            Assert.Equal(Device + "write final_assembly_number = 1193046 (56-34-12): response code 0\nfinal_assembly_number = 1193046 (56-34-12)\n",
                FdtFrame.Program.Run("write", "QualeNor 375D", "final_assembly_number", "1193046"));
        }

        [Fact]
        public void ProtectReadsTheWriteProtectSwitchOfTheDevice()
        {
            Assert.Equal(Device + "write protect: WriteProtected (response code 0, device status 00)\n", FdtFrame.Program.Run("protect", "QualeNor 375D", "on"));
        }

        [Fact]
        public void StatusMapsTheDeviceStatusThroughTheCondensedStatusFile()
        {
            // The arguments are the device status 0x50 and the two data bytes 00 and 01.
            string text = FdtFrame.Program.Run("status", "QualeNor 375D", "0x50", "00", "01");
            Assert.StartsWith(Device + "config file: True\ncommand 48: response code 0, device status 50, data 00-01\n", text);
            // 0x50 is binary 0101 0000, so bit 0x40 is set and reported ON.
            Assert.Contains("byte 0 bit 40 NoEffect Configuration Changed: ON\n", text);
            // Bit 0x80 is clear in 0x50, so it is reported off.
            Assert.Contains("byte 0 bit 80 F Device Malfunction: off\n", text);
        }

        [Fact]
        public void MethodIsAuditedAsStartedAndTerminated()
        {
            Assert.Equal(Device + "engine result: 0\nstart method: [Self test] starts.\nfinish method: [Self test] terminates. Success\n",
                FdtFrame.Program.Run("method", "QualeNor 375D", "device_self_test"));
        }

        [Fact]
        public void FunctionsOfAnOfflineInstanceOfferTheAddOnFunctionsWithTheOnlineOnesDisabled()
        {
            string text = FdtFrame.Program.Run("functions", "QualeNor 375D");
            // The instance is offline, so Online parameters is disabled and Offline parameters is
            // enabled.
            Assert.StartsWith("1\tOnline parameters\tdisabled\n2\tOffline parameters\tenabled\n8000\tDRS\tenabled\n", text);
            Assert.Contains("\n9001\tEJX910 Service1\tdisabled\n", text);
            // The list after "online only:" names the functions that are disabled while the
            // instance is offline.
            Assert.Contains("\nonline only: 8001, 8002, 9001, ", text);
        }

        [Fact]
        public void DrsRunsTheAdvancedFunctionOfTheAfpConfigurationOnTheGivenTank()
        {
            string text = FdtFrame.Program.Run("drs", "QualeNor 375D", "2", "3");
            Assert.Equal("function 8000: Welbetor.IA.Dtm.DRS.BL.DRSDtmFunction\ncalculation: ok\n" +
                "pressure 25.00 %, volume 19.46 %\npressure 50.00 %, volume 53.41 %\npressure 75.00 %, volume 85.65 %\n", text);
        }

        [Fact]
        public void TheVolumeCalculationRequestAndResponseTravelAsTheirDrsBaseMessages()
        {
            foreach (var message in new object[] { new Welbetor.IA.DRS.Datatypes.Messages.TankCalculateVolumeRequestMessage(), new Welbetor.IA.DRS.Datatypes.Messages.TankCalculateVolumeResponseMessage() })
            {
                // The serializer is built for the base type only, so DataContractSerializer can
                // write and read the derived message only if its contract declares that type as
                // known.
                var serializer = new System.Runtime.Serialization.DataContractSerializer(message.GetType().BaseType);
                var stream = new MemoryStream();
                serializer.WriteObject(stream, message);
                // The stream is rewound so that ReadObject starts at the first byte written.
                stream.Position = 0;
                // Getting an object back is not enough: it must be the exact derived type.
                Assert.IsType(message.GetType(), serializer.ReadObject(stream));
            }
        }

        [Fact]
        public void RevisionSelectedInTheDialogBecomesTheRevisionOfTheDeviceModelAndTheDataset()
        {
            // "now " is empty because no revision is selected before the dialog runs.
            Assert.Equal("revisions: 01, 02 (default 01, now )\nselected 02: ok; device model revision 02, dataset revision 02\n",
                FdtFrame.Program.Run("revision", "QualeNor 375D", "02"));
        }
    }
}
