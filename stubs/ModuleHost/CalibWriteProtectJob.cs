// Stands in for the old frame's module host: the job of the calibration module's write protect page (part 136,
// modWriteProtect). The host's data set holds the device's write protect state as the frame read it (HART command
// 15); the page shows it. Not protected: the host presses "Enter new password", types the input (one password, or
// "<new> <re-entered>") in the module's new password dialog and presses OK; the module sends the password (upper
// case, packed ASCII) to the device with commands 249, 251, 251, 249. Protected ("protect:<password>"): the host
// presses "Enable write", types the password and presses OK; the module writes it to its enable-write variable through
// its write menu. A password the dialog refuses (not 8 characters, the two entries differ) shows the module's message
// and the dialog again, which the host cancels. The result is the state shown and what reached the device or the menu.
namespace ModuleHost
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using BelneDor;
    using DTMCalibModule;
    using FieldDevice;

    public class CalibWriteProtectJob : ModuleJob
    {
        private modWriteProtect module;
        private Control page;
        private Form host;
        private string[] passwords;
        private int step;
        private int polls;
        private bool typed;
        private bool clickReturned;
        private object finished;
        private readonly List<string> statuses = new List<string>();

        public override Control CreatePage()
        {
            string input = Input ?? "abcd1234";
            if (input.StartsWith("protect:"))
            {
                Manager.Device.WriteProtected = true;
                input = input.Substring(8);
            }
            passwords = input.Split(' ');
            // The device's password commands: 249 answers 12 bytes, 251 takes the packed password (6 bytes) and is
            // refused while the device is write protected.
            Manager.Device.SetHartData(249, new byte[0], new byte[12]);
            Manager.Device.SettingCommands[251] = 6;
            byte[] data;
            Manager.Device.Hart(15, null, out data);
            Manager.SetValue("write_protect", data[15]);
            Manager.AddObject("new_password");
            Manager.AddObject("enable_write");
            Manager.AddObject("write_protect_menu");
            module = new modWriteProtect();
            module.Initialize("CalibWriteProtect", 0, "WriteProtect.xml", Manager);
            page = (Control)Field(module, "wpStartPage");
            var reader = (DeviceReader)Field(module, "m_deviceReader");
            reader.actionFinish += (s, e) => finished = e.Message;
            reader.updateStatus += (s, e) => statuses.Add(e.Message.ToString());
            return module;
        }

        public override void Start()
        {
            host = module.FindForm();
            Poll(100, Drive);
        }

        private string Text(string name)
        {
            return ((Control)Field(page, name)).Text;
        }

        private bool Drive()
        {
            switch (step)
            {
                case 0:
                    // The page shows the state once its observers have delivered it.
                    if (++polls < 5)
                        return false;
                    var button = (ModuleControls.SCButton)Field(page, "btnNewPassword");
                    Result.Add("write protect: " + Text("lbl_Status") + ", button '" + button.Text + "'" + (button.Active ? "" : " (inactive)"));
                    step = 1;
                    // The dialog is modal: the click returns when it closes.
                    page.BeginInvoke(new Action(() =>
                    {
                        Click(page, "OnClicked", button);
                        clickReturned = true;
                    }));
                    return false;
                case 1:
                    var dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is KeyInPassword || f is EnableWrite);
                    if (dialog != null)
                    {
                        if (!typed)
                        {
                            ((TextBox)Field(dialog, dialog is KeyInPassword ? "newPassWord" : "confirmPassWord")).Text = passwords[0];
                            if (dialog is KeyInPassword)
                                ((TextBox)Field(dialog, "confirmPassWord")).Text = passwords.Length > 1 ? passwords[1] : passwords[0];
                            typed = true;
                            Call(dialog, "OnOK", dialog, EventArgs.Empty);
                        }
                        else
                        {
                            Result.Add("write protect: '" + dialog.Text + "' refused the password: '" + Manager.Messages.LastOrDefault() + "'; cancelled");
                            Call(dialog, dialog is KeyInPassword ? "OnClick_cancel" : "OnClick_Cancel", dialog, EventArgs.Empty);
                        }
                        return false;
                    }
                    if (!clickReturned)
                        return false;
                    step = 2;
                    polls = 0;
                    return false;
            }
            // Wait for the device reader to end the password sequence (when one was started).
            var server = Manager.CommServers[0];
            if (server.Commands.Count > 0 && finished == null && ++polls < 50)
                return false;
            if (server.Commands.Count > 0)
            {
                byte[] stored;
                Manager.Device.LastRequest.TryGetValue(251, out stored);
                Result.Add("write protect: new password sent with commands " + string.Join(", ", server.Commands) + ", reader finished "
                    + finished + (statuses.Count > 0 ? " '" + string.Join("; ", statuses) + "'" : "") + ", device password "
                    + (stored == null ? "not stored" : "'" + Device.Unpack(stored, 6) + "'"));
            }
            var writes = ((DDProcessing)Manager.DDProcessing).Writes;
            if (writes.Count > 0)
                Result.Add("write protect: enable write " + string.Join(", ", writes) + ", button "
                    + (((ModuleControls.SCButton)Field(page, "btnNewPassword")).Active ? "active" : "inactive"));
            if (server.Commands.Count == 0 && writes.Count == 0)
                Result.Add("write protect: nothing sent");
            Finish(true);
            return true;
        }
    }
}
