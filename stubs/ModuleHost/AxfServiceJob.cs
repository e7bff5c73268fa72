// Stands in for the old frame's module host: the job of the AXF service module (part 032, ModAXFService). Once the
// host has given the module the user level, the module asks for the service password (baseServiceModuleMain); only
// after it opens its service page (initialization file) and sends its service command 190. The host types the
// password given as input into the dialog and presses OK; a refused password shows the module's message, which the
// host closes, and the dialog again, which the host cancels. The result is whether the module opened the service.
namespace ModuleHost
{
    using System;
    using System.Windows.Forms;
    using DTMAxfService;
    using ModuleBaseActiveX;

    public class AxfServiceJob : ModuleJob
    {
        private ModAXFService page;
        private Form host;
        private bool typed;
        private int polls;

        public override Control CreatePage()
        {
            page = new ModAXFService();
            page.Initialize("AxfService", 0, "AxfService.xml", Manager);
            page.OnConnectionStatusChange("HART", SDKTYPELIBLib.enumSDKConnectionState.connectionEstablished);
            return page;
        }

        public override void Start()
        {
            host = page.FindForm();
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
                    Result.Add("AXF service: message box '" + form.Text + "': '" + (Field(form, "msgbox_text") ?? string.Join(" ", Texts(form))) + "'");
                    form.Close();
                    return false;
                }
                if (!typed)
                {
                    ((TextBox)Field(dialog, "txtPassWord")).Text = Input ?? "";
                    typed = true;
                    Call(dialog, "OnClick_OK", dialog, EventArgs.Empty);
                }
                else
                {
                    Result.Add("AXF service: the password dialog asks again; cancelled");
                    Call(dialog, "OnClick_Cancel", dialog, EventArgs.Empty);
                }
                return false;
            }
            if (!typed || ++polls < 5)
                return false;
            bool opened = Field(page, "m_comModule") != null;
            Result.Add(opened
                ? "AXF service: password accepted, service opened, status '" + ((Control)Field(page, "statusBar")).Text + "'"
                : "AXF service: password refused, the service stays closed");
            Finish(true);
            return true;
        }

        private static string[] Texts(Control control)
        {
            var texts = new System.Collections.Generic.List<string>();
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
