using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.EJX910.Service.Datatypes.Parameter;
using Welbetor.IA.EJX910.Service.Datatypes.Parameter.DataAccess;
using Xunit;

namespace Welbetor.Tests
{
    /// <summary>
    /// Part 099: the EJX910 service screen turns a parameter's raw bytes (most significant first)
    /// into text by its display format: seconds as days/hours/min/sec, a HART date with an all-zero
    /// date shown as "----", an error record with no bit set as "  No Error".
    /// </summary>
    public class Ejx910ServiceParameterConverterTests
    {
        [Theory]
        [InlineData(DisplayFormats.TotalSec, new byte[] { 0x00, 0x01, 0x5F, 0xCD }, "1day 1hour 1min 1sec")]   // 90061 s
        [InlineData(DisplayFormats.TotalSec, new byte[] { 0x00, 0x00, 0x00, 0x3D }, "1min 1sec")]              // 61 s
        [InlineData(DisplayFormats.Unsigned16, new byte[] { 0x01, 0x02 }, "258")]
        [InlineData(DisplayFormats.Date, new byte[] { 0x00, 0x00, 0x00 }, "----")]
        [InlineData(DisplayFormats.Date, new byte[] { 13, 12, 124 }, "12/13/2024")]                            // day, month, year - 1900
        [InlineData(DisplayFormats.ErrorRecord, new byte[] { 0, 0, 0, 0, 0, 0, 0, 0 }, "  No Error")]
        public void RawBytesAreShownByTheirDisplayFormat(DisplayFormats format, byte[] raw, string expected)
        {
            var parameter = new ServiceParameter("label", "variable", format)
            {
                ParameterValue = new ParameterData { Value = new BinaryByteArrayValue(raw) }
            };

            Assert.Equal(expected, ServiceParameterConverter.Convert(format, parameter));
        }
    }
}
