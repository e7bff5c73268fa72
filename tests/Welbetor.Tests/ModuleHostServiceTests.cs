using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using FieldDevice;
using ModuleHost;
using Xunit;
using Xunit.Abstractions;

namespace Welbetor.Tests
{
    /// <summary>
    /// The legacy service modules 137 (EJA service), 131 (EJX service 1, diagnosis report) and 115 (EJX service 2)
    /// in the module host stand-in (stubs/ModuleHost), as in ModuleHostJobTests: each job on its own STA thread
    /// with a marshaling control of its own (Mono's WindowsFormsSynchronizationContext), collection "Module host".
    /// The host's jobs start a module as the frame did, behind its service password: a wrong password is refused
    /// and the module reads nothing. The reading tests begin behind that check: after Initialize with the host's
    /// manager they call the module's InitNormalFlow(true) and cancel the password dialog that the module opens
    /// once it has the user level; the device stand-in answers the module's HART commands (SetHartData), and the
    /// host's communication server records the commands the module sent.
    /// </summary>
    [Collection("Module host")]
    public class ModuleHostServiceTests
    {
        /// <summary>
        /// Receives the command trace and the report texts, so a failing run shows what the module
        /// sent.
        /// </summary>
        private readonly ITestOutputHelper output;

        public ModuleHostServiceTests(ITestOutputHelper output)
        {
            this.output = output;
        }

        /// <summary>
        /// A test's job behind the password check: the service job makes and initializes the module's page, the
        /// test's job opens the service (InitNormalFlow(true)), cancels the password dialog and waits until done
        /// says the module has read the device.
        /// </summary>
        private class BehindCheck<T> : ModuleJob where T : ServicePasswordJob, new()
        {
            /// <summary>
            /// The page made in CreatePage. Start and the poll reach the module's methods and
            /// controls through it.
            /// </summary>
            private Control page;
            /// <summary>
            /// Counts the polls on which Done was still false. The job gives up after 300 of them.
            /// </summary>
            private int polls;

            /// <summary>
            /// Decides from the live page whether the module has finished. It may itself click
            /// buttons and return false to start another round.
            /// </summary>
            public Func<Control, bool> Done { get; set; }

            /// <summary>
            /// The texts of the page's named controls once the module has read the device (the page is gone after
            /// the run).
            /// </summary>
            public Dictionary<string, string> Texts { get; } = new Dictionary<string, string>();

            /// <summary>
            /// Runs on the page once the module has read the device, before the host closes it.
            /// </summary>
            public Action<Control> Read { get; set; }

            public override Control CreatePage()
            {
                page = new T { Manager = Manager, Input = Input }.CreatePage();
                return page;
            }

            public override void Start()
            {
                // Opens the service by reflection, as the frame would. The password dialog only
                // appears afterwards, which is why the poll looks for it rather than this line.
                Call(page, "InitNormalFlow", true);
                Poll(100, () =>
                {
                    // The dialog is found by its type name among all open forms. Cancelling it and
                    // returning false leaves the reading to later polls.
                    foreach (Form form in Application.OpenForms)
                    {
                        if (form.GetType().Name == "baseServicePassword")
                        {
                            Result.Add("password dialog cancelled");
                            Call(form, "OnClick_Cancel", form, EventArgs.Empty);
                            return false;
                        }
                    }
                    // Until Done holds, each poll counts one more try. At the 300th, Fail ends the
                    // job as failed and returns true, which stops the poll.
                    if (!Done(page))
                        return ++polls >= 300 && Fail();
                    // Texts are copied before Read runs and before Finish, because the page's
                    // controls are gone once the host closes it.
                    Keep(page);
                    Read?.Invoke(page);
                    Finish(true);
                    return true;
                });
            }

            /// <summary>
            /// Walks the whole control tree depth first. Unnamed controls are skipped, and a later
            /// control with the same name overwrites an earlier one.
            /// </summary>
            private void Keep(Control control)
            {
                foreach (Control child in control.Controls)
                {
                    if (!string.IsNullOrEmpty(child.Name))
                        Texts[child.Name] = child.Text;
                    Keep(child);
                }
            }

            /// <summary>
            /// Returns true only so that the &amp;&amp; in the poll yields true and the poll ends
            /// after the failure is recorded.
            /// </summary>
            private bool Fail()
            {
                Finish(false, "the module did not finish reading");
                return true;
            }
        }

