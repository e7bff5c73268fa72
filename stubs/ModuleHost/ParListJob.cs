// Stands in for the old frame's module host: a job of the module library itself (part 148), which the modules' pages
// build on: its parameter list (SdkActXParList read by CXMLReader from Data\ParList.xml) observing the host's data
// set, with a DD array and a DD collection, and a write through the list's write menu (WriteParamByID over the
// host's DD processing). The page is the host's display of the list (a list box that the list notifies as
// IActXDisplayParameter). The input is the damping to write (default 2.5); the result is the list as shown before
// and after the write.
namespace ModuleHost
{
    using System;
    using System.Collections;
    using System.Globalization;
    using System.Windows.Forms;
    using BelneDor;
    using SDKTYPELIBLib;

    public class ParListJob : ModuleJob
    {
        private SdkActXParList list;
        private string writeMenu;
        private int polls;

        private class Display : ListBox, IActXDisplayParameter
        {
            public void DisplayParameterByID(string nameID, object varNewValue)
            {
            }

            public void UpdateParamDisplay(string nameID, object varNewValue, int observeItem)
            {
                var pInfo = (ParInfo)varNewValue;
                if (observeItem == (int)enumSDKStdAttributeObserver.ID_STD_ATTRIB_VALUE && pInfo.GetType() == typeof(ParInfo))
                    Items.Add(nameID + " = " + ParListJob.Show(pInfo));
            }
        }

        internal static string Show(ParInfo pInfo)
        {
            if (pInfo.VariableType == TVariableType.VARIABLETYPE_ENUMERATION)
                return pInfo.EnumRange.GetCaptionByValue(pInfo.Value2Int64());
            return string.Format(CultureInfo.InvariantCulture, "{0" + pInfo.DisplayFormat + "}", pInfo.Value);
        }

        private static string Show(Hashtable items)
        {
            var keys = new ArrayList(items.Keys);
            keys.Sort();
            var texts = new ArrayList();
            foreach (object key in keys)
                texts.Add(key + ": " + items[key]);
            return string.Join(", ", (string[])texts.ToArray(typeof(string)));
        }

        public override Control CreatePage()
        {
            Manager.SetValue("damping", 1.5f);
            Manager.SetValue("pressure_units", (byte)12);
            Manager.AddObject("menu_write");
            Manager.SetAttribute("device_variables", enumSDKStdAttributeObserver.ID_STD_ATTRIB_ELEMDESC,
                new object[,] { { 0, "Pressure" }, { 1, "Static pressure" }, { 2, "Capsule temperature" } });
            Manager.SetAttribute("dynamic_variables", enumSDKStdAttributeObserver.ID_STD_ATTRIB_MEMBEXTENSION,
                new object[,] { { "PV", "Pressure" }, { "SV", "Static pressure" } });
            var reader = new CXMLReader(Manager.DDInformation.DataPath + "\\SdkModuleConf_schema.xsd");
            reader.Open(Manager.DDInformation.DataPath + "\\ParList.xml");
            reader.Read();
            list = (SdkActXParList)reader.GetParList();
            writeMenu = reader.GetPardisListNext().WriteMenu;
            var display = new Display();
            list.SDKManager = Manager;
            list.InitParamSet(enumSDKAccessType.ID_SDKACCESS_IGW);
            list.AttachListener(display);
            return display;
        }

        public override void Start()
        {
            Poll(100, () =>
            {
                polls++;
                if (polls == 5)
                {
                    Result.Add("parameter list: damping " + Show(list.GetItemByID("damping")) + ", " + list.GetItemByID("pressure_units").Label + " "
                        + Show(list.GetItemByID("pressure_units")));
                    Result.Add("parameter list: DD array device_variables {" + Show(((DDArray)list.GetItemByID("device_variables")).m_htArrayItems) + "}");
                    Result.Add("parameter list: DD collection dynamic_variables {" + Show(((DDCollection)list.GetItemByID("dynamic_variables")).m_htCollectionItems) + "}");
                    bool written = list.WriteParamByID(writeMenu, "damping", Input ?? "2.5");
                    Result.Add("parameter list: write damping = " + (Input ?? "2.5") + " through " + writeMenu + ": " + (written ? "sent" : "refused"));
                }
                if (polls < 10)
                    return false;
                Result.Add("parameter list: damping now " + Show(list.GetItemByID("damping")) + "; display: "
                    + string.Join(" | ", Items()));
                Finish(true);
                return true;
            });
        }

        private string[] Items()
        {
            var items = new System.Collections.Generic.List<string>();
            foreach (Form form in Application.OpenForms)
                foreach (Control control in form.Controls)
                    if (control is Display)
                        foreach (object item in ((Display)control).Items)
                            items.Add(item.ToString());
            return items.ToArray();
        }
    }
}
