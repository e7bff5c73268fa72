// Stands in for the old frame's module host: the job of the pulse/status loop test module (part 077,
// modPulseStatusLoopTest) of the DYF flowmeter. The device's contact output setting (command 166) decides the test:
// a pulse output gets a pulse test value (command 180), a status output ON or OFF (command 181); Stop ends the test
// (command 162). Input "pulse:<value>" (default pulse:50) or "status:on|off"; the host sets the device's contact
// output to scaled pulse (1) or alarm (4), presses the page's button, in the dialog enters the value, presses Start,
// then Stop, and closes it. The result is what the device received and what the dialog shows.
namespace ModuleHost
{
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Forms;
    using DTMPulseStatusLoopTest;
    using FieldDevice;

    public class PulseStatusLoopTestJob : ModuleJob
    {
        private modPulseStatusLoopTest page;
        private bool pulse;
        private string value;
        private int step;
        private int polls;

        public override Control CreatePage()
        {
            string[] input = (Input ?? "pulse:50").Split(':');
            pulse = input[0] != "status";
            value = input.Length > 1 ? input[1] : (pulse ? "50" : "on");
            foreach (var command in Device.DyfLoopTestCommands)
                Manager.Device.SettingCommands[command.Key] = command.Value;
            var contactOutput = pulse ? enumContactOutput.SCALED_PULSE : enumContactOutput.ALARM;
            Manager.Device.SetHartData(166, new byte[0], new[] { (byte)contactOutput }.Concat(new byte[13]).ToArray());
            page = new modPulseStatusLoopTest();
            page.Initialize("PulseStatusLoopTest", 0, "", Manager);
            page.OnConnectionStatusChange("HART", SDKTYPELIBLib.enumSDKConnectionState.connectionEstablished);
            return page;
        }

        public override void Start()
        {
            var button = (Button)page.Controls["buttonLoopTest"];
            Poll(100, Drive);
            page.BeginInvoke(new Action(() =>
            {
                Click(page, "buttonLoopTest_Click", button);
                Finish(step == 3, Result.Count == 0 ? new[] { "pulse/status loop test: the dialog closed early" } : new string[0]);
            }));
        }

        private string Received(int command)
        {
            byte[] request;
            if (!Manager.Device.LastRequest.TryGetValue(command, out request))
                return "nothing";
            if (command == 180)
                return BitConverter.ToSingle(Enumerable.Reverse(request).ToArray(), 0).ToString(CultureInfo.InvariantCulture);
            return command == 181 ? (request[0] == 1 ? "ON" : "OFF") : "command " + command;
        }

        private bool Drive()
        {
            var dialog = page.winForm;
            if (dialog == null || !dialog.Visible)
                return false;
            var output = (TestOutput)Field(dialog, "testOutputValue");
            var start = (Control)Field(dialog, "buttonStart");
            if (++polls < 5)
                return false;
            switch (step)
            {
                case 0:
                    Result.Add("pulse/status loop test: contact output " + ((Control)Field(dialog, "textContactOutput")).Text);
                    if (pulse)
                        output.numTestOPPulseValue.Text = value;
                    else
                        (value == "off" ? output.radioButtonOFF : output.radioButtonON).Checked = true;
                    Call(dialog, "buttonStart_Click", dialog, EventArgs.Empty);
                    Result.Add("pulse/status loop test: Start " + (pulse ? "pulse " + value : "status " + value) + ", button now '" + start.Text + "'");
                    step = 1;
                    polls = 0;
                    return false;
                case 1:
                    Result.Add("pulse/status loop test: device received " + (pulse ? "pulse test value " + Received(180) : "status " + Received(181))
                        + ", status bar '" + dialog.statusBarLoopTest.Text + "'");
                    Call(dialog, "buttonStart_Click", dialog, EventArgs.Empty);
                    step = 2;
                    polls = 0;
                    return false;
                case 2:
                    Result.Add("pulse/status loop test: Stop, device received " + (Manager.Device.LastRequest.ContainsKey(162) ? "the end of the loop test (162)" : "nothing")
                        + ", button now '" + start.Text + "'");
                    step = 3;
                    dialog.Close();
                    return true;
            }
            return true;
        }
    }
}
