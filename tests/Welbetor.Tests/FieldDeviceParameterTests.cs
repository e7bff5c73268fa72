/*
 * Exercises the connection layer and the float parameter variable against a device object
 * registered with CommInterface. xUnit builds a new class instance for each test, so the
 * constructor connects a fresh device before each test and Dispose disconnects it afterwards.
 * Tests define the raw bytes a parameter holds, read or write through the variable, then inspect
 * the bytes the device keeps.
 */
using System;
using System.Linq;
using QualeNor.Model;
using QualeNor.Model.Variables;
using Xunit;
using Device = FieldDevice.Device;

namespace Welbetor.Tests
{
    /// <summary>
    /// The QualeNor parameter model (063) talks to the device through
    /// 075's CommInterface, which the frame connects with SetDevice; the device is the FieldDevice
    /// stand-in. CommInterface holds one connection for the process, so these tests run one at a
    /// time. FF floats are IEEE 754, most significant byte first.
    /// </summary>
    [Collection("Field device connection")]
    public class FieldDeviceParameterTests : IDisposable
    {
        private readonly Device device = new Device { Tag = "FT-101" };

        public FieldDeviceParameterTests()
        {
            CommInterface.SetDevice(device);
        }

        public void Dispose()
        {
            CommInterface.SetDevice(null);
        }

        private static byte[] BigEndian(float value)
        {
            // BitConverter gives the host's byte order, least significant byte first on
            // little-endian machines. Reversing that yields the big-endian form, for example 2.5f
            // as 40-20-00-00.
            return BitConverter.GetBytes(value).Reverse().ToArray();
        }

        private static VariableFloat Damping()
        {
            // A single of 4 bytes with read and write access. The cast throws InvalidCastException
            // if the factory returns any other variable type.
            var info = new ParameterInfo("Damping", "STB", "DAMPING", "", TValueType.VALTYPE_SINGLE, 4, false,
                ParameterAccessibility.READ | ParameterAccessibility.WRITE);
            return (VariableFloat)VariableFactory.CreateVariable(info);
        }

        // ---- 075 ----

        [Fact]
        public void TheConnectedDeviceAnswersAndADisconnectedOneDoesNot()
        {
            device.Define("STB", "DAMPING", "", BigEndian(2f));
            bool connected;
            string tag = "";

            CommInterface.IsConnected(out connected);
            Assert.True(connected);
            Assert.Equal(0, CommInterface.GetTagName(ref tag));
            Assert.Equal("FT-101", tag);

            // After disconnecting mid-test, the same read returns a negative code and leaves the
            // buffer null.
            CommInterface.SetDevice(null);
            byte[] data = new byte[4];
            short[] length = { 4 };
            CommInterface.IsConnected(out connected);
            Assert.False(connected);
            Assert.True(CommInterface.CommExReadFF("STB", "DAMPING", "", ref data, ref length) < 0);
            Assert.Null(data);
        }

        // ---- 063 ----

        [Fact]
        public void FloatVariableReadsTheDeviceValueAndWritesAnEditedOneBack()
        {
            device.Define("STB", "DAMPING", "", BigEndian(2.5f));
            var damping = Damping();

            Assert.True(damping.Read());
            Assert.Equal(2.5f, damping.Value);
            Assert.False(damping.Modified);

            // Setting the display text marks the variable modified. Write then sends 8.25f, whose
            // big-endian bytes are 41-04-00-00.
            damping.DisplayValue = "8.25";
            Assert.True(damping.Modified);
            Assert.True(damping.Write());

            byte[] stored;
            device.Read("STB", "DAMPING", "", out stored);
            Assert.Equal(BigEndian(8.25f), stored);
        }

        [Fact]
        public void TextThatIsNotANumberIsMarkedInvalid()
        {
            var damping = Damping();

            // Text that does not parse still counts as a change, so InvalidValue and Modified are
            // both set.
            damping.DisplayValue = "fast";

            Assert.True(damping.InvalidValue);
            Assert.True(damping.Modified);
        }

        [Fact]
        public void AWriteTheDeviceRefusesWhileWriteProtectedIsACommunicationErrorAndChangesNothing()
        {
            device.Define("STB", "DAMPING", "", BigEndian(2.5f));
            // Protection is set before the variable exists. The refused write must throw and leave
            // the bytes of 2.5f in place.
            device.WriteProtected = true;
            var damping = Damping();
            damping.DisplayValue = "8.25";

            Assert.Throws<VariableCommException>(() => damping.Write());

            byte[] stored;
            device.Read("STB", "DAMPING", "", out stored);
            Assert.Equal(BigEndian(2.5f), stored);
        }
    }
}
