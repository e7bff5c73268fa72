using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ModuleHost;
using Xunit;
using Xunit.Abstractions;

namespace Welbetor.Tests
{
    /// <summary>
    /// The legacy Windows Forms modules (019, 077, 093, 108, 032, 050, 095, 148) run their jobs in the module host
    /// stand-in (stubs/ModuleHost): its SDK manager over the field device stand-in (PV 12.5 kPa, analog output 6 mA,
    /// tag PT-101), the modules' configuration files from Data\ beside the test assembly, and the module's page in a
    /// Form with its own message loop on an STA thread (Windows Forms needs X: the tests run under xvfb-run). The EJX
    /// service panels (093, 108) are WPF pages, so the host runs their readers without a Form over 075's
    /// CommInterface, which holds one connection for the process. Windows Forms holds its open forms for the process
    /// (the jobs and other UI tests close forms they find there), so these tests run alone, after the parallel ones.
    /// The host hands a module the outcome of its requests through the thread's WindowsFormsSynchronizationContext,
    /// which under Mono posts to one static control made on the first thread that built a Control in the process;
    /// each job's thread lends it a control of its own for the run, so a job does not post to a thread that has ended
    /// (an earlier job's or test's).
    /// </summary>
    [Collection("Module host")]
    public class ModuleHostJobTests : IDisposable
    {
        private readonly ITestOutputHelper output;

        public ModuleHostJobTests(ITestOutputHelper output)
        {
            this.output = output;
        }

        public void Dispose()
        {
            CommInterface.SetDevice(null);
        }

        private T Run<T>(string input, Action<T> before = null) where T : ModuleJob, new()
        {
            var job = new T { Manager = ModuleHost.Program.CreateManager(), Input = input };
            before?.Invoke(job);
            return ModuleHostRun.Run(job, output);
        }

        [Fact]
        public void LoopTestFixesTheOutputCurrentUntilStopped()
        {
            var job = Run<LoopTestJob>("12");
            Assert.Contains("loop test: fixed output 12.000 mA, device loop current 12.000 mA, analog output read back 12.000 mA", job.Result);
            Assert.Equal(0f, job.Manager.Device.FixedCurrent);
            Assert.Contains(job.Result, line => line.StartsWith("loop test: stopped, analog output read back 6.000 mA"));
        }

        [Theory]
        [InlineData("rcct3:ao2:12", "loop test: device RCCT3, output AO2, analog output 8.000 mA, Secondary Variable (SV) 25 degC", "loop test: stopped, analog output read back 8.000 mA")]
        [InlineData("dyftemp:12", "loop test: device DYF, analog output 8.000 mA, Temperature(Temp) 25 degC", "loop test: stopped, analog output read back 8.000 mA")]
        public void LoopTestOfADeviceVariantFixesItsOutputThroughItsReader(string input, string first, string stopped)
        {
            var job = Run<LoopTestJob>(input);
            Assert.Equal(first, job.Result.First());
            Assert.Contains("loop test: fixed output 12.000 mA, device loop current 12.000 mA, analog output read back 12.000 mA", job.Result);
            Assert.StartsWith(stopped, job.Result.Last());
        }

        [Theory]
        [InlineData("25", "loop test: test output 25 mA refused by the dialog (valid 3.199992 to 21.6 mA)")]
        [InlineData("protect:12", "loop test: ended by the device, status 'In write protect mode'")]
        public void LoopTestOutputOutsideTheRangeOrOnAWriteProtectedDeviceIsNotFixed(string input, string expected)
        {
            var job = Run<LoopTestJob>(input);
            Assert.Contains(job.Result, line => line.StartsWith(expected));
            Assert.DoesNotContain(job.Result, line => line.StartsWith("loop test: fixed output"));
            Assert.Equal(0f, job.Manager.Device.FixedCurrent);
        }

        [Theory]
        [InlineData("pulse:50", 180, new byte[] { 0x42, 0x48, 0x00, 0x00 })]
        [InlineData("status:on", 181, new byte[] { 1 })]
        public void PulseStatusLoopTestSendsTheTestValueForTheContactOutputThenEndsTheTest(string input, int command, byte[] request)
        {
            var job = Run<PulseStatusLoopTestJob>(input);
            Assert.Equal(request, job.Manager.Device.LastRequest[command]);
            Assert.True(job.Manager.Device.LastRequest.ContainsKey(162), string.Join("\n", job.Result));
            Assert.Contains(job.Result, line => line.EndsWith("button now 'Start'"));
        }

