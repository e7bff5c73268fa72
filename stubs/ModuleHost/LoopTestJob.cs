// Stands in for the old frame's module host: the job of the loop test module (part 019, modLoopTest). The host
// presses the page's loop test button; in the loop test dialog it enters the test output in mA (input), presses
// Start (the module fixes the loop current with command 40 and reads the analog output back with command 2), then
// Stop (command 40 with 0) and closes the dialog. The result is the output read back while fixed and after the stop;
// a value outside the module's range is refused by the dialog, a write-protected device ends the test. A variant
// before the value (`dyf:12`, `dyftemp:12`, `yta:12`, `axfa11:12`, `axfa14:12`, `axr:12`, `rcct3:12`,
// `rcct3:ao2:12`) opens the variant's initialization file (LoopTest_<label>.xml), whose device type label picks the
// module's reader, on the field device of that label (LoopTestDevice); `ao2` picks the RCCT3's second output in the
// dialog's output selector first.
namespace ModuleHost
{
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Forms;
    using BelneDor;
    using DTMLoopTestModule;

    public class LoopTestJob : ModuleJob
    {
        private modLoopTest page;
        private winLoopTestPage dialog;
        private int step;
        private int reads;
        private string lastRead;
        private bool secondOutput;
        private bool temperatureOutput;

        public override Control CreatePage()
        {
            // "protect:<mA>" runs the test on a write-protected device, "<variant>:<mA>" on the variant's device.
            string file = "LoopTest.xml";
            string[] words = (Input ?? "12").Split(':');
            foreach (string word in words.Take(words.Length - 1))
            {
                if (word == "protect")
                    Manager.Device.WriteProtected = true;
                else if (word == "ao2")
                    secondOutput = true;
                else if (LoopTestDevice.Labels.ContainsKey(word))
                {
                    temperatureOutput = word == "dyftemp";
                    LoopTestDevice.Setup(Manager.Device, word);
                    file = "LoopTest_" + LoopTestDevice.Labels[word] + ".xml";
                }
            }
            Input = words.Last();
            page = new modLoopTest();
            page.Initialize("LoopTest", 0, file, Manager);
            page.OnConnectionStatusChange("HART", SDKTYPELIBLib.enumSDKConnectionState.connectionEstablished);
            return page;
        }

        public override void Start()
        {
            var button = (Button)page.Controls["buttonLoopTest"];
            if (!button.Enabled)
            {
                Finish(false, "loop test: the button is disabled for user level " + page.userLevel);
                return;
            }
            Poll(100, Drive);
            // The dialog is modal: the click returns when it closes.
            page.BeginInvoke(new Action(() =>
            {
                Click(page, "buttonLoopTest_Click", button);
                Finish(step == 4, Result.Count == 0 ? new[] { "loop test: the dialog closed early" } : new string[0]);
            }));
        }

        private ParInfo Item(string name)
        {
            return dialog.testOutputValue.m_parList.GetItemByID(name);
        }

        private string AnalogOutput()
        {
            // The DYF in temperature output reads its output current as DYF_temp_output_curr, its temperature as
            // DYF_temp_value.
            var output = Item(temperatureOutput ? "DYF_temp_output_curr" : "analog_output_value");
            return output.Value == null ? null : string.Format(CultureInfo.InvariantCulture, "{0:0.000} mA", output.Value);
        }

        /// <summary>
        /// The level that the device holds fixed on the tested output (0 when none).
        /// </summary>
        private float DeviceLevel()
        {
            float level;
            return !secondOutput ? Manager.Device.FixedCurrent : Manager.Device.FixedChannels.TryGetValue(2, out level) ? level : 0;
        }

        private bool Drive()
        {
            dialog = page.loopTestForm;
            if (dialog == null || !dialog.Visible || page.IsBusy())
                return false;
            string read = AnalogOutput();
            switch (step)
            {
                case 0:
                    if (read == null)
                        return false;
                    var selector = (ComboBox)Field(dialog.testOutputValue, "cmbAOSelect");
                    if (secondOutput && selector.SelectedIndex != 1)
                    {
                        if (!selector.Visible || !selector.Enabled)
                        {
                            Finish(false, "loop test: the output selector is not open");
                            dialog.Close();
                            return true;
                        }
                        selector.SelectedIndex = 1;
                        return false;
                    }
                    if (secondOutput && ++reads < 5)
                        return false;
                    var value = Item(temperatureOutput ? "DYF_temp_value" : "pressure_value");
                    Result.Add("loop test: device " + Item("device_type").Label + (selector.Visible ? ", output " + selector.Text : "")
                        + ", analog output " + read + ", " + value.Label + " "
                        + value.Value + " " + Item("pressure_units").EnumRange.GetCaptionByValue(Item("pressure_units").Value2Int64()));
                    dialog.testOutputValue.bExecuteLoopTest = false;
                    dialog.testOutputValue.nummAToPer.Text = Input ?? "12";
                    Call(dialog, "buttonStart_Click", dialog, EventArgs.Empty);
                    if ((string)((Control)Field(dialog, "buttonStart")).Tag != "strStop")
                    {
                        Result.Add("loop test: test output " + (Input ?? "12") + " mA refused by the dialog (valid "
                            + Item("test_output_value").Min + " to " + Item("test_output_value").Max + " mA)");
                        step = 4;
                        dialog.Close();
                        return true;
                    }
                    step = 1;
                    reads = 0;
                    lastRead = null;
                    return false;
                case 1:
                case 2:
                    // Wait for the read cycle after the write (and after the stop).
                    if (++reads < 5)
                        return false;
                    if (step == 1 && (string)((Control)Field(dialog, "buttonStart")).Tag != "strStop")
                    {
                        Result.Add("loop test: ended by the device, status '" + dialog.statusBarLoopTest.Text + "', device loop current "
                            + DeviceLevel().ToString("0.000", CultureInfo.InvariantCulture) + " mA (not fixed), analog output read back " + read);
                        step = 4;
                        dialog.Close();
                        return true;
                    }
                    if (step == 1)
                    {
                        Result.Add("loop test: fixed output " + string.Format(CultureInfo.InvariantCulture, "{0:0.000}", Item("test_output_value").Value)
                            + " mA, device loop current " + DeviceLevel().ToString("0.000", CultureInfo.InvariantCulture)
                            + " mA, analog output read back " + read);
                        Call(dialog, "buttonStart_Click", dialog, EventArgs.Empty);
                        step = 2;
                        reads = 0;
                        return false;
                    }
                    Result.Add("loop test: stopped, analog output read back " + read + ", status '" + dialog.statusBarLoopTest.Text + "'");
                    step = 4;
                    dialog.Close();
                    return true;
            }
            return true;
        }
    }
}
