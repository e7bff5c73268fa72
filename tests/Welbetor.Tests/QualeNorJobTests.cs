using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.Dtm.QualeNor.LoopTestGeneric;
using Welbetor.Dtm.QualeNor._371201;
using Xunit;

namespace Welbetor.Tests
{
    /// <summary>
    /// QualeNor device jobs whose logic runs without WPF: the loop test's output commands
    /// (generic 002: command 40; 371201 LoopTest2/3/4 and 372101 LoopTest2: read 130, write 140)
    /// and the write protect and signal characterizer data models (022, 129). The loop test,
    /// write protect and signal characterizer view models hold WPF types and are not run; nor is
    /// the TC user table (142/109), whose host interface ITCUserTableCommunicationFunction has
    /// WPF types in ShowMessageBox's signature, so nothing implementing it loads under Mono.
    /// </summary>
    public class QualeNorJobTests
    {
        private static byte[] BigEndian(float value)
        {
            return Enumerable.Reverse(BitConverter.GetBytes(value)).ToArray();
        }

        /// <summary>Command 130 reply: 2 status + 2 id bytes, AO slots 0..3 (4 bytes each, slot n filled with n + 1 unless given), DO mode 5,5, DO value 6,6.</summary>
        private static byte[] Reply130(int slot, byte[] ao)
        {
            return new byte[] { 0, 0, 0, 1 }.Concat(Slots(slot, ao)).Concat(new byte[] { 5, 5, 6, 6 }).ToArray();
        }

        private static IEnumerable<byte> Slots(int slot, byte[] ao)
        {
            return Enumerable.Range(0, 4).SelectMany(n => n == slot ? ao : Enumerable.Repeat((byte)(n + 1), 4));
        }

        private static ILoopTestCommunicationData Command(LoopTestCommunicationDataModel model, string key)
        {
            ILoopTestCommunicationData data = null;
            Assert.True(model.GetCommunicationData(key, ref data), key);
            return data;
        }

        [Fact]
        public void LoopTest2SetsTheOutputThroughCommand140KeepingTheOtherSimulateSlotsAndReadsTheModeBack()
        {
            var model = new LoopTest2CommunicationDataModel371201(null);
            var read = Command(model, LoopTestCommunicationDataModel.KeyReadTestMode);
            var mode = Command(model, LoopTestCommunicationDataModel.KeyWriteTestMode);
            var value = Command(model, LoopTestCommunicationDataModel.KeyWriteTestValue);
            Assert.Equal(new short[] { 130, 140, 140 }, new[] { read.Cmd, mode.Cmd, value.Cmd });
            Assert.False(model.NeedTakeBackTestValue);
            Assert.True(model.NeedTakeBackTestMode);

            Assert.True(read.CheckResponseData(Reply130(1, new byte[4])));
            Assert.False(model.IsPreviousTestModeState());

            mode.CreateRequestData(new byte[] { 1 });
            Assert.True(model.IsCurrentTestModeState());
            Assert.Equal(new byte[] { 0, 1, 1, 1, 1, 1, 0x40, 0x80, 0, 0, 3, 3, 3, 3, 4, 4, 4, 4, 5, 5, 6, 6 }, mode.Data);

            var twelve = BigEndian(12f);
            value.CreateRequestData(twelve);
            Assert.Equal(twelve, value.Data.Skip(6).Take(4));
            Assert.Equal(22, value.Data.Length);

            // The device answers the next read with the output set; the mode before the test stays
            // the one first read, so it is put back (off) when the test ends.
            Assert.True(read.CheckResponseData(Reply130(1, twelve)));
            Assert.True(model.IsCurrentTestModeState());
            Assert.False(model.IsPreviousTestModeState());
            Assert.False(read.CheckResponseData(null));

            mode.CreateRequestData(new byte[] { 0 });
            Assert.False(model.IsCurrentTestModeState());
            Assert.Equal(new byte[4], mode.Data.Skip(6).Take(4));
        }

        [Theory]
        [InlineData(3, 2)]
        [InlineData(4, 3)]
        public void LoopTest3And4DriveTheirOwnAnalogOutputSlot(int loopTest, int slot)
        {
            // Built with new: reflection over the constructor would load LoopTestDataModel (WPF ImageSource).
            var model = loopTest == 3 ? new LoopTest3CommunicationDataModel371201(null) : new LoopTest4CommunicationDataModel371201(null);
            var read = Command(model, LoopTestCommunicationDataModel.KeyReadTestMode);
            var mode = Command(model, LoopTestCommunicationDataModel.KeyWriteTestMode);
            var value = Command(model, LoopTestCommunicationDataModel.KeyWriteTestValue);

            Assert.True(read.CheckResponseData(Reply130(slot, new byte[4])));
            mode.CreateRequestData(new byte[] { 1 });
            Assert.Equal(new byte[] { 0, 1 }.Concat(Slots(slot, BigEndian(4f))).Concat(new byte[] { 5, 5, 6, 6 }), mode.Data);
            value.CreateRequestData(BigEndian(12f));
            Assert.Equal(new byte[] { 0, 1 }.Concat(Slots(slot, BigEndian(12f))).Concat(new byte[] { 5, 5, 6, 6 }), value.Data);

            Assert.True(read.CheckResponseData(Reply130(slot, BigEndian(12f))));
            Assert.True(model.IsCurrentTestModeState());
            Assert.False(model.IsPreviousTestModeState());
        }