        [Fact]
        public void MemoryReadGivesTheDeviceMemoryAtTheAddress()
        {
            var job = Run<MemoryReadJob>("00002B30,4", j =>
            {
                j.Manager.Device.Memory[0x2B30] = 0xEF;
                j.Manager.Device.Memory[0x2B31] = 0xBE;
                j.Manager.Device.Memory[0x2B32] = 0xAD;
                j.Manager.Device.Memory[0x2B33] = 0xDE;
            });
            Assert.Equal(new[] { "memory read: device EJX (FF), address 00002B30 length 4: data DEADBEEF" }, job.Result);
        }

        [Fact]
        public void ServicePanelGeneralReadGivesTheOrderIdAndSoftwareDescription()
        {
            var job = Run<MemoryReadJob>("general");
            Assert.True(job.Succeeded, string.Join("\n", job.Result));
            Assert.Contains("Extra No.      \t, SO-0001", job.Result);
            Assert.Contains("Soft Description\t, Standard", job.Result);
            Assert.Equal("Recover Count  \t, 0", job.Result.Last());
        }

        [Fact]
        public void DiagnosisUploadReportsTheDeviceInformationAndMaximumRanges()
        {
            var job = Run<DiagnosisJob>(null);
            Assert.Equal("EJX (FF) - Diagnosis Information", job.Result[0]);
            Assert.Contains(job.Result, line => line.StartsWith("PD Tag ") && line.EndsWith(", PT-101"));
            Assert.Contains(job.Result, line => line.StartsWith("DP Max Range ") && line.EndsWith(", 100.000"));
            Assert.Contains(job.Result, line => line.StartsWith("SP Max Range ") && line.EndsWith(", 16000.0"));
        }

        /// <summary>
        /// The history records the device gives for the record each selection of TEST_KEY1 names (counts low byte
        /// first), decoded into the report with the error record, its interval and the last memory counter of the
        /// table.
        /// </summary>
        [Fact]
        public void DiagnosisDecodesTheRecordsTheDeviceHoldsForEachSelection()
        {
            var job = Run<DiagnosisJob>("STB.TEST_KEY3/1481/1E=1200 STB.TEST_KEY3/1481/1F=0500 STB.TEST_KEY3/1481/1=0000008000000000 STB.TEST_KEY3/1481/B=0340 @400132=0700");
            string report = string.Join("\n", job.Result);
            Assert.Contains("RunTime                            \t, 18\nErrRec                             \t, 5\n", report);
            Assert.Contains("Record 1 (latest):\n  Time interval (now->1): 1day 0hour 0min 0sec\n  AL.01 C sensor frequency(fc) is out of range\nRecord 2:", report);
            Assert.Contains("Fr Outside                         \t, 7", report);
        }

        [Fact]
        public void AxfServiceStaysClosedForAWrongPassword()
        {
            var job = Run<AxfServiceJob>("not-the-password");
            Assert.Equal(new[]
            {
                "AXF service: message box 'IDM_SERVICE_PASSWORD_CAPTION': 'IDM_SERVICE_PASSWORD_MSG'",
                "AXF service: the password dialog asks again; cancelled",
                "AXF service: password refused, the service stays closed",
            }, job.Result);
        }

        [Fact]
        public void YtaProcessVariableShowsTheSensorAndTheAnalogOutputInPercentOfTheSpan()
        {
            var job = Run<YtaPvJob>("4.8,30.5");
            Assert.StartsWith("YTA PV: Sensor1: 30.50 degC", job.Result[0]);
            Assert.Equal("YTA PV: AO: 4.800 mA = 5.00 %, range 0.00 to 100.00 degC", job.Result[2]);
        }