        private T Run<T>(T job) where T : ModuleJob
        {
            return ModuleHostRun.Run(job, output);
        }

        /// <summary>
        /// The answers delegate runs on the new manager's device before the job starts, so every
        /// reply and memory cell is in place before the module's first command. The variant is
        /// passed through as the job's Input.
        /// </summary>
        private BehindCheck<T> ReadBehindCheck<T>(Action<Device> answers, Func<Control, bool> done, Action<Control> read = null,
            string variant = null) where T : ServicePasswordJob, new()
        {
            var job = new BehindCheck<T> { Manager = ModuleHost.Program.CreateManager(), Done = done, Read = read, Input = variant };
            answers(job.Manager.Device);
            Run(job);
            // The full command trace is written to the test output even when the assertions that
            // follow pass.
            output.WriteLine("commands: " + string.Join(", ", Commands(job)));
            return job;
        }

        private static int[] Commands(ModuleJob job)
        {
            // Joins the recorded command numbers of every communication server into one sequence,
            // in server order and then in send order.
            return job.Manager.CommServers.SelectMany(server => server.Commands).ToArray();
        }

        /// <summary>
        /// The page's control of that name, at any depth.
        /// </summary>
        private static Control Find(Control parent, string name)
        {
            // Depth first: a child's own subtree is searched before its later siblings, so the
            // first match in that order wins. Null means no control has the name.
            foreach (Control child in parent.Controls)
            {
                var found = child.Name == name ? child : Find(child, name);
                if (found != null)
                    return found;
            }
            return null;
        }

        private static string StatusBar(Control page)
        {
            // The status bar is a non-public field of the page, read by reflection. Its text
            // "Done." is what most done predicates wait for.
            return ((Control)ModuleJob.Field(page, "statusBar")).Text;
        }

        private static byte[] Bytes(int count, byte first = 0)
        {
            // Counts up from first, so Bytes(4, 1) gives 1, 2, 3, 4. The byte cast wraps past 255.
            return Enumerable.Range(0, count).Select(i => (byte)(first + i)).ToArray();
        }

        private static byte[] Floats(params float[] values)
        {
            // Reverses the bytes BitConverter gives for each float. On a little-endian machine,
            // each value therefore goes out most significant byte first, and values follow one
            // another in order.
            return values.SelectMany(v => BitConverter.GetBytes(v).Reverse()).ToArray();
        }

        /// <summary>
        /// A value in the EJA's memory float format (DTMDataConverter.GetEJAServiceFloat), low byte first: a 24-bit
        /// mantissa, then the power of two offset by 0x58 with the sign in its top bit.
        /// </summary>
        private static byte[] EjaFloat(int mantissa, int exponent, bool negative)
        {
            // Example: EjaFloat(11, -1, true) gives 11, 0, 0 and then (0x58 - 1) | 0x80 = 0xD7.
            // The EJA test expects it to be shown as -5.50000, that is -(11 × 2^-1).
            return new[] { (byte)mantissa, (byte)(mantissa >> 8), (byte)(mantissa >> 16), (byte)((0x58 + exponent) | (negative ? 0x80 : 0)) };
        }

        [Theory]
        [InlineData("ejaservice", "EJA service")]
        [InlineData("ejxservice1", "EJX service 1")]
        [InlineData("ejxservice2", "EJX service 2")]
        public void AServiceStaysClosedForAWrongPasswordAndReadsNothing(string module, string name)
        {
            // Jobs maps a module key to a factory, so each case gets a new job. Manager and Input
            // are set by hand here, because this test stops at the password check instead of going
            // through BehindCheck.
            var job = ModuleHost.Program.Jobs[module]();
            job.Manager = ModuleHost.Program.CreateManager();
            job.Input = "not-the-password";
            Run(job);
            Assert.Equal(new[]
            {
                name + ": message box 'IDM_SERVICE_PASSWORD_CAPTION': 'IDM_SERVICE_PASSWORD_MSG'",
                name + ": the password dialog asks again; cancelled",
                name + ": password refused, the service stays closed",
            }, job.Result);
            // A refused password must leave the device untouched: no server may have recorded any
            // command.
            Assert.Empty(Commands(job));
        }

