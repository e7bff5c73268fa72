using System.Collections.Generic;
using System.IO;
using Welbetor.IA.CSVFileLib;
using Xunit;

namespace Welbetor.Tests
{
    public class CsvFileTests
    {
        [Fact]
        public void ReadsBackWhatItWrote_WithQuotedAndEmptyCells()
        {
            string path = Path.GetTempFileName();
            var csv = new CSVFile();
            Assert.True(csv.OpenFile(path, false));
            Assert.True(csv.WriteLine(new List<string> { "a,b", "", "say \"hi\"", "plain" }));
            csv.CloseFile();

            Assert.True(csv.OpenFile(path));
            Assert.True(csv.ReadLine(out List<string> cells));
            Assert.False(csv.ReadLine(out List<string> none));
            csv.CloseFile();
            File.Delete(path);

            Assert.Equal(new[] { "a,b", "", "say \"hi\"", "plain" }, cells.GetRange(0, 4));
        }
    }
}
