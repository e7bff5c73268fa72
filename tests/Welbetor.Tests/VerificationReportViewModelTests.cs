using System;
using Welbetor.IA.VerificationTool.UI.Report.Model;
using Xunit;
using FcwReport = Welbetor.IA.VerificationTool.UI.Report.ViewModel.ReportViewModel;
using SelvatraReport = Welbetor.IA.SELVATRA.Verification.UI.Report.ViewModel.ReportViewModel;

namespace Welbetor.Tests
{
    /// <summary>
    /// Parts 122 (Welbetor.IA.VerificationTool.UI.Report) and 250
    /// (Welbetor.IA.SELVATRA.Verification.UI.Report): the report view models print the typed
    /// drawer and comments with full-width ASCII forms (U+FF01..U+FF5E) turned into their
    /// half-width characters (U+0021..U+007E) and the ideographic space into a space; other
    /// characters, kana for instance, stay. Sensor readings print as "value unit".
    /// </summary>
    public class VerificationReportViewModelTests
    {
        // "Ｔａｎａｋａ　！＃１２～" and a katakana name: the whole full-width ASCII block,
        // including its first ("！") and last ("～") characters, is converted.
        private const string FullWidth = "\uFF34\uFF41\uFF4E\uFF41\uFF4B\uFF41\u3000\uFF01\uFF03\uFF11\uFF12\uFF5E \u30BF\u30CA\u30AB";
        private const string HalfWidth = "Tanaka !#12~ \u30BF\u30CA\u30AB";

        [Fact]
        public void FcwReportPrintsTheDrawerInHalfWidth()
        {
            var vm = new FcwReport { Drawer = FullWidth, Comments = "\uFF08\uFF5F\uFF09" };
            Assert.Equal(HalfWidth, vm.ReportDrawer);
            // U+FF5F lies past the full-width ASCII block and stays.
            Assert.Equal("(\uFF5F)", vm.ReportComments);
        }

        [Fact]
        public void FcwReportShowsSensorReadingsAsValueAndUnit()
        {
            var vm = new FcwReport { NominalSize = new SensorItem("Nominal size", "50", "mm") };
            Assert.Equal("50 mm", vm.DisplayNominalSize);
            Assert.Equal(string.Empty, vm.DisplayZero); // not measured
        }

        [Fact]
        public void AReportDateThatCarriesATimeKeepsItsDay()
        {
            var day = new DateTime(2026, 12, 13);
            var fcw = new FcwReport { ReportDate = day.AddHours(23).AddMinutes(59).AddSeconds(59) };
            var selvatra = new SelvatraReport { ReportDate = day.AddHours(23).AddMinutes(59).AddSeconds(59) };

            Assert.Equal(day, fcw.ReportDate.Value.Date);
            Assert.Equal(day, selvatra.ReportDate.Value.Date);
        }

        [Fact]
        public void ANullReportDateClearsTheDateAndTheNextReadGivesTheCurrentTime()
        {
            var selvatra = new SelvatraReport { ReportDate = new DateTime(2026, 12, 13) };
            selvatra.ReportDate = null;

            var before = DateTime.Now;
            Assert.InRange(selvatra.ReportDate.Value, before, DateTime.Now);
        }

        [Fact]
        public void TheReportUtilitiesConvertTheWholeAsciiBlockToFullWidthAndLeaveControlCharacters()
        {
            const string full = "\uFF34\uFF41\uFF4E\uFF41\uFF4B\uFF41\u3000\uFF01\uFF03\uFF11\uFF12\uFF5E\n";
            Assert.Equal(full, Welbetor.IA.SELVATRA.Verification.UI.Report.Model.StringUtility.DBCToSBC("Tanaka !#12~\n"));
            Assert.Equal(full, Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel.Report.StringUtility.DBCToSBC("Tanaka !#12~\n"));
            Assert.Equal(HalfWidth, Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel.Report.StringUtility.SBCToDBC(FullWidth));
        }

        [Fact]
        public void SelvatraReportPrintsDrawerAndCommentsInHalfWidth()
        {
            var vm = new SelvatraReport { Drawer = FullWidth, Comments = null };
            Assert.Equal(HalfWidth, vm.DrawerValue);
            Assert.Null(vm.CommentsValue);
        }
    }
}
