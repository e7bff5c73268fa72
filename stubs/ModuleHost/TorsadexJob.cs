// Stands in for the old frame's module host: the job of the EJX TORSADEX module (part 141). The part holds no
// module page (its DTM class modTORSADEXAlerts, named in DG6Alerts.LocalDefinitions, is not in it) and no service
// password; what it has is the flange temperature coefficient tuning dialog (winTempCoefTuning) and its HART
// reader. The host shows the dialog as the module did: Initalize over the module's parameter list (SdkActXParList
// observing the host's data set, where the frame held the capsule and amplifier temperatures, cap_temp_value and
// amp_temp_value), types the measured flange temperature and presses OK; the dialog works out the coefficient,
// which the module would have written (its caller is not in the part). The input is "<flange> <capsule>
// <amplifier>" temperatures (default "30 25 20").
namespace ModuleHost
{
    using System;
    using System.Globalization;
    using System.Windows.Forms;
    using BelneDor;
    using DTMEjxTORSADEXModule.DG6ConfigParam;

    public class TorsadexJob : ModuleJob
    {
        private SdkActXParList list;
        private string[] input;
        private int polls;

        public override Control CreatePage()
        {
            input = (Input ?? "30 25 20").Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
            Manager.SetValue("cap_temp_value", float.Parse(input[1], CultureInfo.InvariantCulture));
            Manager.SetValue("amp_temp_value", float.Parse(input[2], CultureInfo.InvariantCulture));
            list = new SdkActXParList();
            list.AddParameter(new ParInfo("cap_temp_value", TStatusType.PARST_R_BASIC, ":0.00", TValueType.FLOAT));
            list.AddParameter(new ParInfo("amp_temp_value", TStatusType.PARST_R_BASIC, ":0.00", TValueType.FLOAT));
            list.SDKManager = Manager;
            list.InitParamSet(SDKTYPELIBLib.enumSDKAccessType.ID_SDKACCESS_IGW);
            return new Label { Text = "EJX TORSADEX" };
        }

        public override void Start()
        {
            Poll(100, () =>
            {
                if (++polls < 5)
                    return false;
                var dialog = new winTempCoefTuning();
                Poll(100, () => Type(dialog));
                dialog.Initalize(list);
                Finish(true, "TORSADEX: capsule temperature " + list.GetItemByID("cap_temp_value").Value + ", amplifier temperature "
                    + list.GetItemByID("amp_temp_value").Value + ", flange temperature typed " + input[0],
                    "TORSADEX: '" + dialog.Text + "' " + (dialog.OKButtonClicked
                        ? "OK, flange temperature coefficient " + dialog.FlgTempCoef.ToString(CultureInfo.InvariantCulture)
                        : "not accepted"));
                dialog.Dispose();
                return true;
            });
        }

        private bool Type(winTempCoefTuning dialog)
        {
            if (!dialog.Visible)
                return false;
            ((TextBox)Field(dialog, "scTextBox20")).Text = input[0];
            Click(dialog, "OkBtnClick", (Control)Field(dialog, "button1"));
            if (dialog.Visible)
                Click(dialog, "CancelBtnClick", (Control)Field(dialog, "button2"));
            return true;
        }
    }
}
