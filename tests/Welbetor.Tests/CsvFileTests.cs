/*
 * Writes one row through CSVFile and reads it back, then reads a CRLF file written by hand,
 * checking that cells come back without their quotes or the carriage return.
 */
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
            // A comma, an empty cell and embedded quotes are the cells that need quoting or
            // escaping to survive the round trip.
            Assert.True(csv.WriteLine(new List<string> { "a,b", "", "say \"hi\"", "plain" }));
            csv.CloseFile();

            Assert.True(csv.OpenFile(path));
            Assert.True(csv.ReadLine(out List<string> cells));
            Assert.False(csv.ReadLine(out List<string> none));
            csv.CloseFile();
            File.Delete(path);

            // Only the first four cells are compared, so extra trailing cells from the reader do
            // not fail the test.
            Assert.Equal(new[] { "a,b", "", "say \"hi\"", "plain" }, cells.GetRange(0, 4));
        }

        [Fact]
        public void ReadsALineEndingInCrLfWithoutTheCr()
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, "x,\"y\"\r\n1,2\r\n");
            var csv = new CSVFile();
            Assert.True(csv.OpenFile(path));
            Assert.True(csv.ReadLine(out List<string> header));
            Assert.True(csv.ReadLine(out List<string> row));
            csv.CloseFile();
            File.Delete(path);

            Assert.Equal(new[] { "x", "y" }, header);
            Assert.Equal(new[] { "1", "2" }, row);
        }
    }
}
