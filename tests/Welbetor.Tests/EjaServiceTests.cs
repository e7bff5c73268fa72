using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Welbetor.Dtm.QualeNor.Service;
using Welbetor.Dtm.QualeNor.Service.EJA;
using Xunit;

namespace Welbetor.Tests
{
    /// <summary>
    /// Part 008, the EJA service data models that 140's service view models load by model name:
    /// each fills the view model's command list with the HART commands to send and, for each,
    /// the parameters its reply is decoded into, in reply order (fillers for bytes not shown).
    /// Service 1 reads the identity (13, 177, 178, 232) and then 52 memory cells with command
    /// 238 (3-byte address, 1-byte length, 4-byte data: an 8-byte request). 140's ReadParameters
    /// sets ButtonEnableStatus, which calls WPF's CommandManager, so the exchange itself does not
    /// run here.
    /// </summary>
    public class EjaServiceTests
    {
        private static List<ICommunicationData> Service1Commands(out Service1ViewModel viewModel)
        {
            viewModel = new Service1ViewModel();
            new Service1DataModel(viewModel);
            return viewModel.CommDataList;
        }

        private static int ReplyLength(ICommunicationData command)
        {
            return command.ReplyPaket.Cast<ParameterInfo>().Sum(p => p.ByteLength);
        }

        private static int Value(object parameter)
        {
            return System.Convert.ToInt32(((ParameterInfo)parameter).EditValue);
        }

        private static string[] Ids(ArrayList packet)
        {
            return packet.Cast<ParameterInfo>().Select(p => p.NameID).ToArray();
        }

        [Fact]
        public void Service1ReadsTheIdentityThenEachMemoryCellWithCommand238()
        {
            Service1ViewModel viewModel;
            var commands = Service1Commands(out viewModel);

            Assert.Equal(new short[] { 13, 177, 178, 232 }.Concat(Enumerable.Repeat((short)238, 52)), commands.Select(c => c.Cmd));
            Assert.Equal(56u, viewModel.BarMaximum);
            // Reply data lengths: command 13 tag, descriptor and date; 177; 178; 232 two alarm words.
            Assert.Equal(new[] { 21, 24, 25, 14 }, commands.Take(4).Select(ReplyLength));

            var runtime = commands[4];
            Assert.Equal(8, runtime.RequestData.Length);
            Assert.Equal(new[] { "read_memory_addr", "read_memory_len", "read_memory_data" }, Ids(runtime.RequestPaket));
            Assert.Equal(new[] { "read_memory_addr", "read_memory_len", "Runtime" }, Ids(runtime.ReplyPaket));
            Assert.Equal(2097760, Value(runtime.RequestPaket[0]));
            Assert.Equal(4, Value(runtime.RequestPaket[1]));
            Assert.True(runtime.ReverseByteOrderFlag);
        }

        [Theory]
        [InlineData("Runtime", 2097760, 4)]
        [InlineData("ErrRec 8B", 2097836, 4)]
        [InlineData("Runtime Count", 2097764, 2)]
        [InlineData("ErrRec Point", 2097766, 1)]
        [InlineData("Interval 8", 2097854, 2)]
        [InlineData("Fta@Error", 2097900, 4)]
        [InlineData("Fc Unosc Count", 1068, 2)]
        [InlineData("SP Max Range", 1052884, 4)]
        public void EachMemoryCellIsReadWithTheLengthItsAddressRangeGives(string label, int address, int length)
        {
            Service1ViewModel viewModel;
            var read = Service1Commands(out viewModel).Single(c => c.Cmd == 238 && Ids(c.ReplyPaket)[2] == label);

            Assert.Equal(address, Value(read.RequestPaket[0]));
            Assert.Equal(length, Value(read.RequestPaket[1]));
            Assert.Equal(length, viewModel.ParamInfoList.GetItemByID(label).ByteLength);
        }

        [Fact]
        public void EveryLineOfTheService1ReportNamesAParameterThatIsRead()
        {
            Service1ViewModel viewModel;
            var commands = Service1Commands(out viewModel);
            var read = new HashSet<string>(commands.SelectMany(c => Ids(c.ReplyPaket)));

            Assert.Equal(57, viewModel.ParLabelLookup.Length);
            Assert.All(viewModel.ParLabelLookup, label => Assert.Contains(label.ID, read));
        }

        [Fact]
        public void Service2ReadsIdentityCalibrationRecoverCountAndMemoryInItsGroups()
        {
            var viewModel = new Service2ViewModel();
            new Service2DataModel(viewModel);
            var commands = viewModel.CommDataList;

            Assert.Equal(new short[] { 177, 178, 216, 218, 220, 234, 235, 236, 225, 238 }, commands.Select(c => c.Cmd));
            Assert.Equal(commands.Take(9), viewModel.AllParamData.Cast<ICommunicationData>());
            Assert.Equal(new short[] { 234, 235, 236 }, viewModel.InternalParamData.Cast<ICommunicationData>().Select(c => c.Cmd));
            Assert.Equal(new short[] { 225 }, viewModel.RecoverParamData.Cast<ICommunicationData>().Select(c => c.Cmd));
            Assert.Equal(new short[] { 238 }, viewModel.MemReadParamData.Cast<ICommunicationData>().Select(c => c.Cmd));

            // Command 178: software revision, 14 bytes skipped, date, then the style number at byte 21.
            Assert.Equal(new[] { "soft_rev", "dummy", "mftr_date", "style_no" }, Ids(commands[1].ReplyPaket));
            Assert.Equal(25, ReplyLength(commands[1]));
            var memory = commands[9];
            Assert.Equal(8, memory.RequestData.Length);
            Assert.Equal(memory.RequestPaket.Cast<object>(), memory.ReplyPaket.Cast<object>());
            Assert.Equal(new[] { "read_memory_addr", "read_memory_len", "read_memory_data" }, Ids(memory.ReplyPaket));
        }
    }
}