        [Theory]
        [InlineData(0x08, 0x00, true)]
        [InlineData(0x0C, 0xFF, true)]
        [InlineData(0x04, 0x00, false)]
        [InlineData(0xF3, 0xFF, false)]
        public void LoopTest3RunsOnlyWithAnAdvancedAnalogIoModule(int high, int low, bool valid)
        {
            var model = new LoopTest3CommunicationDataModel371201(null);
            var replies = new Dictionary<string, byte[]> { { "v_hardware_devices", new[] { (byte)high, (byte)low } } };

            Assert.Equal(valid, model.IsValidCondition(replies));
        }

        [Fact]
        public void LoopTest2Of372101SwitchesTheTestModeEchoingBothAnalogOutputValues()
        {
            var model = new Welbetor.Dtm.QualeNor._372101.LoopTest2CommunicationDataModel372101(null);
            var read = Command(model, LoopTestCommunicationDataModel.KeyReadTestMode);
            var mode = Command(model, LoopTestCommunicationDataModel.KeyWriteTestMode);
            var value = Command(model, LoopTestCommunicationDataModel.KeyWriteTestValue);
            Assert.Equal(new byte[] { 0, 10 }, read.Data);
            // 2 status + 2 id bytes, AO test mode (2), AO values 0 and 1 (4 each), DO test, DO value, cal DO test, cal DO value (2 each).
            byte[] tail = { 5, 5, 6, 6, 7, 7, 8, 8 };
            Assert.True(read.CheckResponseData(new byte[] { 0, 0, 0, 10, 0, 0, 1, 1, 1, 1, 2, 2, 2, 2 }.Concat(tail).ToArray()));
            Assert.False(model.IsCurrentTestModeState());

            value.CreateRequestData(BigEndian(12f));
            Assert.Equal(new byte[] { 0, 10, 0, 0, 1, 1, 1, 1 }.Concat(BigEndian(12f)).Concat(tail), value.Data);

            mode.CreateRequestData(new byte[] { 1 });
            Assert.Equal(new byte[] { 0, 10, 0, 2, 1, 1, 1, 1, 2, 2, 2, 2 }.Concat(tail), mode.Data);
        }

        [Fact]
        public void GenericLoopTestWritesTheValueWithCommand40AndReadsEnumCodesFromTheFirstByte()
        {
            var model = new LoopTestCommunicationDataModel();
            ILoopTestCommunicationData value = null, read = null;
            Assert.False(model.GetCommunicationData(LoopTestCommunicationDataModel.KeyReadTestMode, ref read));
            Assert.True(model.GetCommunicationData(LoopTestCommunicationDataModel.KeyWriteTestValue, ref value));
            Assert.Equal(40, value.Cmd);
            value.CreateRequestData(new byte[] { 0x41, 0x40, 0, 0 });
            Assert.Equal(new byte[] { 0x41, 0x40, 0, 0 }, value.Data);

            var vars = new Dictionary<string, string> { { "variable_code", "loop_current_mode" } };
            var replies = new Dictionary<string, byte[]> { { "loop_current_mode", new byte[] { 3, 9 } } };
            Assert.Equal(3, LoopTestCommunicationDataModel.ParseEnumValue("variable_code", vars, replies));
        }

        [Theory]
        [InlineData(typeof(Welbetor.Dtm.QualeNor._375d01.WriteProtect.WriteProtectDataModel))]
        [InlineData(typeof(Welbetor.Dtm.QualeNor._37540a.WriteProtect.WriteProtectDataModel))]
        public void WriteProtectDataModelNamesWhatTheWriteProtectViewLooksUp(Type model)
        {
            // 002's WriteProtectViewModel reads these two properties by name and then indexes them.
            object instance = Activator.CreateInstance(model);
            var variables = (Dictionary<string, string>)model.GetProperty("VariableList").GetValue(instance);
            var methods = (Dictionary<string, string>)model.GetProperty("MethodList").GetValue(instance);
            Assert.Equal("write_protect", variables["write_protect"]);
            Assert.Equal("ejx_method_write_enable_10min", methods["method_write_enable_10min"]);
            Assert.Equal("ejx_method_change_to_new_password", methods["method_change_to_new_password"]);
        }

        [Fact]
        public void SignalCharacterizerDataModelIsFoundByNameAndHoldsEveryPointTheViewReads()
        {
            // 002's SignalCharacterizerViewModel loads "<assembly name>.SCDataModel" from the device
            // part and reads VariableList by key: x1..x9, y1..y9 and num_of_points.
            var assembly = typeof(Welbetor.Dtm.QualeNor._375d01.SCDataModel).Assembly;
            Type type = assembly.ManifestModule.GetType(assembly.GetName().Name + ".SCDataModel", false);
            Assert.NotNull(type);
            object model = Activator.CreateInstance(type);
            var variables = (Dictionary<string, string>)type.GetProperty("VariableList").GetValue(model, null);
            var status = (Dictionary<string, string>)type.GetProperty("SpecificStatusVariable").GetValue(model, null);

            var keys = Enumerable.Range(1, 9).SelectMany(n => new[] { "x" + n, "y" + n }).Concat(new[] { "num_of_points" });
            Assert.All(keys, key => Assert.Equal(key, variables[key]));
            Assert.NotEmpty(status);
        }
    }
}
