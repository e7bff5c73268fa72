// Stands in for the old frame's module host: the start of a service module (baseServiceModuleMain) as the frame
// made it. The host initializes the module; once it has the user level the module asks for the service password
// (Initialize2 -> ValidateUser) and only after an accepted password reads the device (InitNormalFlow). The host
// types the password given as input into the dialog and presses OK; a refused password shows the module's message,
// which the host closes, and the dialog again, which the host cancels. The result is whether the module opened
// its service (made its communication). An input "variant:password" runs the module's variant (the job names its
// initialization file after it) behind the same check.
namespace ModuleHost
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using ModuleBaseActiveX;

    public abstract class ServicePasswordJob : ModuleJob
    {
        private Form host;
        private bool typed;
        private int polls;

        /// <summary>
        /// The module's page, initialized with the host's manager.
        /// </summary>
        public baseServiceModuleMain Page { get; private set; }

        /// <summary>
        /// The name of the service in the result lines.
        /// </summary>
        protected abstract string Name { get; }

        /// <summary>
        /// The module's initialization file (its DD information names the transmitter model).
        /// </summary>
        protected abstract string Initialization { get; }

        /// <summary>
        /// The variant that the input names before a colon ("rev3:password"), in lower case; null for a plain
        /// password.
        /// </summary>
        protected string Variant
        {
            get { return Input != null && Input.Contains(":") ? Input.Substring(0, Input.IndexOf(':')).ToLowerInvariant() : null; }
        }

        protected abstract baseServiceModuleMain CreateModule();

        public override Control CreatePage()
        {
            Page = CreateModule();
            Page.Initialize(Name, 0, Initialization, Manager);
            Page.OnConnectionStatusChange("HART", SDKTYPELIBLib.enumSDKConnectionState.connectionEstablished);
            return Page;
        }

        public override void Start()
        {
            host = Page.FindForm();
            Poll(100, Drive);
        }

        private bool Drive()
        {
            foreach (Form form in Application.OpenForms)
            {
                if (form == host)
                    continue;
                var dialog = form as baseServicePassword;
                if (dialog == null)
                {
                    // The module's message box after a refused password.
                    Result.Add(Name + ": message box '" + form.Text + "': '" + (Field(form, "msgbox_text") ?? string.Join(" ", Texts(form))) + "'");
                    form.Close();
                    return false;
                }
                if (!typed)
                {
                    ((TextBox)Field(dialog, "txtPassWord")).Text = Variant == null ? Input ?? "" : Input.Substring(Variant.Length + 1);
                    typed = true;
                    Call(dialog, "OnClick_OK", dialog, EventArgs.Empty);
                }
                else
                {
                    Result.Add(Name + ": the password dialog asks again; cancelled");
                    Call(dialog, "OnClick_Cancel", dialog, EventArgs.Empty);
                }
                return false;
            }
            if (!typed || ++polls < 5)
                return false;
            bool opened = Field(Page, "m_comModule") != null;
            var statusBar = Field(Page, "statusBar") as Control;
            Result.Add(Name + (opened
                ? ": password accepted, service opened" + (statusBar == null ? "" : ", status '" + statusBar.Text + "'")
                : ": password refused, the service stays closed"));
            Finish(true);
            return true;
        }

        private static string[] Texts(Control control)
        {
            var texts = new List<string>();
            foreach (Control child in control.Controls)
            {
                if (child is Label || child is TextBox)
                    texts.Add(child.Text);
                texts.AddRange(Texts(child));
            }
            return texts.ToArray();
        }
    }
}
