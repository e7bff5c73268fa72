// Stands in for the old frame's module host: the job of the loop test module (part 019, modLoopTest). The host
// presses the page's loop test button; in the loop test dialog it enters the test output in mA (input), presses
// Start (the module fixes the loop current with command 40 and reads the analog output back with command 2), then
// Stop (command 40 with 0) and closes the dialog. The result is the output read back while fixed and after the stop;
// a value outside the module's range is refused by the dialog, a write-protected device ends the test.
namespace ModuleHost
{
    using System;
    using System.Globalization;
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

        public override Control CreatePage()
        {
            // "protect:<mA>" runs the test on a write-protected device.
            if (Input != null && Input.StartsWith("protect:"))
            {
                Manager.Device.WriteProtected = true;
                Input = Input.Substring(8);
            }
            page = new modLoopTest();
            page.Initialize("LoopTest", 0, "LoopTest.xml", Manager);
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
            var output = Item("analog_output_value");
            return output.Value == null ? null : string.Format(CultureInfo.InvariantCulture, "{0:0.000} mA", output.Value);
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
                    Result.Add("loop test: device " + Item("device_type").Label + ", analog output " + read + ", PV "
                        + Item("pressure_value").Value + " " + Item("pressure_units").EnumRange.GetCaptionByValue(Item("pressure_units").Value2Int64()));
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
                            + Manager.Device.FixedCurrent.ToString("0.000", CultureInfo.InvariantCulture) + " mA (not fixed), analog output read back " + read);
                        step = 4;
                        dialog.Close();
                        return true;
                    }
                    if (step == 1)
                    {
                        Result.Add("loop test: fixed output " + string.Format(CultureInfo.InvariantCulture, "{0:0.000}", Item("test_output_value").Value)
                            + " mA, device loop current " + Manager.Device.FixedCurrent.ToString("0.000", CultureInfo.InvariantCulture)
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
