// Stands in for the old frame's module host: the job of the device status module (part 095, modDeviceStatus). The
// module shows the bits of the device's status variables as a tree of errors and warnings (DeviceStatus) and the
// variables in a parameter list; it observes them in the host's data set. The host sets the status variable
// device_status_1 to the input (hex, default 00) and, when the input names it (`21 alarm_display=1`), the alarm
// display switch alarm_display, on which the module reloads the tree's captions; the result is the tree the page
// shows, active bits marked.
namespace ModuleHost
{
    using System;
    using System.Globalization;
    using System.Windows.Forms;
    using BelneDor;
    using ElteNex;
    using SDKTYPELIBLib;

    public class DeviceStatusJob : ModuleJob
    {
        private modDeviceStatus page;
        private int polls;

        public override Control CreatePage()
        {
            string[] words = (Input ?? "00").Split(' ');
            byte status = byte.Parse(words[0], NumberStyles.HexNumber);
            Manager.SetValue("device_status_1", status);
            foreach (string word in words)
                if (word.StartsWith("alarm_display=", StringComparison.Ordinal))
                    Manager.SetValue("alarm_display", byte.Parse(word.Substring(14), CultureInfo.InvariantCulture));
            Manager.SetAttribute("device_status_1", enumSDKStdAttributeObserver.ID_STD_ATTRIB_VALIDITY, 1);
            Manager.SetAttribute("device_status_1", enumSDKStdAttributeObserver.ID_STD_ATTRIB_MEASTYP, 3);
            page = new modDeviceStatus();
            page.Initialize("DeviceStatus", 0, "DeviceStatus.xml", Manager);
            return page;
        }

        public override void Start()
        {
            Poll(100, () =>
            {
                if (++polls < 10)
                    return false;
                var status = Field(page, "deviceStatus1");
                var tree = (TreeView)Field(status, "treStatus");
                Result.Add("device status: device_status_1 = 0x" + (Input ?? "00").Split(' ')[0].ToUpperInvariant()
                    + (((Control)Field(status, "lblNoError")).Visible ? ", no error shown" : ""));
                foreach (TreeNode node in tree.Nodes)
                    Print(node, "  ");
                Finish(true);
                return true;
            });
        }

        private void Print(TreeNode node, string indent)
        {
            var tag = (ActXItemID)node.Tag;
            string mark = node.Nodes.Count == 0 && tag.BitIndex < 0
                ? (tag.Category == TStatusCategory.STATUS_ERROR ? "  <- active error" : "  <- active warning") : "";
            Result.Add(indent + node.Text + mark);
            foreach (TreeNode child in node.Nodes)
                Print(child, indent + "  ");
        }
    }
}
