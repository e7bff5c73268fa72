using System;
using System.Collections.Generic;
using System.Linq;
using QualeNor.Common.WN100.DataAccess;
using QualeNor.Common.WN100.DataAccess.Parsers;
using QualeNor.WN100.Interface;
using Xunit;

namespace Welbetor.Tests
{
    /// <summary>
    /// WN100 sound level and octave band (153, used by 155/156): each refresh reads three device
    /// parameters through the function adaptor: packed data 0x0FDC, the measurement time 0x0FC2
    /// (seconds since 1958 plus a 1/32768 fraction) and the period 0x0FC1 (big-endian UInt16).
    /// The packed-data decode (PackedDataParser: LA, LC, LCpeak, 29 bands) is not run: it reads
    /// SettingsConst, whose static fields hold WPF colours; the views of 155/156 are WPF too.
    /// </summary>
    public class QualeNorWN100Tests
    {
        /// <summary>The device side of the adaptor: (index, subindex) to stored bytes.</summary>
        private sealed class Wn100Device : IFunctionAdaptor
        {
            public readonly Dictionary<int, byte[]> Parameters = new Dictionary<int, byte[]>();
            public readonly List<string> Requests = new List<string>();

            public Func<bool> OnClose { get; set; }
            public Func<bool, bool> OnOnlineStateChanged { get; set; }
            public bool IsConnected() { return true; }

            public int ReadParameter(ushort index, ushort subindex, ref byte[] byteArray, ref short[] dataLen)
            {
                Requests.Add(index.ToString("X4") + "/" + subindex + "/" + dataLen.TakeWhile(l => l != 0).Count());
                byte[] stored;
                if (!Parameters.TryGetValue(index, out stored)) return -99;
                Array.Copy(stored, byteArray, stored.Length);
                return 0;
            }
        }

        private static byte[] Hex(string hex)
        {
            return Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(i * 2, 2), 16)).ToArray();
        }

        [Fact]
        public void MeasurementTimeAndPeriodAreReadFromTheirDeviceParameters()
        {
            var device = new Wn100Device();
            // 1961-01-01 00:00:00 UTC is 1096 days (1960 a leap year) after 1958-01-01; fraction 0x4000 is half a second.
            device.Parameters[0x0FC2] = Hex(94694400.ToString("X8") + "4000");
            device.Parameters[0x0FC1] = new byte[] { 0x01, 0x2C };
            var communication = new WN100QualeNorCommunication(device);

            DateTime? time;
            ushort? period;
            Assert.True(communication.ReadParameter(new DateTimeParser(), "measurementTime", out time));
            Assert.True(communication.ReadParameter(new UInt16Parser(), "measurementPeriod", out period));

            Assert.Equal(new[] { "0FC2/0/6", "0FC1/0/2" }, device.Requests);
            Assert.Equal(TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1961, 1, 1, 0, 0, 1)), time);
            Assert.Equal((ushort)300, period);
        }

        [Fact]
        public void AParameterTheDeviceDoesNotAnswerIsAFailedReadWithNoValue()
        {
            var communication = new WN100QualeNorCommunication(new Wn100Device());

            DateTime? time;
            Assert.False(communication.ReadParameter(new DateTimeParser(), "measurementTime", out time));
            Assert.Null(time);
        }

        [Theory]
        [InlineData("00000000" + "3FFF", 0)]
        [InlineData("00000000" + "4000", 1)]
        public void MeasurementTimeRoundsTheFractionToTheNearestSecond(string hex, int seconds)
        {
            DateTime? time = new DateTimeParser().Parse(Hex(hex));

            Assert.Equal(TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1958, 1, 1).AddSeconds(seconds)), time);
        }
    }
}
