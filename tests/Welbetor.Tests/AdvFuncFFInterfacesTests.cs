using System.IO;
using System.Runtime.Serialization;
using Welbetor.IA.AdvFunc.FF.Interfaces;
using Xunit;

namespace Welbetor.Tests
{
    /// <summary>
    /// Part 166 (Welbetor.IA.AdvFunc.FF.Interfaces): the device read reply crosses the adaptor
    /// boundary as a data contract whose members have private setters.
    /// </summary>
    public class AdvFuncFFInterfacesTests
    {
        [Fact]
        public void ReadResponseKeepsDataLengthAndResultThroughDataContractSerializer()
        {
            var sent = new ReadResponse(new byte[] { 0x41, 0x20, 0x00, 0x00 }, 4, -3);
            var dcs = new DataContractSerializer(typeof(ReadResponse));
            var stream = new MemoryStream();
            dcs.WriteObject(stream, sent);
            stream.Position = 0;

            var back = (ReadResponse)dcs.ReadObject(stream);

            Assert.Equal(sent.Data, back.Data);
            Assert.Equal((short)4, back.DataLength);
            Assert.Equal(-3, back.ResultCode);
        }
    }
}