        [Fact]
        public void DeviceStatusMarksTheSetBitsAsActive()
        {
            var job = Run<DeviceStatusJob>("90");
            Assert.Equal(new[] { "Status 1 bit 4 (warning)  <- active warning", "Status 1 bit 7 (warning)  <- active warning" },
                job.Result.Where(line => line.Contains("<- active")).Select(line => line.Trim()).ToArray());
        }

        [Fact]
        public void DeviceStatusTakesTheNe107CaptionsWhenTheAlarmDisplayIsOne()
        {
            var job = Run<DeviceStatusJob>("21 alarm_display=1");
            Assert.Equal(new[] { "F: status 1 bit 0 (failure)  <- active error", "S: status 1 bit 5 (out of specification)  <- active warning" },
                job.Result.Where(line => line.Contains("<- active")).Select(line => line.Trim()).ToArray());
        }

        [Fact]
        public void DeviceStatusTakesTheNe107CaptionsOfTheShownBitsWhenTheAlarmDisplayChangesWithNormalEntriesHidden()
        {
            var job = Run<FilteredDeviceStatusJob>("21 alarm_display=0");
            Assert.Equal(new[] { "F: status 1 bit 0 (failure)  <- active error", "S: status 1 bit 5 (out of specification)  <- active warning" },
                job.Result.Where(line => line.Contains("<- active")).Select(line => line.Trim()).ToArray());
        }

        /// <summary>
        /// The device status job with the normal entries hidden (Normal unchecked in CheckErrorWarning), then the alarm
        /// display switched to 1 by the host.
        /// </summary>
        private class FilteredDeviceStatusJob : DeviceStatusJob
        {
            public override void Start()
            {
                object status = Field(Field(this, "page"), "deviceStatus1");
                Type flags = status.GetType().Assembly.GetType("ElteNex.CheckErrorWarningEventArgs");
                Call(status, "onFilterFlagChanged", null, Activator.CreateInstance(flags, false, true));
                Manager.SetValue("alarm_display", (byte)1);
                base.Start();
            }
        }

        [Fact]
        public void ParameterListWritesThroughTheWriteMenuAndShowsTheNewValue()
        {
            var job = Run<ParListJob>("3.75");
            Assert.Contains("parameter list: write damping = 3.75 through menu_write: sent", job.Result);
            Assert.StartsWith("parameter list: damping now 3.75;", job.Result.Last());
            // Read by name: the property's type is in the SDK type library, which the tests do not compile against
            // (ModuleHost is referenced with ExcludeAssets="compile").
            var processing = (DDProcessing)typeof(SdkManager).GetProperty("DDProcessing").GetValue(job.Manager);
            Assert.Equal(new[] { "menu_write: damping = 3.75" }, processing.Writes);
        }
    }

    /// <summary>
    /// Runs a module host job on its own STA thread, with Windows Forms' marshaling control pointed at a control of
    /// that thread for the run: under Mono the context posts to the control made first in the process, which a
    /// finished thread no longer serves.
    /// </summary>
    internal static class ModuleHostRun
    {
        private static readonly FieldInfo MarshalingControl =
            typeof(WindowsFormsSynchronizationContext).GetField("invoke_control", BindingFlags.Static | BindingFlags.NonPublic);

        public static T Run<T>(T job, ITestOutputHelper output) where T : ModuleJob
        {
            bool ok = false;
            Exception failure = null;
            var ui = new Thread(() =>
            {
                var marshaling = new Control();
                marshaling.CreateControl();
                object saved = MarshalingControl?.GetValue(null);
                MarshalingControl?.SetValue(null, marshaling);
                try
                {
                    ok = ModuleHost.Program.Run(job);
                }
                catch (Exception e)
                {
                    failure = e;
                }
                finally
                {
                    MarshalingControl?.SetValue(null, saved);
                    marshaling.Dispose();
                }
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            Assert.True(ui.Join(TimeSpan.FromSeconds(120)), "the job did not end");
            foreach (string line in job.Result)
                output.WriteLine(line);
            Assert.Null(failure);
            Assert.True(ok, string.Join("\n", job.Result));
            Assert.DoesNotContain(job.Result, line => line.StartsWith("exception in the module") || line.StartsWith("timed out"));
            return job;
        }
    }

    [CollectionDefinition("Module host", DisableParallelization = true)]
    public class ModuleHostCollection
    {
    }
}
