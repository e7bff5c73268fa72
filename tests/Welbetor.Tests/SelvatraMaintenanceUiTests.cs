using System;
using System.IO;
using Welbetor.IA.CSVFileLib;
using Welbetor.IA.SELVATRA.Maintenance.UI.Model;
using Welbetor.IA.WPF.Toolkit.MVVM;
using Xunit;
using Message = Welbetor.IA.SELVATRA.Maintenance.Datatypes;
using UI = Welbetor.IA.SELVATRA.Maintenance.UI.Model;

namespace Welbetor.Tests
{
    /// <summary>
    /// Part 247 (SELVATRA maintenance UI): the enum mapping between the screen and the messages and
    /// the input limits. Not run here: everything that needs a function context. 168's
    /// FunctionContext has a System.Windows.Media.Visual property, so under Mono neither it nor
    /// 247's MaintenanceFunctionContext / 201's HartMaintenanceFunctionContext load (TypeLoadException,
    /// PresentationCore); that leaves out the resend on communication errors, the latch switch and
    /// latch execute panels, the device information panel and 201's wave monitor start sequence.
    /// </summary>
    public class SelvatraMaintenanceUiTests
    {
        [Fact]
        public void NotSelectedMapsByNameThoughScreenAndMessageGiveItDifferentNumbers()
        {
            // message NOT_Selected is 5 (after SIGNAL_C), the screen's is 6
            Assert.Equal(UI.PrognosisSelectTypes.NOT_Selected, Message.PrognosisSelectTypes.NOT_Selected.ToUIType());
            Assert.Equal(Message.PrognosisSelectTypes.NOT_Selected, UI.PrognosisSelectTypes.NOT_Selected.ToMessageType());
            Assert.Equal(UI.PrognosisTypeTypes.NOT_Selected, Message.PrognosisTypeTypes.NOT_Selected.ToUIType());
        }

        [Theory]
        [InlineData("65535", 65535)]
        [InlineData("-1", -1)]
        public void AnUpperLimitAloneAcceptsTheLimitAndAnythingBelow(string text, double value)
        {
            var page = new DataErrorInfoObject();

            Assert.True(page.ParseInput("Period", ref text, "F0", out var result, 65535));
            Assert.Equal(value, result);
            Assert.False(page.HasError);
        }

        [Fact]
        public void TheDefaultCsvNameFollowsTheHighestNumberAndSkipsShortNamesWithThePrefix()
        {
            string folder = Path.Combine(Path.GetTempPath(), "r8wave" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                File.WriteAllText(Path.Combine(folder, "Wave_000007_240305_140709.csv"), "");
                File.WriteAllText(Path.Combine(folder, "Wave_1.csv"), ""); // matches Wave_*.csv, too short for a number

                Assert.StartsWith("Wave_000008_", new WaveFile(folder).DefaultFileName());
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        private class WaveFile : WaveDataCSVFile
        {
            private readonly string folder;

            public WaveFile(string folder)
            {
                this.folder = folder;
            }

            public override string FilePrefix() { return "Wave"; }

            protected override bool SaveFileHeader(CSVFile file) { return true; }

            protected override bool SaveData(CSVFile file) { return true; }

            protected override string GetDefaultOutputFolder() { return folder; }

            public string DefaultFileName() { return GetDefaultFileName(); }
        }

        [Theory]
        [InlineData("65536")]
        [InlineData("many")]
        public void AValueAboveTheUpperLimitOrNotANumberIsRefusedWithAMessage(string text)
        {
            var page = new DataErrorInfoObject();

            Assert.False(page.ParseInput("Period", ref text, "F0", out _, 65535));
            Assert.True(page.HasError);
            Assert.False(string.IsNullOrEmpty(page["Period"]));
        }
    }
}
