// Stands in for the old frame's module host: the job of the YTA process variable module (part 050, modYtaPV). The
// module shows DD variables of a YTA temperature transmitter that it observes in the host's data set: PV, SV, TV
// and 4V picked by their variable codes, the sensor type and measurement range, the analog output in mA and in %.
// The host's data set holds the transmitter's values (input "<AO mA>[ <sensor1 value>]", default "12 25.3"); the
// result is what the page shows once the observers have delivered them.
namespace ModuleHost
{
    using System;
    using System.Globalization;
    using System.Windows.Forms;
    using DTMYtaProcessVariable;
    using SDKTYPELIBLib;

    public class YtaPvJob : ModuleJob
    {
        private modYtaPV page;
        private int polls;

        private void Set(string name, object value, string unit = null, int state = 3)
        {
            Manager.SetValue(name, value);
            Manager.SetAttribute(name, enumSDKStdAttributeObserver.ID_STD_ATTRIB_VALIDITY, 1);
            Manager.SetAttribute(name, enumSDKStdAttributeObserver.ID_STD_ATTRIB_MEASTYP, state);
            if (unit != null)
                Manager.SetAttribute(name, enumSDKStdAttributeObserver.ID_STD_ATTRIB_SCALING, unit);
        }

        public override Control CreatePage()
        {
            string[] input = (Input ?? "12 25.3").Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
            float ao = float.Parse(input[0], CultureInfo.InvariantCulture);
            float sensor1 = input.Length > 1 ? float.Parse(input[1], CultureInfo.InvariantCulture) : 25.3f;
            Set("analog_out_ma_value", ao, "mA");
            Set("analog_out_lower_range_value", 0f, "degC");
            Set("analog_out_upper_range_value", 100f, "degC");
            Set("sensor1_measure_digital_value", sensor1, "degC");
            Set("sensor2_measure_digital_value", 24.9f, "degC");
            Set("diff_measure_digital_value", sensor1 - 24.9f, "degC");
            Set("avrg_measure_digital_value", (sensor1 + 24.9f) / 2, "degC");
            Set("term_temp_digital_value", 23.0f, "degC");
            Set("sensor1_upper_sensor_limit", 850f, "degC");
            Set("sensor1_lower_sensor_limit", -200f, "degC");
            Set("sensor2_upper_sensor_limit", 850f, "degC");
            Set("sensor2_lower_sensor_limit", -200f, "degC");
            Set("sensor_1_type", (byte)1);
            Set("sensor_2_type", (byte)1);
            Set("primary_variable_code", (byte)0);
            Set("secondary_variable_code", (byte)1);
            Set("tertiary_variable_code", (byte)6);
            Set("fourth_variable_code", (byte)250);
            page = new modYtaPV();
            page.Initialize("YtaPV", 0, "YtaPV.xml", Manager);
            return page;
        }

        public override void Start()
        {
            Poll(100, () =>
            {
                if (++polls < 10)
                    return false;
                var control = Field(page, "ctlYtaPV1");
                Func<string, string> text = name => ((Control)Field(control, name)).Text.Replace("\n", " ");
                Func<string, bool> visible = name => ((Control)Field(control, name)).Visible;
                Result.Add("YTA PV: " + text("lblPV") + " " + text("txtPV1") + " " + text("unitPV1") + ", " + text("txtPV2")
                    + ", " + text("lblPVc"));
                Result.Add("YTA PV: " + text("lblSV") + " " + text("txtSV") + " " + text("unitSV") + "; " + text("lblTV") + " "
                    + text("txtTV") + " " + text("unitTV") + "; 4V " + (visible("FV_NotUsed") ? "not used" : text("txt4V")));
                Result.Add("YTA PV: " + text("lblAO1") + " " + text("txtAO1") + " " + text("unitAO1") + " = " + text("txtAO2")
                    + " %, range " + text("txtAoLrv") + " to " + text("txtAoUrv") + " " + text("unitAoRV"));
                Finish(true);
                return true;
            });
        }
    }
}
