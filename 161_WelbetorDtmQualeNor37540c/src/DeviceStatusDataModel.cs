/*
 * Builds a fixed table of device alarm definitions and the status registers that carry them, all
 * during construction, and exposes it through the IDeviceStatusDataModel properties. Each
 * StatusItem gives a register name, a single-bit value from 1 to 128, a label, an alarm code or
 * empty string, help text and a severity. The items are split across five lists, and alarmList
 * pairs one key per list with a caption. commDataList names the registers those items use, and the
 * two sides are tied only by matching strings. Two dictionaries of variable names complete the
 * model, and every property hands out the model's own collection rather than a copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Welbetor.Dtm.QualeNor._37540c
{
  /// <summary>
  /// Nothing is read from a device here: every value the model holds comes from the string and
  /// number literals in the Create methods.
  /// </summary>
  public class DeviceStatusDataModel : IDeviceStatusDataModel
  {
    /// <summary>
    /// Severity passed as the last StatusItem argument. ERROR is used only by Device Malfunction
    /// and the nine hardware-failure entries, and every other item gets WARN.
    /// </summary>
    private const uint WARN = 0x00000001;
    private const uint ERROR = 0x00000002;

    /// <summary>
    /// These two are initialized at declaration, not in the constructor, and CreateVariableList
    /// adds into them without creating them, so it depends on these initializers having run.
    /// </summary>
    private Dictionary<string, string> variableList = new Dictionary<string, string>();
    private Dictionary<string, string> preReadVariableList = new Dictionary<string, string>();
    /// <summary>
    /// Keys equal the names of the five list properties, DeviceStatusItems through
    /// ConfigurationStatusItems, character for character, and each value is the caption for that
    /// group.
    /// </summary>
    private Dictionary<string, string> alarmList;
    /// <summary>
    /// Across these five lists no register and bit value pair appears twice, so that pair, not the
    /// alarm code, is what tells one entry from another.
    /// </summary>
    private List<StatusItem> deviceStatusItems;
    private List<StatusItem> hardwareFailureItems;
    private List<StatusItem> transducerStatusItems;
    private List<StatusItem> diagStatusItems;
    private List<StatusItem> configurationStatusItems;
    /// <summary>
    /// One entry per register named by the StatusItem entries, built at the end of
    /// CreateDeviceStatusData.
    /// </summary>
    private List<ICommunicationData> commDataList;

    /// <summary>
    /// Order matters: every collection must exist before the Create methods run, since they only
    /// call Add on it. The Create methods are private and run once here, so their Add calls never
    /// meet an existing key; a second run of CreateDeviceStatusList would make Dictionary.Add throw
    /// ArgumentException on its first key.
    /// </summary>
    public DeviceStatusDataModel()
    {
      this.alarmList = new Dictionary<string, string>();
      this.deviceStatusItems = new List<StatusItem>();
      this.hardwareFailureItems = new List<StatusItem>();
      this.transducerStatusItems = new List<StatusItem>();
      this.diagStatusItems = new List<StatusItem>();
      this.configurationStatusItems = new List<StatusItem>();
      this.commDataList = new List<ICommunicationData>();
      // The bool results of both Create methods are ignored; a failure would reach the caller only
      // as an exception thrown out of the constructor.
      CreateDeviceStatusList();
      CreateDeviceStatusData();
      CreateVariableList();
    }

    /// <summary>
    /// Always returns true; the only way it can fail is an exception from Add, for example if
    /// alarmList already holds one of these keys.
    /// </summary>
    private bool CreateDeviceStatusList()
    {
      // Set alarm list
      this.alarmList.Add("DeviceStatusItems", "Device Status");
      this.alarmList.Add("HardwareFailureItems", "Hardware Failure");
      this.alarmList.Add("TransducerStatusItems", "Transducer Status");
      this.alarmList.Add("DiagStatusItems", "Diag Status");
      this.alarmList.Add("ConfigurationStatusItems", "Configuration");

      return true;
    }

    /// <summary>
    /// Fills the five status lists and then commDataList. List keeps insertion order, so each list
    /// ends up in the order of the Add calls below, not sorted by register or value. Always returns
    /// true.
    /// </summary>
    private bool CreateDeviceStatusData()
    {
      //Set Device Status
      this.deviceStatusItems.Add(new StatusItem("__DEVICE_STATUS", 1, "PV Out of Limits", "", "Process applied to the primary variable is outside the operating limits of the field device", WARN));
      this.deviceStatusItems.Add(new StatusItem("__DEVICE_STATUS", 2, "Non PV Out of Limits", "", "Process applied to the non-primary variable is outside the operating limits of the field device", WARN));
      this.deviceStatusItems.Add(new StatusItem("__DEVICE_STATUS", 4, "PV Analog Output Saturated", "", "Analog output and its digital representation are outside the operating range limits, and not responding to input", WARN));
      this.deviceStatusItems.Add(new StatusItem("__DEVICE_STATUS", 8, "PV Analog Output Fixed", "", "Analog output and its digital representation are in fixed mode, and not responsive to input changes", WARN));
      this.deviceStatusItems.Add(new StatusItem("__DEVICE_STATUS", 16, "More Status Available", "", "Field device has more status available", WARN));
      this.deviceStatusItems.Add(new StatusItem("__DEVICE_STATUS", 32, "Cold Start", "", "A reset or self test of the field device has occurred, or power has been removed and reapplied", WARN));
      // Device Malfunction is the only ERROR entry in this register; the values go 1 through 32
      // and then 128, so 64 has no item here.
      this.deviceStatusItems.Add(new StatusItem("__DEVICE_STATUS", 128, "Device Malfunction", "", "Field device has malfunctioned due to a hardware error or failure", ERROR));

      //Set Hardware Failure
      this.hardwareFailureItems.Add(new StatusItem("device_specific_status_0", 128, "Pressure Sensor Error(AL-01)", "AL-01", "Sensor problem.(AL-01)\n[Action]: Replace capsule if the error recurs after the transmitter is restarted. Contact the nearest sales office or service center.", ERROR));
      this.hardwareFailureItems.Add(new StatusItem("device_specific_status_0", 32, "Cap Temp Sensor Error(AL-01)", "AL-01", "Capsule temperature sensor problem.(AL-01)\n[Action]: Replace capsule. Contact the nearest sales office or service center.", ERROR));
      this.hardwareFailureItems.Add(new StatusItem("device_specific_status_0", 16, "Cap EEPROM Error(AL-01)", "AL-01", "Capsule EEPROM problem.(AL-01)\n[Action]: Replace capsule. Contact the nearest sales office or service center.", ERROR));
      this.hardwareFailureItems.Add(new StatusItem("device_specific_status_0", 4, "Amp Temp Sensor Error(AL-02)", "AL-02", "Amplifier temperature sensor problem.(AL-02)\n[Action]: Replace amplifier. Or contact sales office or service center.", ERROR));
      this.hardwareFailureItems.Add(new StatusItem("device_specific_status_0", 2, "Amp EEPROM Error(AL-02)", "AL-02", "Amplifier EEPROM problem.(AL-02)\n[Action]: Replace amplifier. Or contact sales office or service center.", ERROR));
      // Entries are not grouped by register: device_specific_status_1 appears here and again at No
      // Device ID, with two device_specific_status_3 entries in between.
      this.hardwareFailureItems.Add(new StatusItem("device_specific_status_1", 128, "CPU Board Error(AL-02)", "AL-02", "Amplifier problem.(AL-02)\n[Action]: Replace amplifier. Or contact sales office or service center.", ERROR));
      this.hardwareFailureItems.Add(new StatusItem("device_specific_status_3", 1, "A/D Converter Error(AL-02)", "AL-02", "A/D Converter problem.(AL-02)\n[Action]: Replace amplifier. Or contact sales office or service center.", ERROR));
      this.hardwareFailureItems.Add(new StatusItem("device_specific_status_3", 2, "External Temp Sensor Error(AL-03)", "AL-03", "External temperature sensor disconnection.(AL-03)\n[Action]: Check the external temperature sensor, cable and connection.", ERROR));
      // The only hardware entry with an empty alarm code; its label and help text carry no AL
      // number either.
      this.hardwareFailureItems.Add(new StatusItem("device_specific_status_1", 4, "No Device ID", "", "No device ID is found.\n[Action]: Replace amplifier. Or contact sales office or service center.", ERROR));

      //Set Transducer Status
      this.transducerStatusItems.Add(new StatusItem("device_specific_status_2", 128, "Pressure Outside Limit(AL-10)", "AL-10", "Differential pressure is outside measurement range limit of capsule.(AL-10)\n[Action]: Check input or replace capsule when necessary.", WARN));
      this.transducerStatusItems.Add(new StatusItem("device_specific_status_2", 64, "Static Pressure Outside Limit(AL-11)", "AL-11", "Static pressure exceeds limit.(AL-11)\n[Action]: Check input or replace capsule when necessary.", WARN));
      this.transducerStatusItems.Add(new StatusItem("device_specific_status_2", 32, "Cap Temp Outside Limit(AL-12)", "AL-12", "Capsule temperature is outside range.(AL-12)\n[Action]: Use heat insulation or make lagging to keep temperature within range.", WARN));
      this.transducerStatusItems.Add(new StatusItem("device_specific_status_2", 16, "Amp Temp Outside Limit(AL-13)", "AL-13", "Amplifier temperature is outside range.(AL-13)\n[Action]: Use heat insulation or make lagging to keep temperature within range.", WARN));
      this.transducerStatusItems.Add(new StatusItem("device_specific_status_2", 1, "External Temp Outside Limit(AL-14)", "AL-14", "External temperature is outside range.(AL-14)\n[Action]: Check input.", WARN));
      this.transducerStatusItems.Add(new StatusItem("device_specific_status_2", 2, "OHM Outside Limit(AL-15)", "AL-15", "External temperature sensor resistance is out specification.(AL-15)\n[Action]: Check input.", WARN));
      this.transducerStatusItems.Add(new StatusItem("device_specific_status_2", 4, "Pulse Range Outside Limit(AL-16)", "AL-16", "Pulse output is out specification.(AL-16)\n[Action]: Check settings and change them.", WARN));
      this.transducerStatusItems.Add(new StatusItem("device_specific_status_3", 128, "Pressure Over Range(AL-30)", "AL-30", "Differential pressure exceeds specified range.(AL-30)\n[Action]: Check input and range setting, and change them as needed.", WARN));
      this.transducerStatusItems.Add(new StatusItem("device_specific_status_3", 64, "Static Pressure Over Range(AL-31)", "AL-31", "Static pressure exceeds specified range.(AL-31)\n[Action]: Check input and range setting, and change them as needed.", WARN));
      this.transducerStatusItems.Add(new StatusItem("device_specific_status_3", 32, "Flow Over Range(AL-32)", "AL-32", "Flow exceeds specified range.(AL-32)\n[Action]: Check input and range setting, and change them as needed.", WARN));
      this.transducerStatusItems.Add(new StatusItem("device_specific_status_3", 16, "External Temp Over Range(AL-33)", "AL-33", "External temperature exceeds specified range.(AL-33)\n[Action]: Check input and range setting, and change them as needed.", WARN));
      // Register 4 gets 128 down to 16 here; its value 1 is added later, among the simulation-mode
      // entries.
      this.transducerStatusItems.Add(new StatusItem("device_specific_status_4", 128, "Pressure High Alarm(AL-35)", "AL-35", "Input pressure exceeds specified threshold.(AL-35)\n[Action]: Check input.", WARN));
      this.transducerStatusItems.Add(new StatusItem("device_specific_status_4", 64, "Pressure Low Alarm(AL-36)", "AL-36", "Input pressure exceeds specified threshold.(AL-36)\n[Action]: Check input.", WARN));
      this.transducerStatusItems.Add(new StatusItem("device_specific_status_4", 32, "Static Pressure High Alarm(AL-37)", "AL-37", "Input static pressure exceeds specified threshold.(AL-37)\n[Action]: Check input.", WARN));
      this.transducerStatusItems.Add(new StatusItem("device_specific_status_4", 16, "Static Pressure Low Alarm(AL-38)", "AL-38", "Input static pressure exceeds specified threshold.(AL-38)\n[Action]: Check input.", WARN));
      // Register 15 is split with the configuration list: values 8 down to 1 are transducer alarms
      // here, and 128 down to 16 are configuration entries.
      this.transducerStatusItems.Add(new StatusItem("device_specific_status_15", 8, "Flow High Alarm(AL-41)", "AL-41", "Input flow exceeds specified threshold.(AL-41)\n[Action]: Check input.", WARN));
      this.transducerStatusItems.Add(new StatusItem("device_specific_status_15", 4, "Flow Low Alarm(AL-42)", "AL-42", "Input flow exceeds specified threshold.(AL-42)\n[Action]: Check input.", WARN));
      this.transducerStatusItems.Add(new StatusItem("device_specific_status_15", 2, "External Temp High Alarm(AL-43)", "AL-43", "Input external temperature exceeds specified threshold.(AL-43)\n[Action]: Check input.", WARN));
      this.transducerStatusItems.Add(new StatusItem("device_specific_status_15", 1, "External Temp Low Alarm(AL-44)", "AL-44", "Input external temperature exceeds specified threshold.(AL-44)\n[Action]: Check input.", WARN));

      //Set Diag Status
      this.diagStatusItems.Add(new StatusItem("device_specific_status_16", 64, "Flg Temp High Alarm(AL-87)", "AL-87", "Flange temperature exceeds the specified upper limit threshold.(AL-87)\n[Action]: 1.Check heater malfunction and disconnection. 2.Check the capsule temp. and amplifier temp. 3.Adjust flange temperature coefficient(Flg temp coef).", WARN));
      this.diagStatusItems.Add(new StatusItem("device_specific_status_16", 32, "Flg Temp Low Alarm(AL-87)", "AL-87", "Flange temperature exceeds the specified lower limit threshold.(AL-87)\n[Action]: 1.Check heater malfunction and disconnection. 2.Check the capsule temp. and amplifier temp. 3.Adjust flange temperature coefficient(Flg temp coef).", WARN));
      this.diagStatusItems.Add(new StatusItem("device_specific_status_16", 16, "Outside Diagnosis Range(AL-89)", "AL-89", "Appointed the diagnosis range outside.(AL-89)\n[Action]: Check process condition.", WARN));
      this.diagStatusItems.Add(new StatusItem("device_specific_status_16", 8, "Invalid Ref DP(AL-88)", "AL-88", "Differential pressure fluctuation does not reach the reference level required to blockage detection so that no blockage detection is carried out.(AL-88)\n[Action]: 1.Check process condition. 2.Obtain the reference fluctuation values again.", WARN));
      this.diagStatusItems.Add(new StatusItem("device_specific_status_16", 4, "Invalid Ref SPl(AL-88)", "AL-88", "Low-pressure-side fluctuation does not reach the reference level required to blockage detection.(AL-88)\n[Action]: 1.Check process condition. 2.Obtain the reference fluctuation values again.", WARN));
      this.diagStatusItems.Add(new StatusItem("device_specific_status_16", 2, "Invalid Ref SPh(AL-88)", "AL-88", "High-pressure-side fluctuation does not reach the reference level required to blockage detection.(AL-88)\n[Action]: 1.Check process condition. 2.Obtain the reference fluctuation values again.", WARN));
      this.diagStatusItems.Add(new StatusItem("device_specific_status_16", 1, "Invalid Ref BlkF(AL-88)", "AL-88", "Blocking factor can not be used for blockage detection.(AL-88)\n[Action]: 1.Check process condition. 2.Obtain the reference fluctuation values again.", WARN));
      this.diagStatusItems.Add(new StatusItem("device_specific_status_17", 128, "B Blocking(AL-89)", "AL-89", "B blocking (both-side blockage) is detected.(AL-89)\n[Action]: 1.Check process and impulse line condition(both-side blockage). 2.If there are large flow change or the change of fluid under the measured process conditions, obtain the reference value again.", WARN));
      this.diagStatusItems.Add(new StatusItem("device_specific_status_17", 64, "High Side Blocking(AL-89)", "AL-89", "High-pressure-side blockage is detected.(AL-89)\n[Action]: 1.Check process and impulse line condition. 2.If there are large flow change or the change of fluid under the measured process conditions, obtain the reference value again.", WARN));
      this.diagStatusItems.Add(new StatusItem("device_specific_status_17", 32, "Low Side Blocking(AL-89)", "AL-89", "Low-pressure-side blockage is detected.(AL-89)\n[Action]: 1.Check process and impulse line condition. 2.If there are large flow change or the change of fluid under the measured process conditions, obtain the reference value again.", WARN));
      this.diagStatusItems.Add(new StatusItem("device_specific_status_17", 16, "Large Fluctuation of High Side(AL-89)", "AL-89", "High-pressure-side fluctuation amplitude is large.(AL-89)\n[Action]: 1.Check process condition. 2.If there are large flow change or the change of fluid under the measured process conditions, obtain the reference value again.", WARN));
      this.diagStatusItems.Add(new StatusItem("device_specific_status_17", 8, "Large Fluctuation of Low Side(AL-89)", "AL-89", "Low-pressure-side fluctuation amplitude is large.(AL-89)\n[Action]: 1.Check process condition. 2.If there are large flow change or the change of fluid under the measured process conditions, obtain the reference value again.", WARN));
      this.diagStatusItems.Add(new StatusItem("device_specific_status_17", 4, "A Blocking(AL-89)", "AL-89", "A blocking (single-side blockage) is detected.(AL-89)\n[Action]: 1.Check process and impulse line condition(single-side blockage). 2.If there are large flow change or the change of fluid under the measured process conditions, obtain the reference value again.", WARN));
      // The remaining entries of this block are added to transducerStatusItems, which therefore
      // ends with the AL-90 item and the seven AL-91 items, while diagStatusItems ends at A
      // Blocking.
      this.transducerStatusItems.Add(new StatusItem("device_specific_status_4", 1, "Flow Simulation Mode(AL-90)", "AL-90", "Under simulation mode for flow.(AL-90)\n[Action]: Check Flow Simulation Mode.", WARN));
      // Register 18 uses 128, 64 and 16 down to 1; value 32 has no entry.
      this.transducerStatusItems.Add(new StatusItem("device_specific_status_18", 128, "Pressure Simulate Mode(AL-91)", "AL-91", "Under simulation mode for device variable.(AL-91)\n[Action]: Check simulation mode.", WARN));
      this.transducerStatusItems.Add(new StatusItem("device_specific_status_18", 64, "Static Pressure Simulate Mode(AL-91)", "AL-91", "Under simulation mode for device variable.(AL-91)\n[Action]: Check simulation mode.", WARN));
      this.transducerStatusItems.Add(new StatusItem("device_specific_status_18", 16, "External Temp Simulate Mode(AL-91)", "AL-91", "Under simulation mode for device variable.(AL-91)\n[Action]: Check simulation mode.", WARN));
      this.transducerStatusItems.Add(new StatusItem("device_specific_status_18", 8, "Flow Simulate Mode(AL-91)", "AL-91", "Under simulation mode for device variable.(AL-91)\n[Action]: Check simulation mode.", WARN));
      this.transducerStatusItems.Add(new StatusItem("device_specific_status_18", 4, "Total Flow Simulate Mode(AL-91)", "AL-91", "Under simulation mode for device variable.(AL-91)\n[Action]: Check simulation mode.", WARN));
      this.transducerStatusItems.Add(new StatusItem("device_specific_status_18", 2, "% of Range Simulate Mode(AL-91)", "AL-91", "Under simulation mode for device variable.(AL-91)\n[Action]: Check simulation mode.", WARN));
      this.transducerStatusItems.Add(new StatusItem("device_specific_status_18", 1, "Analog Output Simulate Mode(AL-91)", "AL-91", "Under simulation mode for device variable.(AL-91)\n[Action]: Check simulation mode.", WARN));

      //Set Configuration Status
      this.configurationStatusItems.Add(new StatusItem("device_specific_status_5", 128, "Illegal Pressure LRV(AL-50)", "AL-50", "Specified value is outside of setting range.(AL-50)\n[Action]: Check settings and change them as needed.", WARN));
      this.configurationStatusItems.Add(new StatusItem("device_specific_status_5", 64, "Illegal Pressure URV(AL-51)", "AL-51", "Specified value is outside of setting range.(AL-51)\n[Action]: Check settings and change them as needed.", WARN));
      this.configurationStatusItems.Add(new StatusItem("device_specific_status_5", 32, "Illegal Pressure SPAN(AL-52)", "AL-52", "Specified value is outside of setting range.(AL-52)\n[Action]: Check settings and change them as needed.", WARN));
      this.configurationStatusItems.Add(new StatusItem("device_specific_status_5", 16, "Pressure SPAN Trim Error(AL-53)", "AL-53", "Specified value is outside of setting range.(AL-53)\n[Action]: Adjust settings and change them as needed.", WARN));
      this.configurationStatusItems.Add(new StatusItem("device_specific_status_5", 8, "Pressure ZERO Trim Error(AL-53)", "AL-53", "Specified value is outside of setting range.(AL-53)\n[Action]: Adjust settings and change them as needed.", WARN));
      this.configurationStatusItems.Add(new StatusItem("device_specific_status_5", 4, "Illegal Static Pressure LRV(AL-54)", "AL-54", "Specified value is outside of setting range.(AL-54)\n[Action]: Check settings and change them as needed.", WARN));
      this.configurationStatusItems.Add(new StatusItem("device_specific_status_5", 2, "Illegal Static Pressure URV(AL-54)", "AL-54", "Specified value is outside of setting range.(AL-54)\n[Action]: Check settings and change them as needed.", WARN));
      this.configurationStatusItems.Add(new StatusItem("device_specific_status_5", 1, "Illegal Static Pressure SPAN(AL-54)", "AL-54", "Specified value is outside of setting range.(AL-54)\n[Action]: Check settings and change them as needed.", WARN));
      // Register 14 is used only by this list, with values 128, 64, 32, 16, 4 and 2; 8 and 1 have
      // no entry.
      this.configurationStatusItems.Add(new StatusItem("device_specific_status_14", 128, "Static Pressure SPAN Trim Error(AL-55)", "AL-55", "Specified value is outside of setting range.(AL-55)\n[Action]: Adjust settings and change them as needed.", WARN));
      this.configurationStatusItems.Add(new StatusItem("device_specific_status_14", 64, "Static Pressure ZERO Trim Error(AL-55)", "AL-55", "Specified value is outside of setting range.(AL-55)\n[Action]: Adjust settings and change them as needed.", WARN));
      this.configurationStatusItems.Add(new StatusItem("device_specific_status_15", 128, "Illegal External Temp LRV(AL-56)", "AL-56", "Specified value is outside of setting range.(AL-56)\n[Action]: Check settings and change them as needed.", WARN));
      this.configurationStatusItems.Add(new StatusItem("device_specific_status_15", 64, "Illegal External Temp URV(AL-56)", "AL-56", "Specified value is outside of setting range.(AL-56)\n[Action]: Check settings and change them as needed.", WARN));
      this.configurationStatusItems.Add(new StatusItem("device_specific_status_15", 32, "Illegal External Temp SPAN(AL-56)", "AL-56", "Specified value is outside of setting range.(AL-56)\n[Action]: Check settings and change them as needed.", WARN));
      this.configurationStatusItems.Add(new StatusItem("device_specific_status_14", 32, "External Temp SPAN Trim Error(AL-57)", "AL-57", "Specified value is outside of setting range.(AL-57)\n[Action]: Adjust settings and change them as needed.", WARN));
      this.configurationStatusItems.Add(new StatusItem("device_specific_status_14", 16, "External Temp ZERO Trim Error(AL-57)", "AL-57", "Specified value is outside of setting range.(AL-57)\n[Action]: Adjust settings and change them as needed.", WARN));
      this.configurationStatusItems.Add(new StatusItem("device_specific_status_15", 16, "Flow set Outside Range(AL-58)", "AL-58", "Specified value is outside of setting range.(AL-58)\n[Action]: Check settings and change them as needed.", WARN));
      this.configurationStatusItems.Add(new StatusItem("device_specific_status_14", 2, "Pulse Set Error(AL-59)", "AL-59", "Specified value is outside of setting pulse output.(AL-59)\n[Action]: Check settings and change them as needed.", WARN));
      // The only configuration entry without an alarm code.
      this.configurationStatusItems.Add(new StatusItem("device_specific_status_14", 4, "External Temp Fixed Mode", "", "Under external temperature fixed mode.\n[Action]: Check settings and leave from fixed mode as needed.", WARN));

      // Set communication data
      this.commDataList.Add(new CommunicationData("__DEVICE_STATUS", 0, 1, 1));
      // These are the registers to poll. Each name must match, character for character, the
      // register strings used in the StatusItem entries above, since the strings are the only
      // link. The third argument follows register N as N + 2: status_0 gives 2, status_5 gives 7,
      // status_14 gives 16 and status_18 gives 20. __DEVICE_STATUS takes 1 and 0 as its
      // second argument, where every other register takes 48.
      this.commDataList.Add(new CommunicationData("device_specific_status_0", 48, 2, 1));
      // With the two entries above, this list names each of the twelve registers used by the
      // StatusItem entries exactly once and no others; an item whose register string is missing
      // here has no matching entry.
      this.commDataList.Add(new CommunicationData("device_specific_status_1", 48, 3, 1));
      this.commDataList.Add(new CommunicationData("device_specific_status_2", 48, 4, 1));
      this.commDataList.Add(new CommunicationData("device_specific_status_3", 48, 5, 1));
      this.commDataList.Add(new CommunicationData("device_specific_status_4", 48, 6, 1));
      this.commDataList.Add(new CommunicationData("device_specific_status_5", 48, 7, 1));
      // The third argument jumps from 7 to 16 because registers 6 to 13 are not listed; the N + 2
      // rule still holds, as 14 + 2 = 16.
      this.commDataList.Add(new CommunicationData("device_specific_status_14", 48, 16, 1));
      this.commDataList.Add(new CommunicationData("device_specific_status_15", 48, 17, 1));
      this.commDataList.Add(new CommunicationData("device_specific_status_16", 48, 18, 1));
      this.commDataList.Add(new CommunicationData("device_specific_status_17", 48, 19, 1));
      this.commDataList.Add(new CommunicationData("device_specific_status_18", 48, 20, 1));

      return true;
    }

    #region IDeviceStatusDataModel

    /// <summary>
    /// The setter stores whatever it is given, null included, and the getter returns the instance
    /// the model holds, so a caller that adds or removes keys changes the model itself.
    /// </summary>
    public Dictionary<string, string> AlarmList
    {
      get
      {
        return this.alarmList;
      }
      set
      {
        this.alarmList = value;
      }
    }

    /// <summary>
    /// Each list property works the same way: the getter hands out the model's own list, and the
    /// setter swaps in another one, so a reference taken before a set still points at the old list.
    /// </summary>
    public List<StatusItem> DeviceStatusItems
    {
      get
      {
        return this.deviceStatusItems;
      }
      set
      {
        this.deviceStatusItems = value;
      }
    }

    public List<StatusItem> HardwareFailureItems
    {
      get
      {
        return this.hardwareFailureItems;
      }
      set
      {
        this.hardwareFailureItems = value;
      }
    }

    public List<StatusItem> TransducerStatusItems
    {
      get
      {
        return this.transducerStatusItems;
      }
      set
      {
        this.transducerStatusItems = value;
      }
    }

    public List<StatusItem> DiagStatusItems
    {
      get
      {
        return this.diagStatusItems;
      }
      set
      {
        this.diagStatusItems = value;
      }
    }

    public List<StatusItem> ConfigurationStatusItems
    {
      get
      {
        return this.configurationStatusItems;
      }
      set
      {
        this.configurationStatusItems = value;
      }
    }

    #endregion


    /// <summary>
    /// Keys and values are the same five variable names; LoopTestDataModel.DictPVValue uses these
    /// same names as its values.
    /// </summary>
    public Dictionary<string, string> VariableList
    {
      get
      {
        return this.variableList;
      }
      set
      {
        this.variableList = value;
      }
    }

    /// <summary>
    /// Holds the five unit variable names, each mapped to itself; they match the first five entries
    /// of LoopTestDataModel.PreReadVariable.
    /// </summary>
    public Dictionary<string, string> PreReadVariableList
    {
      get
      {
        return this.preReadVariableList;
      }
      set
      {
        this.preReadVariableList = value;
      }
    }

    /// <summary>
    /// A replacement list is not checked against the StatusItem lists; its names must still match
    /// their register strings for the link between them to hold.
    /// </summary>
    public List<ICommunicationData> CommDataList
    {
      get
      {
        return commDataList;
      }
      set
      {
        this.commDataList = value;
      }
    }

    /// <summary>
    /// Each key maps to itself. Adds into the field-initialized dictionaries, so calling it a
    /// second time on the same instance would throw on the first duplicate key.
    /// </summary>
    private void CreateVariableList()
    {
      // Initial values
      this.variableList.Add("flow_value", "flow_value");
      this.variableList.Add("pressure_value", "pressure_value");
      this.variableList.Add("static_pressure_value", "static_pressure_value");
      this.variableList.Add("et_value", "et_value");
      this.variableList.Add("total_flow_value", "total_flow_value");

      this.preReadVariableList.Add("flow_units", "flow_units");
      this.preReadVariableList.Add("pressure_units", "pressure_units");
      this.preReadVariableList.Add("static_pressure_units", "static_pressure_units");
      this.preReadVariableList.Add("et_units", "et_units");
      this.preReadVariableList.Add("total_flow_units", "total_flow_units");
    }
  }
}
