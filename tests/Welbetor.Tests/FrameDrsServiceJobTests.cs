using Xunit;

namespace Welbetor.Tests
{
    /// <summary>
    /// The frame stand-in's jobs of the DRS service functions (part 069, add-on functions 8001/8002 of AFP.config) and
    /// of the advanced-function framework's way to the device (a part 175 AdvFunctionBaseBL function through parts 176,
    /// 173 and the device DTM's function adaptor): each job opens the function's user interface online, hands the
    /// function its requests and prints what the function read from or wrote to the field device stand-in.
    /// </summary>
    public class FrameDrsServiceJobTests
    {
        [Fact]
        public void DrsService1ReadsMemoryCellsAndCommand232FieldsOfItsParameterTable()
        {
            string text = FdtFrame.Program.Run("drsservice", "QualeNor 375D", "8001", "1052868=11-22-33-44", "2097764=0A-0B-0C-0D",
                "232:00=01-02-03-04-05-06-07-08", "A-9", "A-16", "A-17", "A-13");
            Assert.Equal("function 8001: Welbetor.IA.Dtm.DRS.Service.BL.DRSService1DtmFunction\nread: ok\n" +
                "A-9: 44-33-22-11\nA-16: 0B-0A\nA-17: 0C\nA-13: 01-02-03-04-05-06-07-08\n", text);
        }

        [Fact]
        public void DrsService2ReadsTheModuleFieldsOfCommand177()
        {
            string text = FdtFrame.Program.Run("drsservice", "QualeNor 375D", "8002",
                "177:00=00-41-42-43-44-45-46-47-48-49-4A-4B-4C-31-32-33-34-35-36-37-38-39-30-31-32", "asc_serial_no", "extra_no");
            Assert.Equal("function 8002: Welbetor.IA.Dtm.DRS.Service.BL.DRSService2DtmFunction\nread: ok\n" +
                "asc_serial_no: 41-42-43-44-45-46-47-48-49-4A-4B-4C\nextra_no: 31-32-33-34-35-36-37-38-39-30-31-32\n", text);
        }

        [Fact]
        public void DrsMemoryReadsTheDeviceMemoryWithCommand238InHostOrder()
        {
            string text = FdtFrame.Program.Run("drsmemory", "QualeNor 375D", "8001", "1052868", "4", "11-22-33-44");
            Assert.Equal("function 8001: Welbetor.IA.Dtm.DRS.Service.BL.DRSService1DtmFunction\nread memory 1052868, 4 bytes: 44-33-22-11\n", text);
        }

        [Fact]
        public void DrsClearRecoverCountSendsCommand226WithAZeroByte()
        {
            string text = FdtFrame.Program.Run("drsclearrecovercount", "QualeNor 375D", "8002");
            Assert.Equal("function 8002: Welbetor.IA.Dtm.DRS.Service.BL.DRSService2DtmFunction\nclear recover count: ok (device got command 226 00)\n", text);
        }

        [Fact]
        public void AdvFunctionHartReadsAndWritesADeviceParameterThroughTheHartCommLayer()
        {
            string text = FdtFrame.Program.Run("advfunctionhart", "QualeNor 375D", "1.5", "2.25");
            Assert.Equal("function 7202: Welbetor.IA.Dtm.SELVATRA.Maintenance.BL.HART.WaveformMonitorDtmFunction\nread TLA: 1.5\n" +
                "write TLA: ok (device answers command 154 with 5D-CE-40-10-00-00)\nread TLA: 2.25\n", text);
        }
    }
}
