/*
 * Checks the DYF service panels and their variable tables against a FieldDevice.Device installed
 * as the shared connection for each test. The constructor defines only the block-mode target. Each
 * test defines the parameters it touches, then runs a table read or write, a panel open and close,
 * or a background batch through RunBatch, and reads the raw bytes back with Stored. Dispose
 * detaches the device and zeroes the static mode counters so that one test's failure does not
 * carry over into the next.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using QualeNor.Service;
using QualeNor.Service.DYF.Model;
using Xunit;
using Device = FieldDevice.Device;
using EnumItem = FieldDevice.EnumItem;

namespace Welbetor.Tests
{
    /// <summary>
    /// Part 101, the DYF service panels, on the FF device stand-in through 075's CommInterface.
    /// Panel 1 enables service writes with "SV" (0x53 0x56) in TB.TEST_1 and puts the saved bytes
    /// back on close; both steps and every queued batch run inside a TB block mode change
    /// (MODE_BLK.TARGET set to 1, then the saved mode written back). Write failures of the
    /// numeric tuning values are tolerated; others are communication errors.
    /// </summary>
    [Collection("Field device connection")]
    public class DyfServiceTests : IDisposable
    {
        /// <summary>
        /// This is the block mode every test starts in. The panel and batch tests assert that
        /// MODE_BLK.TARGET is back at this value after the temporary switch to 1.
        /// </summary>
        private const byte AutoMode = 0x10;
        /// <summary>
        /// xUnit builds a new class instance for each test, so each test gets its own device and
        /// its own parameter definitions.
        /// </summary>
        private readonly Device device = new Device();

        /// <summary>
        /// Only the mode target is predefined. Any parameter a test leaves undefined, such as
        /// TB.TEST_1 in the enable-failure test, makes the matching device access fail.
        /// </summary>
        public DyfServiceTests()
        {
            device.Define("TB", "MODE_BLK", "TARGET", new[] { AutoMode });
            // CommInterface holds the device statically, which is why the class sits in the shared
            // collection. Tests in one xUnit collection do not run in parallel, so they cannot
            // swap the device under each other.
            CommInterface.SetDevice(device);
        }

        public void Dispose()
        {
            // Detaching the device means a later test that never calls SetDevice cannot reach this
            // test's device.
            CommInterface.SetDevice(null);
            // DYFDevice counts block mode changes in static fields; a service step that throws
            // leaves them unbalanced, which would keep later tests from restoring the mode.
            typeof(DYFDevice).GetField("InitCounter", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, 0);
            // GetField returns null if either field is renamed. SetValue would then throw a
            // NullReferenceException in Dispose and fail every test in the class.
            typeof(DYFDevice).GetField("ModeChanged", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
        }

        /// <summary>
        /// Reads the bytes as the device holds them, bypassing the service's own conversion. The
        /// element is empty for plain parameters; otherwise it names a record member such as
        /// TARGET.
        /// </summary>
        private byte[] Stored(string block, string parameter, string element = "")
        {
            byte[] value;
            device.Read(block, parameter, element, out value);
            return value;
        }

        /// <summary>
        /// Runs a service batch on its worker and waits for it; the worker posts to the thread pool.
        /// </summary>
        private static void RunBatch(DeviceService service, Func<bool> start)
        {
            // Clearing the context makes the worker post its completion to the thread pool, so the
            // callback can run while this thread blocks in done.Wait. The finally block puts the
            // previous context back even when an assertion throws.
            var context = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(null);
            try
            {
                using (var done = new ManualResetEventSlim())
                {
                    Exception error = null;
                    // The handler is assigned before start(), so a batch that finishes at once
                    // still signals. e.Error carries any exception thrown on the worker, and it is
                    // asserted null below rather than lost.
                    service.RunWorkerCompleted = (s, e) => { error = e.Error; done.Set(); };
                    Assert.True(start());
                    // A false start() means the batch was not started. The 30-second wait turns a
                    // worker that never completes into a test failure instead of a hang.
                    Assert.True(done.Wait(TimeSpan.FromSeconds(30)));
                    Assert.Null(error);
                }
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(context);
            }
        }

        /// <summary>
        /// Each call builds and initializes a new table. A read-back through it therefore cannot
        /// reuse display text cached by the table that did the write.
        /// </summary>
        private static DYFRev3Service1Variables Service1Table()
        {
            var table = new DYFRev3Service1Variables();
            table.Initialize();
            return table;
        }

        [Fact]
        public void ARateLimitWrittenThroughTheTableIsWhatAFreshTableReads()
        {
            // Rate limit lives in TB.TEST_5 as four bytes. They start at zero, so the bytes
            // checked afterwards can only come from the write.
            device.Define("TB", "TEST_5", "", new byte[4]);
            var rateLimit = Service1Table().FindVariable("Rate limit");

            rateLimit.DisplayValue = "2.5";
            Assert.True(rateLimit.Write());

            // These bytes are 2.5 as a big-endian IEEE 754 single. The sign is 0, exponent bits
            // 128 give 2^1, and mantissa 0x200000 adds 0.25, so 1.25 x 2 = 2.5.
            Assert.Equal(new byte[] { 0x40, 0x20, 0x00, 0x00 }, Stored("TB", "TEST_5"));
            var readBack = Service1Table().FindVariable("Rate limit");
            // Reading through a second table shows the conversion works in both directions: the
            // same four bytes come back as the text 2.5.
            Assert.True(readBack.Read());
            Assert.Equal("2.5", readBack.DisplayValue);
        }

        [Fact]
        public void TlaModeShowsTheLabelOfItsByteAndWritesTheValueOfAChosenLabel()
        {
            // TLA mode is a one-byte list value. Byte 1 reads as Fix, and choosing Tracking stores
            // byte 2.
            device.Define("TB", "TEST_3", "", new byte[] { 1 });
            var tlaMode = Service1Table().FindVariable("TLA mode");

            Assert.True(tlaMode.Read());
            Assert.Equal("Fix", tlaMode.DisplayValue);

            tlaMode.DisplayValue = "Tracking";
            Assert.True(tlaMode.Write());
            Assert.Equal(new byte[] { 2 }, Stored("TB", "TEST_3"));
        }

        [Fact]
        public void OpeningPanel1EnablesServiceWritesAndClosingItPutsTheSavedBytesBack()
        {
            // The prior bytes 0x12 0x34 are what closing must restore. They differ from the enable
            // code, so the restore is visible.
            device.Define("TB", "TEST_1", "", new byte[] { 0x12, 0x34 });
            var service = new DYFRev3Service1();

            Assert.True(service.InitializeService());
            // The target is already back at AutoMode when InitializeService returns, so the switch
            // to 1 is undone within the open step itself.
            Assert.Equal(new byte[] { 0x53, 0x56 }, Stored("TB", "TEST_1"));
            Assert.Equal(new[] { AutoMode }, Stored("TB", "MODE_BLK", "TARGET"));

            service.CloseService();
            Assert.Equal(new byte[] { 0x12, 0x34 }, Stored("TB", "TEST_1"));
            Assert.Equal(new[] { AutoMode }, Stored("TB", "MODE_BLK", "TARGET"));
            Assert.False(service.HasCommError);
        }

        [Fact]
        public void WithoutABlockModeToChangeServiceWritesAreNotEnabledAndACommErrorIsFlagged()
        {
            // This device has no MODE_BLK, so the mode change fails. TEST_1 then stays at 0x12
            // 0x34, which shows the enable write is not reached when the mode cannot be switched.
            var noModeBlock = new Device();
            noModeBlock.Define("TB", "TEST_1", "", new byte[] { 0x12, 0x34 });
            CommInterface.SetDevice(noModeBlock);
            var service = new DYFRev3Service1();

            Assert.False(service.InitializeService());

            Assert.True(service.HasCommError);
            byte[] key;
            noModeBlock.Read("TB", "TEST_1", "", out key);
            Assert.Equal(new byte[] { 0x12, 0x34 }, key);
        }

        [Fact]
        public void WhenEnablingFailsTheBlockModeIsStillRestored()
        {
            // Here the mode change succeeds but TB.TEST_1 is undefined, so enabling fails. The
            // target still ends at AutoMode, which shows the restore also runs on this failure
            // path.
            var service = new DYFRev3Service1();   // no TB.TEST_1 in the device

            Assert.False(service.InitializeService());

            Assert.True(service.HasCommError);
            Assert.Equal(new[] { AutoMode }, Stored("TB", "MODE_BLK", "TARGET"));
        }

        [Fact]
        public void ABatchReadsTheSignalProcessingControlAndLeavesTheBlockModeAsItWas()
        {
            // values[i] is defined for parameters[i], and the expected texts below follow the same
            // order. TEST_3 byte 2 shows as Tracking and TEST_5's bytes as 2.5. TEST_62 byte 1
            // shows as Hard only via the device list, and the rest show as plain numbers.
            byte[][] values = { new byte[] { 2 }, new byte[] { 7 }, new byte[] { 0x40, 0x20, 0, 0 }, new byte[] { 1 },
                new byte[] { 3 }, new byte[] { 4 }, new byte[] { 5 }, new byte[] { 60 } };
            string[] parameters = { "TEST_3", "TEST_4", "TEST_5", "TEST_62", "TEST_6", "TEST_7", "TEST_8", "TEST_9" };
            for (int i = 0; i < parameters.Length; i++)
                device.Define("TB", parameters[i], "", values[i]);
            // Maxband mode takes its texts from the device, not from its own list.
            device.SetEnumList("TB", "TEST_62", "", new[] { new EnumItem(1, "Hard only"), new EnumItem(2, "Soft & Hard") });
            var service = new DYFRev3Service1();

            RunBatch(service, service.ReadSignalProcessingControl);

            Assert.False(service.HasCommError);
            Assert.Equal(new[] { "Tracking", "7", "2.5", "Hard only", "3", "4", "5", "60" },
                service.SignalProcessingControl.Select(v => v.DisplayValue));
            Assert.Equal(new[] { AutoMode }, Stored("TB", "MODE_BLK", "TARGET"));
        }

        [Theory]
        [InlineData("Rate limit", false)]
        [InlineData("TLA mode", true)]
        public void AWriteTheDeviceRefusesIsToleratedOnlyForTheTuningValues(string name, bool commError)
        {
            // Both parameters are defined read-only, so any write to them fails. Only the variable
            // under test is queued in the batch.
            device.Define("TB", "TEST_5", "", new byte[4], writable: false);
            device.Define("TB", "TEST_3", "", new byte[1], writable: false);
            var service = new DYFRev3Service1();
            var variable = service.VariableTable.FindVariable(name);
            // Fix is one of TLA mode's labels and 1.5 is a number, so each text converts and the
            // write reaches the device.
            variable.DisplayValue = name == "TLA mode" ? "Fix" : "1.5";

            RunBatch(service, () => service.WriteVariables(new[] { variable }.ToList()));

            // A refused Rate limit write leaves HasCommError false, while a refused TLA mode write
            // sets it.
            Assert.Equal(commError, service.HasCommError);
        }

        // ---- panel 2 (its serial number and vortex frequency writes show a WPF MessageBox, so they do not run here) ----

        [Fact]
        public void OpeningPanel2UnlocksTheDyfKeyAndClosingItPutsTheSavedKeyBack()
        {
            // The saved key 0x00 0x01 must come back on close. Opening writes 0x46 0x4D in its
            // place.
            device.Define("TB", "TEST_27", "", new byte[] { 0x00, 0x01 });
            var service = new DYFRev3Service2();

            Assert.True(service.InitializeService());
            Assert.Equal(new byte[] { 0x46, 0x4D }, Stored("TB", "TEST_27"));

            service.CloseService();
            Assert.Equal(new byte[] { 0x00, 0x01 }, Stored("TB", "TEST_27"));
            Assert.Equal(new[] { AutoMode }, Stored("TB", "MODE_BLK", "TARGET"));
        }

        [Fact]
        public void Panel2ReadsTheSensorSerialNumberUpToItsZeroPadding()
        {
            // This is 32 bytes: eight ASCII characters followed by 24 zero bytes, which the
            // display text drops.
            device.Define("TB", "SENSOR_SN", "", Encoding.ASCII.GetBytes("S1234567").Concat(new byte[24]).ToArray());
            var service = new DYFRev3Service2();

            RunBatch(service, service.ReadSensorSerialNumber);

            Assert.False(service.HasCommError);
            Assert.Equal("S1234567", service.SensorSerialNumber.DisplayValue);
        }
    }
}