        /// <summary>
        /// The EJA's answers to the reads of both readers: frequencies (175), 140, the memory cells (137) and the
        /// analog output limits (170).
        /// </summary>
        private static void EjaAnswers(Device device)
        {
            // Four floats in the byte order Floats gives. The EJA test expects them in textBox1 to
            // textBox4 as 1234.50 to 4567.50.
            device.SetHartData(175, null, Floats(1234.5f, 2345.5f, 3456.5f, 4567.5f));
            // The reply for 140 is registered only for the single request byte 0, and its payload
            // is empty.
            device.SetHartData(140, new byte[] { 0 }, new byte[0]);
            // Memory reads (137): 2-byte address and length; the reply echoes them, then the data. The error
            // records at 730 and 734, the minimum/maximum records in the EJA's float format.
            var memory = new Dictionary<int, byte[]>
            {
                { 730, new byte[4] }, { 734, new byte[4] },
                { 702, EjaFloat(100, 0, false) }, { 706, EjaFloat(11, -1, true) },
                { 710, EjaFloat(16000, 0, false) }, { 722, EjaFloat(321, -2, false) },
                { 726, EjaFloat(41, -1, true) }, { 714, EjaFloat(243, -2, false) },
                { 718, EjaFloat(41, -2, true) },
            };
            // Each of the nine cells is matched on its exact request, address high byte, low byte
            // and length 4. For 730 that is 2, 218, 4. The reply repeats those three bytes before
            // the four data bytes.
            foreach (var cell in memory)
                device.SetHartData(137, new byte[] { (byte)(cell.Key >> 8), (byte)cell.Key, 4 },
                    new byte[] { (byte)(cell.Key >> 8), (byte)cell.Key, 4 }.Concat(cell.Value).ToArray());
            // These two limits become textBox5 and textBox6, shown as 3.60000 and 21.6000. The
            // range limit test later overwrites the upper one.
            device.SetHartData(170, null, Floats(3.6f, 21.6f));
        }

        [Fact]
        public void AxfServiceLoadsItsServicePageAndShowsTheParametersItRead()
        {
            // Nothing is loaded on the device: the AXF page's value comes without device answers,
            // and the trace must hold only 190.
            var job = ReadBehindCheck<AxfServiceJob>(device => { }, page => StatusBar(page) == "Done.");
            Assert.Equal(new[] { 190 }, Commands(job));
            Assert.Equal("Flow", job.Texts["lbl_flow_group"]);
            Assert.Equal("Flow rate", job.Texts["lblflow_rate"]);
            Assert.Equal("12.50", job.Texts["txtflow_rate"]);
            Assert.Equal("m3/h", job.Texts["txtflow_units"]);
        }

        [Fact]
        public void EjaServiceReadsFrequenciesRecordsAndLimitsIntoItsPanel()
        {
            var job = ReadBehindCheck<EjaServiceJob>(EjaAnswers, page => StatusBar(page) == "Done.");
            // The nine 137 entries are one memory read per registered cell. 0 and 170 follow them.
            Assert.Equal(new[] { 175, 140, 137, 137, 137, 137, 137, 137, 137, 137, 137, 0, 170 }, Commands(job));
            for (int i = 1; i <= 13; i++)
                output.WriteLine("textBox" + i + " = " + job.Texts["textBox" + i]);
            // textBox7 to textBox13 follow the memory cells in the order they were added from 702
            // on. Each is mantissa × 2^exponent with its sign, e.g. 722 holds 321 × 2^-2 = 80.25,
            // and 726 holds -(41 × 2^-1) = -20.5.
            Assert.Equal(new[]
            {
                "1234.50", "2345.50", "3456.50", "4567.50", "3.60000", "21.6000",
                "100.000", "-5.50000", "16000.0", "80.2500", "-20.5000", "60.7500", "-10.2500",
            }, Enumerable.Range(1, 13).Select(i => job.Texts["textBox" + i]));
            Assert.Equal("Done.", job.Texts["statusBar"]);
        }

        [Fact]
        public void EjxService1WritesTheDiagnosisReportOfTheUpload()
        {
            var job = ReadBehindCheck<EjxService1Job>(device =>
            {
                // Bytes(24, 1) is simply 1 to 24, so the reply is well defined without modelling
                // real device content.
                device.SetHartData(177, null, Bytes(24, 1));
                device.SetHartData(178, null, Bytes(25, 1));
                device.SetHartData(232, null, Bytes(14, 1));
                // The run time (memory, low byte first).
                device.Memory[0x200260] = 0x78;
                // The four bytes make 0x12345678 read low byte first. The report prints it in hex
                // as 12345678, and as a duration 305419896 seconds = 3534 days 22 h 51 min 36 s.
                device.Memory[0x200261] = 0x56;
                device.Memory[0x200262] = 0x34;
                device.Memory[0x200263] = 0x12;
            }, page => Find(page, "rTxtMessage").Text.StartsWith("EJX(HART) - Diagnosis Information"));
            // After the fixed opening of 13, 177, 178 and 232, the test only requires that some
            // 238 commands follow and that nothing else does. Their number is left open.
            Assert.Equal(new[] { 13, 177, 178, 232 }, Commands(job).Take(4));
            Assert.True(Commands(job).Skip(4).Count() > 0);
            Assert.All(Commands(job).Skip(4), command => Assert.Equal(238, command));
            // The report is split on line feeds with a trailing CR removed, so the line checks
            // work whether lines end in CRLF or LF.
            string[] report = job.Texts["rTxtMessage"].Split('\n').Select(line => line.TrimEnd('\r')).ToArray();
            output.WriteLine(job.Texts["rTxtMessage"]);
            Assert.Contains(report, line => line.StartsWith("01, Tag ") && line.EndsWith(", PT-101  "));
            Assert.Contains(report, line => line.StartsWith("08, RunTime ") && line.EndsWith(", 12345678"));
            Assert.Contains("Runtime \t\t\t: 3534day 22hour 51min 36sec", report);
        }

        [Fact]
        public void EjxService2UploadsAllParametersAndGivesTheDiagnosisText()
        {
            string text = null;
            var job = ReadBehindCheck<EjxService2Job>(device =>
            {
                device.SetHartData(177, null, Bytes(24, 1));
                device.SetHartData(178, null, Bytes(25, 1));
                device.SetHartData(216, null, Bytes(25, 1));
                device.SetHartData(218, null, Bytes(19, 1));
                device.SetHartData(220, null, Bytes(24, 1));
                // The six floats answer one read of 234. The text shows the first as Fc, the third
                // as Fta and the fourth as Fts, which is why 4567.5 and 3456.5 appear swapped
                // against their names.
                device.SetHartData(234, null, Floats(1234.5f, 2345.5f, 4567.5f, 3456.5f, 0.25f, 0.5f));
                device.SetHartData(235, null, Bytes(24, 1));
                device.SetHartData(236, null, Bytes(17, 1));
                device.SetHartData(225, null, new byte[] { 3 });
            }, page => StatusBar(page) == "Done.",
               page => text = (string)ModuleJob.Call(Find(page, "ctlService2Panel1"), "CreateTextData"));
            // Only the first nine commands are fixed: one read per registered reply, in this
            // order.
            Assert.Equal(new[] { 177, 178, 216, 218, 220, 234, 235, 236, 225 }, Commands(job).Take(9));
            output.WriteLine(text);
            Assert.StartsWith("EJX(HART) - Diagnosis Information", text);
            Assert.Contains("Fc (Hz)        \t, 1234.50\r\n", text);
            Assert.Contains("Fts (Hz)       \t, 3456.50\r\n", text);
            Assert.Contains("Fta (Hz)       \t, 4567.50\r\n", text);
        }

        [Fact]
        public void EjaServiceRev3ReadsTheRecoverCountAndClearsIt()
        {
            string read = null;
            var job = ReadBehindCheck<EjaServiceJob>(device =>
            {
                EjaAnswers(device);
                // With the rev3: variant the module also reads 185. Its one-byte answer, 5, is
                // what txtRecoverCount must show first.
                device.SetHartData(185, null, new byte[] { 5 });
            }, page =>
            {
                // First round: once the first read is done, the count is kept in read and Clear is
                // clicked. Returning false keeps the poll going.
                if (read == null && StatusBar(page) == "Done.")
                {
                    read = Find(page, "txtRecoverCount").Text;
                    ModuleJob.Call(Find(page, "ctlEJAService"), "btnClear_Click", null, EventArgs.Empty);
                    return false;
                }
                // The job ends only when a later read has finished and the box shows "0", after
                // the clear.
                return read != null && StatusBar(page) == "Done." && Find(page, "txtRecoverCount").Text == "0";
            }, variant: "rev3:");
            // Against the plain EJA trace, 185 is inserted after the memory reads. The clear adds
            // 186 and a second 185.
            Assert.Equal(new[] { 175, 140, 137, 137, 137, 137, 137, 137, 137, 137, 137, 185, 0, 170, 186, 185 }, Commands(job));
            Assert.Equal("5", read);
            Assert.Equal("100.000", job.Texts["textBox7"]);
            Assert.Equal("0", job.Texts["txtRecoverCount"]);
        }

        [Fact]
        public void EjaServiceWritesTheRangeLimitThatItReadsBackAndClearsTheTrimData()
        {
            // Captured so that the done predicate can change device answers mid-run and the
            // assertions can query the device afterwards.
            Device device = null;
            int stage = 0;
            string readBack = null;
            var job = ReadBehindCheck<EjaServiceJob>(d =>
            {
                device = d;
                EjaAnswers(d);
            }, page =>
            {
                var panel = Find(page, "ctlEJAService");
                // Stage 0 acts once, after the first read. The change to command 175 makes
                // textBox1 read 1111.00 after the write, which marks the read that follows the
                // write.
                if (stage == 0 && StatusBar(page) == "Done.")
                {
                    // The user types the upper limit; the read after the write shows the new frequency too.
                    var box = (TextBox)Find(page, "textBox6");
                    box.Text = "95.5";
                    // Setting Modified and raising OnText_Changed by hand stands in for user
                    // typing. Text assignment alone does not set Modified.
                    box.Modified = true;
                    ModuleJob.Call(panel, "OnText_Changed", box, EventArgs.Empty);
                    device.SetHartData(175, null, Floats(1111f, 2345.5f, 3456.5f, 4567.5f));
                    ModuleJob.Call(panel, "btnWrite_Click", null, EventArgs.Empty);
                    stage = 1;
                }
                else if (stage == 1 && StatusBar(page) == "Done." && Find(page, "textBox1").Text == "1111.00")
                {
                    readBack = Find(page, "textBox6").Text;
                    ModuleJob.Call(panel, "btnTrimData_Click", null, EventArgs.Empty);
                    stage = 2;
                }
                // Stage 2 ends the run once the page is done again and the device has seen a
                // request for 133 from the trim data click.
                return stage == 2 && StatusBar(page) == "Done." && device.LastRequest.ContainsKey(133);
            });
            var read = new[] { 175, 140, 137, 137, 137, 137, 137, 137, 137, 137, 137, 0, 170 };
            // One full read, then 171 for the write, a second full read, and 133 last.
            Assert.Equal(read.Concat(new[] { 171 }).Concat(read).Concat(new[] { 133 }), Commands(job));
            Assert.Equal("95.5000", readBack);
            byte[] limits;
            Assert.Equal(Device.Success, device.Hart(170, null, out limits));
            Assert.Equal(Floats(3.6f, 95.5f), limits);
        }

        [Fact]
        public void EjxService1Ejx910WritesTheEjx910Report()
        {
            var job = ReadBehindCheck<EjxService1Job>(device =>
            {
                device.SetHartData(177, null, Bytes(24, 1));
                device.SetHartData(178, null, Bytes(25, 1));
                device.SetHartData(230, null, Bytes(14, 1));
                // Memory, low byte first: the run time and the flow rate maximum (a float).
                var cells = new Dictionary<uint, byte[]>
                {
                    { 0x200260, new byte[] { 0x78, 0x56, 0x34, 0x12 } },
                    { 0x200257, BitConverter.GetBytes(12.5f) },
                };
                // Each value is spread over four consecutive memory addresses, low byte first. The
                // run time occupies 0x200260 to 0x200263 and the float 0x200257 to 0x20025A, so
                // they do not overlap.
                foreach (var cell in cells)
                    for (uint i = 0; i < 4; i++)
                        device.Memory[cell.Key + i] = cell.Value[i];
            }, page => Find(page, "rTxtMessage").Text.StartsWith("EJX910(HART) - Diagnosis Information"), variant: "ejx910:");
            // With the ejx910: variant, the command after 178 is 230 instead of 232, and exactly
            // 57 reads of 238 follow.
            Assert.Equal(new[] { 13, 177, 178, 230 }.Concat(Enumerable.Repeat(238, 57)), Commands(job));
            output.WriteLine(job.Texts["rTxtMessage"]);
            string[] report = job.Texts["rTxtMessage"].Split('\n').Select(line => line.TrimEnd('\r')).ToArray();
            Assert.Contains(report, line => line.StartsWith("01, Tag ") && line.EndsWith(", PT-101  "));
            Assert.Contains(report, line => line.StartsWith("08, RunTime ") && line.EndsWith(", 12345678"));
            // BitConverter.GetBytes(12.5f) stored low byte first is read back as the float 12.5,
            // printed with four decimals.
            Assert.Contains(report, line => line.StartsWith("FlowRate Max ") && line.EndsWith(", 12.5000"));
        }

        [Fact]
        public void EjxService2Ejx910UploadsTheFlowDataAndResetsTheRecoverCount()
        {
            string text = null;
            bool reset = false;
            var job = ReadBehindCheck<EjxService2Job>(device =>
            {
                device.SetHartData(177, null, Bytes(24, 1));
                device.SetHartData(178, null, Bytes(25, 1));
                device.SetHartData(207, null, Bytes(12, 1));
                // Replies are keyed on the selector byte of the request, and each reply starts by
                // echoing it. Selectors 0, 1, 3 and 4 get six floats, while 2 and 5 get two.
                foreach (byte selector in new byte[] { 0, 1, 3, 4 })
                    device.SetHartData(220, new[] { selector }, new[] { selector }.Concat(Floats(1234.5f, 2345.5f, 4567.5f, 3456.5f, 0.25f, 0.5f)).ToArray());
                foreach (byte selector in new byte[] { 2, 5 })
                    device.SetHartData(220, new[] { selector }, new[] { selector }.Concat(Floats(1.5f, 2.5f)).ToArray());
                // Selectors 0 to 5 each get the same twelve counting bytes after the echoed
                // selector.
                for (byte selector = 0; selector <= 5; selector++)
                    device.SetHartData(222, new[] { selector }, new[] { selector }.Concat(Bytes(12, 0x41)).ToArray());
                device.SetHartData(205, null, new byte[] { 9, 8, 7, 3 });
                foreach (byte selector in new byte[] { 0, 2, 4, 6, 7, 8 })
                    device.SetHartData(198, new[] { selector }, new[] { selector }.Concat(Floats(0.75f, 1, 2, 3, 4, 5)).ToArray());
                device.SetHartData(200, null, new byte[] { 1, 0, 2, 3 }.Concat(Floats(0.125f, 0.375f)).ToArray());
                device.SetHartData(202, null, new byte[] { 0 }.Concat(Floats(1, 2)).Concat(new byte[] { 4 }).Concat(Floats(3, 4)).ToArray());
                device.SetHartData(204, null, new byte[] { 0 }.Concat(Floats(1, 2, 3, 4, 5)).ToArray());
                // The single float 998.25 after a leading 0 byte is what the text shows as Vol
                // Flow Base Dens 998.250.
                device.SetHartData(214, null, new byte[] { 0 }.Concat(Floats(998.25f)).ToArray());
                device.SetHartData(216, null, new byte[] { 0 }.Concat(Floats(1, 2)).ToArray());
            }, page =>
            {
                if (StatusBar(page) != "Done.")
                    return false;
                var panel = Find(page, "ctlService2Panel1");
                // First finished read: the text is kept, the panel's Clear is clicked and the poll
                // goes on. Afterwards, each poll rebuilds the text until its recover count reads
                // 0.
                if (!reset)
                {
                    text = (string)ModuleJob.Call(panel, "CreateTextData");
                    ModuleJob.Call(panel, "btnClear_Click", null, EventArgs.Empty);
                    reset = true;
                    return false;
                }
                return ((string)ModuleJob.Call(panel, "CreateTextData")).Contains("Recover Count  \t, 0\r\n");
            }, variant: "ejx910:");
            // The run ends with 225 and 205 sent after the clear. The text taken before it must
            // show a recover count of 3.
            Assert.Equal(new[] { 177, 178, 207, 220, 222, 222, 222, 222, 222, 222, 220, 220, 220, 205, 198, 198, 198, 198,
                198, 198, 200, 202, 204, 214, 216, 220, 220, 225, 205 }, Commands(job));
            output.WriteLine(text);
            Assert.StartsWith("EJX910(HART) - Diagnosis Information", text);
            Assert.Contains("Recover Count  \t, 3\r\n", text);
            Assert.Contains("Vol Flow Base Dens\t, 998.250\r\n", text);
            Assert.Contains("DISCHARGE COEF K0\t, 0.750000\r\n", text);
        }
    }
}
