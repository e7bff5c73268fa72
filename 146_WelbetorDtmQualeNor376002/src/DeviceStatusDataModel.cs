/*
 * Builds a fixed in-memory catalogue of device status bits and variable-name mappings when the
 * object is constructed, and exposes it through read/write properties. The constructor creates the
 * collections and fills them in three steps: four category captions keyed by list name, then the
 * status items together with one communication entry per status group, then two name-to-name
 * variable maps. Each status item ties a group name and a single-bit mask to a label, an alarm
 * code, a help text and a WARN or ERROR severity. Every group name used by an item also appears
 * once in the communication list. All tables are hard-coded, and every property returns the live
 * collection, so a change made through one reference is seen by every other holder of the same
 * instance.
 */
using System;
using System.Collections.Generic;

namespace Welbetor.Dtm.QualeNor._376002
{
    /// <summary>
    /// Device Status Data model 
    /// </summary>
    public class DeviceStatusDataModel : IDeviceStatusDataModel
    {
        #region Members

        /// <summary>
        /// WARN flag
        /// </summary>
        private const uint WARN = 0x01;

          /// <summary>
        /// ERROR flag
        /// </summary>
        private const uint ERROR = 0x02;

        /// <summary>
        /// Variable List
        /// </summary>
        private Dictionary<string, string> variableList = new Dictionary<string, string>();

        /// <summary>
        /// Pre-Read Variable List
        /// </summary>
        private Dictionary<string, string> preReadVariableList = new Dictionary<string, string>();

        /// <summary>
        /// Alarm List
        /// </summary>
        private Dictionary<string, string> alarmList;

        /// <summary>
        /// Device Status Items
        /// </summary>
        private List<StatusItem> deviceStatusItems;

        /// <summary>
        /// Hardware Error Items
        /// </summary>
        private List<StatusItem> hardwareFailureItems;

        /// <summary>
        /// Transducer Status Items
        /// </summary>
        private List<StatusItem> transducerStatusItems;

        /// <summary>
        /// Configuration Status Items
        /// </summary>
        private List<StatusItem> configurationStatusItems;

        /// <summary>
        /// Communication Data List
        /// </summary>
        private List<ICommunicationData> commDataList;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public DeviceStatusDataModel()
        {
            // Initialize....
            this.alarmList = new Dictionary<string, string>();
            // The four status lists and the communication list must exist before
            // CreateDeviceStatusData runs, because that method calls Add on each of them. If these
            // assignments moved below that call, the first Add would throw a
            // NullReferenceException. The two variable dictionaries need no assignment here: their
            // fields are initialised at declaration, and that happens before the constructor body
            // starts, so CreateVariableList can add to them at the end.
            this.deviceStatusItems = new List<StatusItem>();
            // This list receives only ERROR-severity items, taken from the groups
            // device_specific_status_0, _1 and _2. It ends up holding fifteen entries: five, two
            // and eight from those groups.
            this.hardwareFailureItems = new List<StatusItem>();
            // This list receives the largest share of items, and every one of them is WARN. They
            // come from device_specific_status_3 to _5, _14 and _17 to _21, from the extended and
            // standardized groups, and from both analog-channel groups.
            this.transducerStatusItems = new List<StatusItem>();
            // This list holds WARN items only, from device_specific_status_15, _16, _22 and _23.
            // It has nineteen entries in all: eight, four, six and one.
            this.configurationStatusItems = new List<StatusItem>();
            // This list gets one CommunicationData entry per status group, 24 in total. All of
            // them are appended at the very end of CreateDeviceStatusData, after every StatusItem
            // has been added.
            this.commDataList = new List<ICommunicationData>();

            // Create device status list
            this.CreateDeviceStatusList();

            // Create device status data
            this.CreateDeviceStatusData();

            // Create Variable List
            this.CreateVariableList();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Create device status list
        /// </summary>
        /// <returns>returns true</returns>
        private bool CreateDeviceStatusList()
        {
            // Create alarm list
            this.alarmList.Add("DeviceStatusItems", "Device Status");
            // Each key matches the name of one of the four list properties below, such as
            // DeviceStatusItems or HardwareFailureItems, and the value is the caption for that
            // category. Dictionary.Add throws ArgumentException on a repeated key. This method can
            // therefore run only once per instance: a second call would fail on its first Add.
            this.alarmList.Add("HardwareFailureItems", "Hardware Failure");
            this.alarmList.Add("TransducerStatusItems", "Transducer Status");
            // The key is ConfigurationStatusItems, which keeps it in step with the
            // ConfigurationStatusItems property, even though its caption is the single word
            // Configuration.
            this.alarmList.Add("ConfigurationStatusItems", "Configuration");

            // The result is always true and the constructor discards it. A failure here does not
            // show up in the return value; it surfaces as an exception from Dictionary.Add.
            return true;
        }

        /// <summary>
        /// Create device status Data
        /// </summary>
        /// <returns>returns true</returns>
        private bool CreateDeviceStatusData()
        {
            // Create device status data..
            this.deviceStatusItems.Add(new StatusItem("__DEVICE_STATUS", 
                                                      0x0000000001,
                                                      "PV Out of Limits",
                                                      string.Empty,
                                                      "Process applied to the primary variable is outside the operating limits of the field device.",
                                                      WARN));

            // Within one group name each entry uses a different single bit, so the pair of group
            // name and mask identifies an item. This pair is unique across all four lists, because
            // no group name is shared between lists. Here 0x02 follows 0x01 in the same
            // __DEVICE_STATUS group. Because the masks are powers of two, a status value of 0x03
            // has the bits of both this entry and the one before it set.
            this.deviceStatusItems.Add(new StatusItem("__DEVICE_STATUS", 
                                                      0x0000000002,
                                                      "Non-PV out of Limits", 
                                                      string.Empty, 
                                                      "Process applied to the non-primary variable is outside the operating limits of the field device.", 
                                                      WARN));

            // The fourth argument is string.Empty for every __DEVICE_STATUS entry. The
            // device-specific entries further down put a numeric alarm code in that position
            // instead, and that code repeats the prefix of their label.
            this.deviceStatusItems.Add(new StatusItem("__DEVICE_STATUS", 
                                                      0x0000000004,
                                                      "PV Analog Output Saturated", 
                                                      string.Empty, 
                                                      "Analog output 1 and its digital representation are outside the operating range limits, and not responding to input.", 
                                                      WARN));

            // The masks in this group run 0x01, 0x02, 0x04, 0x08 in order. Each step doubles the
            // value, so each entry occupies the next bit up.
            this.deviceStatusItems.Add(new StatusItem("__DEVICE_STATUS",
                                                      0x0000000008,
                                                      "PV Analog Output Fixed",
                                                      string.Empty,
                                                      "Analog output 1 and its digital representation are in fixed mode, and not responsive to input changes.",
                                                      WARN));

            // Like the other __DEVICE_STATUS entries, this one has an empty code but a non-empty
            // description. The free text is all that tells it apart for a reader; structurally
            // only the mask differs.
            this.deviceStatusItems.Add(new StatusItem("__DEVICE_STATUS", 
                                                      0x0000000010,
                                                      "More Status Available", 
                                                      string.Empty, 
                                                      "Field device has more status available.", 
                                                      WARN));

            // Mask 0x20 is the sixth bit. The next entry jumps to 0x80.
            this.deviceStatusItems.Add(new StatusItem("__DEVICE_STATUS", 
                                                      0x0000000020,
                                                      "Cold Start", 
                                                      string.Empty, 
                                                      "A reset or self test of the field device has occurred, or power has been removed and reapplied.",
                                                      WARN));

            // Bit 0x40 has no entry in __DEVICE_STATUS, so a value of 0x40 alone sets the bit of
            // none of these seven items. This is the one __DEVICE_STATUS entry given ERROR rather
            // than WARN. The two constants are distinct single bits (0x01 and 0x02).
            this.deviceStatusItems.Add(new StatusItem("__DEVICE_STATUS",
                                                      0x0000000080,
                                                      "Device Malfunction", 
                                                      string.Empty, 
                                                      "Field device has malfunctioned due to a hardware error or failure.", 
                                                      ERROR));

            // Hardware failure items begin here, and every one of them uses ERROR. The label is
            // built as code, colon, short text, and the fourth argument repeats the code alone.
            // For example, "101" goes with "101:Resonance frequency failure". The description ends
            // its first paragraph with the matching (AL-101) tag. Nothing in the code checks that
            // these three spellings of the code agree, so an edit to one must be carried to the
            // others by hand.
            this.hardwareFailureItems.Add(new StatusItem("device_specific_status_0", 
                                                          0x0000000001, 
                                                          "101:Resonance frequency failure",
                                                          "101", 
                                                          "Frequency failure. Sensor (resonance/drive) frequency abnormality.(AL-101)\n[Action]:\nCheck connection with sensor.", 
                                                          ERROR));

            // In the description, "[Action]:" introduces the remedy. When there are several steps
            // they are lettered a), b) and so on, each on its own line via \n.
            this.hardwareFailureItems.Add(new StatusItem("device_specific_status_0",
                                                          0x0000000002,
                                                          "102:Signal failure",
                                                          "102",
                                                          "Signal failure. Phase difference abnormal.(AL-102)\n[Action]:\na) Reduce flow.\nb) Check connection with sensor.",
                                                          ERROR));

            // One bit can stand for more than one alarm code. The code "103,4" is shorthand for
            // 103 and 104, and the description holds two paragraphs tagged (AL-103) and (AL-104),
            // separated by a blank line (\n\n). Adding or removing a code under this bit means
            // updating the label prefix, the code string and the paragraphs together.
            this.hardwareFailureItems.Add(new StatusItem("device_specific_status_0",
                                                          0x0000000004, 
                                                          "103,4:Pick off 1 failure", 
                                                          "103,4", 
                                                          "Pick off 1 short partly. Sensor 1 signal line short.(AL-103)\n[Action]:\nCheck connection with sensor.\n\nPick off 1 or driver circuit failure. Sensor 1 or drive current circuit abnormal.(AL-104)\n[Action]:\nCheck connection with sensor.", 
                                                          ERROR));

            // The same two-code pattern applies here: "105,6" covers AL-105 and AL-106 under mask
            // 0x08 of device_specific_status_0.
            this.hardwareFailureItems.Add(new StatusItem("device_specific_status_0", 
                                                          0x0000000008, 
                                                          "105,6:Pick off 2 failure", 
                                                          "105,6", 
                                                          "Pick off 2 short partly. Sensor 2 error.(AL-105)\n[Action]:\nCheck connection with sensor.\n\nPick off 2 signal failure. Sensor 2 signal line short.(AL-106)\n[Action]:\nCheck connection with sensor.", 
                                                          ERROR));

            // "107,8" covers AL-107 and AL-108 under mask 0x10. This is the last entry for
            // device_specific_status_0, whose masks run without a gap from 0x01 through 0x10: five
            // entries.
            this.hardwareFailureItems.Add(new StatusItem("device_specific_status_0", 
                                                          0x0000000010, 
                                                          "107,8:Temperature failure", 
                                                          "107,8", 
                                                          "Temperature range violation. Measurement temperature error.(AL-107)\n[Action]:\na) Adapt temperature.\nb) Check connection with sensor.\n\nTemperature sensor failure.(AL-108)\n[Action]:\na) Adapt temperature.\nb) Check connection with sensor.", 
                                                          ERROR));

            // device_specific_status_1 has only two entries, on masks 0x01 and 0x08. Bits 0x02 and
            // 0x04 of that group have no item.
            this.hardwareFailureItems.Add(new StatusItem("device_specific_status_1", 
                                                          0x0000000001, 
                                                          "109:Tube leakage detection", 
                                                          "109", 
                                                          "Tube leakage detection. Broken or ruptured tube in sensor.(AL-109)\n[Action]:\nReplace sensor.", 
                                                          ERROR));

            // "121,22" covers AL-121 and AL-122 under the single bit 0x08. Codes 110 to 120 do not
            // appear anywhere in this list.
            this.hardwareFailureItems.Add(new StatusItem("device_specific_status_1", 
                                                          0x0000000008, 
                                                          "121,22:Main board failure", 
                                                          "121,22", 
                                                          "Main board CPU failure.(AL-121)\n[Action]:\nContact Welbetor service. See contact details on the back page of this manual.\n\nMain board EEPROM failure. Non-volatile memory failure.(AL-122)\n[Action]:\nContact Welbetor service. See contact details on the back page of this manual.", 
                                                          ERROR));

            // device_specific_status_2 is the only hardware group that fills every bit from 0x01
            // to 0x80, with eight entries in all. Its codes run from 123 to 135.
            this.hardwareFailureItems.Add(new StatusItem("device_specific_status_2", 
                                                          0x0000000001, 
                                                          "123:Parameter restore incomplete", 
                                                          "123", 
                                                          "Parameter restore incomplete. Data restore failure.(AL-123)\n[Action]:\nRetry parameter restore.", 
                                                          ERROR));

            // "124,25" covers two codes, AL-124 and AL-125, with one paragraph each.
            this.hardwareFailureItems.Add(new StatusItem("device_specific_status_2", 
                                                          0x0000000002, 
                                                          "124,25:Sensor board failure", 
                                                          "124,25", 
                                                          "Sensor board hardware failure.(AL-124)\n[Action]:\nContact Welbetor service. See contact details on the back page of this manual.\n\nSensor board and mainboard mismatch.(AL-125)\n[Action]:\nContact Welbetor service. See contact details on the back page of this manual.", 
                                                          ERROR));

            this.hardwareFailureItems.Add(new StatusItem("device_specific_status_2", 
                                                          0x0000000004, 
                                                          "126:Sensor communication error", 
                                                          "126", 
                                                          "Sensor communication error. Poor communication between sensor board and main board.(AL-126)\n[Action]:\nContact Welbetor service. See contact details on the back page of this manual.", 
                                                          ERROR));

            // A hyphen marks a range. "127-29" stands for 127, 128 and 129, and the description
            // holds three paragraphs tagged (AL-127), (AL-128) and (AL-129), so the range is
            // inclusive at both ends.
            this.hardwareFailureItems.Add(new StatusItem("device_specific_status_2", 
                                                          0x0000000008, 
                                                          "127-29:Option board failure", 
                                                          "127-29", 
                                                          "Option board hardware failure.(AL-127)\n[Action]:\nContact Welbetor service. See contact details on the back page of this manual.\n\nOption board EEPROM failure. Option board non-volatile memory failure.(AL-128)\n[Action]:\nContact Welbetor service. See contact details on the back page of this manual.\n\nOption Board mismatch. Mismatch with factory settings or option board failure.(AL-129)\n[Action]:\nReturn settings to factory settings.", 
                                                          ERROR));

            // "130-32" likewise covers three codes, AL-130 to AL-132, in three paragraphs under
            // bit 0x10.
            this.hardwareFailureItems.Add(new StatusItem("device_specific_status_2", 
                                                          0x0000000010, 
                                                          "130-32:Indicator board failure", 
                                                          "130-32", 
                                                          "Indicator board hardware failure.(AL-130)\n[Action]:\nContact Welbetor service. See contact details on the back page of this manual.\n\nIndicator board EEPROM failure. Indicator non-volatile memory failure.(AL-131)\n[Action]:\nContact Welbetor service. See contact details on the back page of this manual.\n\nLCD driver failure. Display circuit failure.(AL-132)\n[Action]:\nContact Welbetor service. See contact details on the back page of this manual.", 
                                                          ERROR));

            this.hardwareFailureItems.Add(new StatusItem("device_specific_status_2", 
                                                          0x0000000020, 
                                                          "133:Indicator board mismatch", 
                                                          "133", 
                                                          "Indicator board and mainboard mismatch.(AL-133)\n[Action]:\nContact Welbetor service. See contact details on the back page of this manual.", 
                                                          ERROR));

            // Labels are kept short (this one shortens "error" to "err"). The full wording is in
            // the description, which is not shortened.
            this.hardwareFailureItems.Add(new StatusItem("device_specific_status_2", 
                                                          0x0000000040, 
                                                          "134:Indicator communication err",
                                                          "134", 
                                                          "Indicator communication error. Poor communication between indicator and main board.(AL-134)\n[Action]:\nCheck connection of display.", 
                                                          ERROR));

            // Mask 0x80 is the top bit of a byte. It is the highest mask used anywhere here, so
            // every mask in all four lists fits in the low eight bits. This entry closes
            // device_specific_status_2 and the hardware failure list.
            this.hardwareFailureItems.Add(new StatusItem("device_specific_status_2", 
                                                          0x0000000080, 
                                                          "135:microSD failure", 
                                                          "135", 
                                                          "microSD card failure.(AL-135)\n[Action]:\nChange microSD card.", 
                                                          ERROR));

            // Transducer status items begin here. Every entry in this list, down to the last one
            // before the configuration items, is WARN. device_specific_status_3 uses bits 0x01 to
            // 0x08 for codes 201 to 203 and the 204-06 range.
            this.transducerStatusItems.Add(new StatusItem("device_specific_status_3", 
                                                          0x0000000001, 
                                                          "201:Slug detection", 
                                                          "201", 
                                                          "Slug detection. Multiphase flow detection.(AL-201)\n[Action]:\nReduce gas bubbles in process.", 
                                                          WARN));

            this.transducerStatusItems.Add(new StatusItem("device_specific_status_3", 
                                                          0x0000000002, 
                                                          "202:Empty pipe detection", 
                                                          "202", 
                                                          "Empty pipe detection.(AL-202)\n[Action]:\nFill pipe.", 
                                                          WARN));

            // Code 203 sits on bit 0x04. The codes 201, 202 and 203 map to masks 0x01, 0x02 and
            // 0x04, so code 20n uses 1 << (n - 1) within this group.
            this.transducerStatusItems.Add(new StatusItem("device_specific_status_3", 
                                                          0x0000000004, 
                                                          "203:Corrosion detection", 
                                                          "203", 
                                                          "Corrosion detection.(AL-203)\n[Action]:\nReplace sensor.", 
                                                          WARN));

            // "204-06" covers three codes, AL-204 to AL-206, under bit 0x08. Each paragraph
            // carries its own lettered action steps, and the longest runs from a) to f).
            this.transducerStatusItems.Add(new StatusItem("device_specific_status_3", 
                                                          0x0000000008, 
                                                          "204-06:Autozero failure", 
                                                          "204-06", 
                                                          "Autozero judgement multiphase. Zero adjustment and multiphase flow detection.(AL-204)\n[Action]:\na) Stop multiphase flow.\nb) Fill pipe.\nc) Reduce gas bubbles in process.\nd) Perform zero adjustment again.\n\nAutozero judgement flow. Zero adjustment and unstable flow.(AL-205)\n[Action]:\na) Check valve.\nb) Check flow.\nc) Check vibration.\nd) Check density.\ne) Check electrical connections.\nf) Perform zero adjustment again.\n\nAutozero judgement temperature.(AL-206)\n[Action]:\na) Stabilize process temperature.\nb) Perform zero adjustment again.", 
                                                          WARN));

            // device_specific_status_4 uses all eight bits, 0x01 to 0x80, for codes 221 to 228 in
            // order. So code 22n uses mask 1 << (n - 1); for example, 224 is 1 << 3 = 0x08.
            this.transducerStatusItems.Add(new StatusItem("device_specific_status_4", 
                                                          0x0000000001, 
                                                          "221:Analog input failure", 
                                                          "221", 
                                                          "Analog input failure. Analog current input has exceeded measurement level.(AL-221)\n[Action]:\na) Check analog current input cable connection.\nb) Check connected device.\nc) Change alarm level.", WARN));

            // This entry and the rest of the group follow one template: "<quantity> HH/LL alarm",
            // a sentence saying the quantity exceeded its hi-hi or low-low limit, and the same two
            // action steps. Only the quantity name, code and mask change from one entry to the
            // next.
            this.transducerStatusItems.Add(new StatusItem("device_specific_status_4", 
                                                          0x0000000002, 
                                                          "222:Mass flow HH/LL alarm", 
                                                          "222", 
                                                          "Mass Flow HH/LL alarm. Mass flow has exceeded hi-hi or low-low limit.(AL-222)\n[Action]:\na) Check process.\nb) Change HH/LL alarm setting.", 
                                                          WARN));

            this.transducerStatusItems.Add(new StatusItem("device_specific_status_4", 
                                                          0x0000000004, 
                                                          "223:Density HH/LL alarm", 
                                                          "223", 
                                                          "Density HH/LL alarm. Density has exceeded hi-hi or low-low limit.(AL-223)\n[Action]:\na) Check process.\nb) Change HH/LL alarm setting.", 
                                                          WARN));

            this.transducerStatusItems.Add(new StatusItem("device_specific_status_4", 
                                                          0x0000000008, 
                                                          "224:Temperature HH/LL alarm", 
                                                          "224", 
                                                          "Temperature HH/LL alarm. Temperature has exceeded hi-hi or low-low limit.(AL-224)\n[Action]:\na) Check process.\nb) Change HH/LL alarm setting.",
                                                          WARN));

            // Code 225 is on 0x10, in line with the 22n to 1 << (n - 1) pattern: 1 << 4 = 0x10.
            this.transducerStatusItems.Add(new StatusItem("device_specific_status_4", 
                                                          0x0000000010, 
                                                          "225:Pressure HH/LL alarm", 
                                                          "225", 
                                                          "Pressure HH/LL alarm. Pressure has exceeded hi-hi or low-low limit.(AL-225)\n[Action]:\na) Check process.\nb) Change HH/LL alarm setting.", 
                                                          WARN));

            this.transducerStatusItems.Add(new StatusItem("device_specific_status_4", 
                                                          0x0000000020, 
                                                          "226:Volume flow HH/LL alarm", 
                                                          "226", 
                                                          "Volume flow HH/LL alarm. Volume flow has exceeded hi-hi or low-low limit.(AL-226)\n[Action]:\na) Check process.\nb) Change HH/LL alarm setting.",
                                                          WARN));

            this.transducerStatusItems.Add(new StatusItem("device_specific_status_4", 
                                                          0x0000000040, 
                                                          "227:Corr vol flow HH/LL alarm", 
                                                          "227", 
                                                          "Corrected volume flow HH/LL alarm. Corrected volume flow has exceeded hi-hi or low-low limit.(AL-227)\n[Action]:\na) Check process.\nb) Change HH/LL alarm setting.", 
                                                          WARN));

            // Mask 0x80 ends device_specific_status_4 with code 228.
            this.transducerStatusItems.Add(new StatusItem("device_specific_status_4", 
                                                          0x0000000080, 
                                                          "228:Concentration HH/LL alarm", 
                                                          "228", 
                                                          "Concentration HH/LL alarm. Concentration has exceeded hi-hi or low-low limit.(AL-228)\n[Action]:\na) Check process.\nb) Change HH/LL alarm setting.",
                                                          WARN));

            // device_specific_status_5 uses bits 0x01 to 0x40 for codes 229 to 235. Bit 0x80 of
            // this group has no entry.
            this.transducerStatusItems.Add(new StatusItem("device_specific_status_5", 
                                                          0x0000000001, 
                                                          "229:Net mass flow 1 HH/LL alm", 
                                                          "229", 
                                                          "Net mass flow 1 HH/LL alarm. Net mass flow 1 has exceeded hi-hi or low-low limit.(AL-229)\n[Action]:\na) Check process.\nb) Change HH/LL alarm setting.", 
                                                          WARN));

            this.transducerStatusItems.Add(new StatusItem("device_specific_status_5", 
                                                           0x0000000002, 
                                                           "230:Net mass flow 2 HH/LL alm", 
                                                           "230", 
                                                           "Net mass flow 2 HH/LL alarm. Net mass flow 2 has exceeded hi-hi or low-low limit.(AL-230)\n[Action]:\na) Check process.\nb) Change HH/LL alarm setting.", 
                                                           WARN));

            this.transducerStatusItems.Add(new StatusItem("device_specific_status_5", 
                                                           0x0000000004, 
                                                           "231:Net volume flow 1 HH/LL alm", 
                                                           "231", 
                                                           "Net volume flow 1 HH/LL alarm. Net volume flow 1 has exceeded hi-hi or low-low limit.(AL-231)\n[Action]:\na) Check process.\nb) Change HH/LL alarm setting.", 
                                                           WARN));

            this.transducerStatusItems.Add(new StatusItem("device_specific_status_5", 
                                                           0x0000000008, 
                                                           "232:Net volume flow 2 HH/LL alm", 
                                                           "232", 
                                                           "Net volume flow 2 HH/LL alarm. Net volume flow 2 has exceeded hi-hi or low-low limit.(AL-232)\n[Action]:\na) Check process.\nb) Change HH/LL alarm setting.", 
                                                           WARN));

            this.transducerStatusItems.Add(new StatusItem("device_specific_status_5", 
                                                           0x0000000010, 
                                                           "233:Net corr vol flow HH/LL alm", 
                                                           "233", 
                                                           "Net corrected volume flow HH/LL alarm. Net corrected volume flow has exceeded hi-hi or low-low limit.(AL-233)\n[Action]:\na) Check process.\nb) Change HH/LL alarm setting.", 
                                                           WARN));

            // This entry is laid out differently from its neighbours but carries the same six
            // arguments in the same order.
            this.transducerStatusItems.Add(new StatusItem("device_specific_status_5",
                                                          0x0000000020,
                                                          "234:Relative density HH/LL alm",
                                                          "234",
                                                          "Relative density HH/LL alarm. Relative density has exceeded hi-hi or low-low limit.(AL-234)\n[Action]:\na) Check process.\nb) Change HH/LL alarm setting .",
                                                          WARN));

            // Mask 0x40 with code 235 is the last device_specific_status_5 entry.
            this.transducerStatusItems.Add(new StatusItem("device_specific_status_5",
                                                         0x0000000040,
                                                         "235:Reference density HH/LL alm",
                                                         "235",
                                                         "Reference density HH/LL alarm. Reference density has exceeded hi-hi or low-low limit.(AL-235)\n[Action]:\na) Check process.\nb) Change HH/LL alarm setting.",
                                                         WARN));

            // The extended and standardized groups below follow the __DEVICE_STATUS style: code
            // and description are both string.Empty, so the label is the only text these entries
            // carry. extended_fld_device_status uses bits 0x01 to 0x20.
            this.transducerStatusItems.Add(new StatusItem("extended_fld_device_status", 0x0000000001, "Maintenance Required", string.Empty, string.Empty, WARN));
            this.transducerStatusItems.Add(new StatusItem("extended_fld_device_status", 0x0000000002, "Device Variable Alert", string.Empty, string.Empty, WARN));
            this.transducerStatusItems.Add(new StatusItem("extended_fld_device_status", 0x0000000004, "Critical Power Failure", string.Empty, string.Empty, WARN));
            this.transducerStatusItems.Add(new StatusItem("extended_fld_device_status", 0x0000000008, "Failure", string.Empty, string.Empty, WARN));
            this.transducerStatusItems.Add(new StatusItem("extended_fld_device_status", 0x0000000010, "Out of Specification", string.Empty, string.Empty, WARN));
            // Bit 0x20 is the highest mask in extended_fld_device_status. Bits 0x40 and 0x80 of
            // that group have no entry.
            this.transducerStatusItems.Add(new StatusItem("extended_fld_device_status", 0x0000000020, "Function Check", string.Empty, string.Empty, WARN));

            // standardized_status_0 fills all eight bits, 0x01 to 0x80. Every entry is WARN, as
            // are all entries in this list.
            this.transducerStatusItems.Add(new StatusItem("standardized_status_0", 0x0000000001, "Device Var Simulation Active", string.Empty, string.Empty, WARN));
            this.transducerStatusItems.Add(new StatusItem("standardized_status_0", 0x0000000002, "Non-Volatile Memory Defect", string.Empty, string.Empty, WARN));
            this.transducerStatusItems.Add(new StatusItem("standardized_status_0", 0x0000000004, "Volatile Memory Defect", string.Empty, string.Empty, WARN));
            this.transducerStatusItems.Add(new StatusItem("standardized_status_0", 0x0000000008, "Watchdog Reset Executed", string.Empty, string.Empty, WARN));
            this.transducerStatusItems.Add(new StatusItem("standardized_status_0", 0x0000000010, "Power Supply Cond Out of Range", string.Empty, string.Empty, WARN));
            this.transducerStatusItems.Add(new StatusItem("standardized_status_0", 0x0000000020, "Environment Cond Out of Range", string.Empty, string.Empty, WARN));
            this.transducerStatusItems.Add(new StatusItem("standardized_status_0", 0x0000000040, "Electronic Defect", string.Empty, string.Empty, WARN));
            this.transducerStatusItems.Add(new StatusItem("standardized_status_0", 0x0000000080, "Device Configuration Locked", string.Empty, string.Empty, WARN));

            // standardized_status_1 defines only bits 0x01, 0x02 and 0x04.
            this.transducerStatusItems.Add(new StatusItem("standardized_status_1", 0x0000000001, "Status Simulation Active", string.Empty, string.Empty, WARN));
            this.transducerStatusItems.Add(new StatusItem("standardized_status_1", 0x0000000002, "Discrete Variable Sim Active", string.Empty, string.Empty, WARN));
            this.transducerStatusItems.Add(new StatusItem("standardized_status_1", 0x0000000004, "Event Notification Overflow", string.Empty, string.Empty, WARN));

            // The labels "Analog Channel 1" to "Analog Channel 4" appear again under
            // analog_channel_fixed1, so a label alone cannot identify an item; the group name
            // tells the saturated entries from the fixed ones. Channel n uses mask 1 << (n - 1);
            // for example, channel 3 is 1 << 2 = 0x04.
            this.transducerStatusItems.Add(new StatusItem("analog_channel_saturated1", 0x0000000001, "Analog Channel 1", string.Empty, string.Empty, WARN));
            this.transducerStatusItems.Add(new StatusItem("analog_channel_saturated1", 0x0000000002, "Analog Channel 2", string.Empty, string.Empty, WARN));
            this.transducerStatusItems.Add(new StatusItem("analog_channel_saturated1", 0x0000000004, "Analog Channel 3", string.Empty, string.Empty, WARN));
            this.transducerStatusItems.Add(new StatusItem("analog_channel_saturated1", 0x0000000008, "Analog Channel 4", string.Empty, string.Empty, WARN));

            // standardized_status_2 uses bits 0x01 to 0x10, five entries.
            this.transducerStatusItems.Add(new StatusItem("standardized_status_2", 0x0000000001, "Sub-Device List Changed", string.Empty, string.Empty, WARN));
            this.transducerStatusItems.Add(new StatusItem("standardized_status_2", 0x0000000002, "Duplicate Master Detected", string.Empty, string.Empty, WARN));
            this.transducerStatusItems.Add(new StatusItem("standardized_status_2", 0x0000000004, "Sub-Device Mismatch", string.Empty, string.Empty, WARN));
            this.transducerStatusItems.Add(new StatusItem("standardized_status_2", 0x0000000008, "Sub-Device Duplicate IDs Found", string.Empty, string.Empty, WARN));
            this.transducerStatusItems.Add(new StatusItem("standardized_status_2", 0x0000000010, "Stale Data Notice", string.Empty, string.Empty, WARN));

            // standardized_status_3 has no entry for bit 0x02. Its masks go 0x01, 0x04, 0x08,
            // 0x10, so 0x02 in that group sets the bit of none of these items.
            this.transducerStatusItems.Add(new StatusItem("standardized_status_3", 0x0000000001, "Capacity Denied", string.Empty, string.Empty, WARN));
            this.transducerStatusItems.Add(new StatusItem("standardized_status_3", 0x0000000004, "Bandwidth allocation pending", string.Empty, string.Empty, WARN));
            this.transducerStatusItems.Add(new StatusItem("standardized_status_3", 0x0000000008, "Block Transfer Pending", string.Empty, string.Empty, WARN));
            this.transducerStatusItems.Add(new StatusItem("standardized_status_3", 0x0000000010, "Radio Failure", string.Empty, string.Empty, WARN));

            // This group has the same masks and labels as analog_channel_saturated1 above; only
            // the group name differs. Editing a label in one group does not change the other.
            this.transducerStatusItems.Add(new StatusItem("analog_channel_fixed1", 0x0000000001, "Analog Channel 1", string.Empty, string.Empty, WARN));
            this.transducerStatusItems.Add(new StatusItem("analog_channel_fixed1", 0x0000000002, "Analog Channel 2", string.Empty, string.Empty, WARN));
            this.transducerStatusItems.Add(new StatusItem("analog_channel_fixed1", 0x0000000004, "Analog Channel 3", string.Empty, string.Empty, WARN));
            this.transducerStatusItems.Add(new StatusItem("analog_channel_fixed1", 0x0000000008, "Analog Channel 4", string.Empty, string.Empty, WARN));

            // device_specific_status_14 starts at bit 0x04, not 0x01. Totalizers 1 to 6, with
            // codes 241 to 246, sit on bits 0x04 to 0x80, so totalizer n uses mask 1 << (n + 1).
            // For example, totalizer 3 is 1 << 4 = 0x10. Bits 0x01 and 0x02 of this group have no
            // item.
            this.transducerStatusItems.Add(new StatusItem("device_specific_status_14", 
                                                          0x0000000004, 
                                                          "241:Ttl 1 threshold exceeded", 
                                                          "241", 
                                                          "Totalizer 1 threshold value exceeded.(AL-241)\n[Action]:\na) Change totalizer 1 threshold.\nb) Check or reset totalizer 1 value.", 
                                                          WARN));   

            this.transducerStatusItems.Add(new StatusItem("device_specific_status_14", 
                                                          0x0000000008, 
                                                          "242:Ttl 2 threshold exceeded", 
                                                          "242", 
                                                          "Totalizer 2 threshold value exceeded.(AL-242)\n[Action]:\na) Change totalizer 2 threshold.\nb) Check or reset totalizer 2 value.", 
                                                          WARN));   

            this.transducerStatusItems.Add(new StatusItem("device_specific_status_14", 
                                                          0x0000000010, 
                                                          "243:Ttl 3 threshold exceeded", 
                                                          "243", 
                                                          "Totalizer 3 threshold value exceeded.(AL-243)\n[Action]:\na) Change totalizer 3 threshold.\nb) Check or reset totalizer 3 value.", 
                                                          WARN));   

            this.transducerStatusItems.Add(new StatusItem("device_specific_status_14", 
                                                          0x0000000020, 
                                                          "244:Ttl 4 threshold exceeded", 
                                                          "244", 
                                                          "Totalizer 4 threshold value exceeded.(AL-244)\n[Action]:\na) Change totalizer 4 threshold.\nb) Check or reset totalizer 4 value.", 
                                                          WARN));   

            this.transducerStatusItems.Add(new StatusItem("device_specific_status_14", 
                                                          0x0000000040, 
                                                          "245:Ttl 5 threshold exceeded", 
                                                          "245", 
                                                          "Totalizer 5 threshold value exceeded.(AL-245)\n[Action]:\na) Change totalizer 5 threshold.\nb) Check or reset totalizer 5 value.", 
                                                          WARN));   

            // Totalizer 6 lands on 0x80 = 1 << 7, the top bit, which ends this group.
            this.transducerStatusItems.Add(new StatusItem("device_specific_status_14", 
                                                          0x0000000080, 
                                                          "246:Ttl 6 threshold exceeded", 
                                                          "246", 
                                                          "Totalizer 6 threshold value exceeded.(AL-246)\n[Action]:\na) Change totalizer 6 threshold.\nb) Check or reset totalizer 6 value.", 
                                                          WARN));   

                                                   
            // device_specific_status_17 fills all eight bits with codes 701 to 708 in order, so
            // code 70n uses mask 1 << (n - 1); for example, 705 is 1 << 4 = 0x10. Groups
            // device_specific_status_6 to _13 and _15 to _16 are not used in this list.
            this.transducerStatusItems.Add(new StatusItem("device_specific_status_17", 
                                                          0x0000000001, 
                                                          "701:Analog output 1 fixed", 
                                                          "701", 
                                                          "Analog output 1 fixed.(AL-701)\n[Action]:\na) Check test mode.\nb) Check HART loop current mode.\nc) Check analog output 1 selection.\nd) Check simulation.\ne) Check alarm status.", 
                                                          WARN));   

            // The analog output 2 description has four action steps where the output 1 entry above
            // has five.
            this.transducerStatusItems.Add(new StatusItem("device_specific_status_17", 
                                                          0x0000000002, 
                                                          "702:Analog output 2 fixed", 
                                                          "702", 
                                                          "Analog output 2 fixed.(AL-702)\n[Action]:\na) Check test mode.\nb) Check analog output 2 selection.\nc) Check simulation.\nd) Check alarm status.", 
                                                          WARN));        

            this.transducerStatusItems.Add(new StatusItem("device_specific_status_17", 
                                                          0x0000000004, 
                                                          "703:Density fixed", 
                                                          "703", 
                                                          "Density fixed.(AL-703)\n[Action]:\nSet density parameter to measured value.", 
                                                          WARN));  

            this.transducerStatusItems.Add(new StatusItem("device_specific_status_17", 
                                                          0x0000000008, 
                                                          "704:Temperature fixed", 
                                                          "704", 
                                                          "Temperature fixed.(AL-704)\n[Action]:\nSet temperature parameter to measured value.", 
                                                          WARN));   

            this.transducerStatusItems.Add(new StatusItem("device_specific_status_17", 
                                                          0x0000000010, 
                                                          "705:Pressure fixed", 
                                                          "705", 
                                                          "Pressure fixed.(AL-705)\n[Action]:\nSet pressure parameter to measured value.", 
                                                          WARN));   

            this.transducerStatusItems.Add(new StatusItem("device_specific_status_17", 
                                                          0x0000000020, 
                                                          "706:Reference density fixed", 
                                                          "706", 
                                                          "Reference density fixed.(AL-706)\n[Action]:\nSet reference density parameter to mea- sured value.", 
                                                          WARN));  

            this.transducerStatusItems.Add(new StatusItem("device_specific_status_17", 
                                                          0x0000000040, 
                                                          "707:Calorific value fixed", 
                                                          "707", 
                                                          "Calorific value fixed.(AL-707)\n[Action]:\nSet calorific value parameter to measured value.", 
                                                          WARN));  

            // Mask 0x80 with code 708 closes device_specific_status_17.
            this.transducerStatusItems.Add(new StatusItem("device_specific_status_17", 
                                                          0x0000000080, 
                                                          "708:Process variable simulation", 
                                                          "708", 
                                                          "Process variable simulation in progress.(AL-708)\n[Action]:\nCheck simulation.", 
                                                          WARN));   

            // device_specific_status_18 jumps from bit 0x04 (code 711) to 0x40 (code 715). Bits
            // 0x08, 0x10 and 0x20 have no entry, and no item anywhere carries codes 712 to 714.
            this.transducerStatusItems.Add(new StatusItem("device_specific_status_18", 
                                                          0x0000000001, 
                                                          "709:Analog output simulation", 
                                                          "709", 
                                                          "Analog output simulation in progress.(AL-709)\n[Action]:\nCheck simulation.", 
                                                          WARN));   

            this.transducerStatusItems.Add(new StatusItem("device_specific_status_18", 
                                                          0x0000000002, 
                                                          "710:Pulse output simulation", 
                                                          "710", 
                                                          "Pulse output simulation in progress.(AL-710)\n[Action]:\nCheck simulation.", 
                                                          WARN));   

            this.transducerStatusItems.Add(new StatusItem("device_specific_status_18", 
                                                          0x0000000004, 
                                                          "711:Status output simulation", 
                                                          "711", 
                                                          "Status output simulation in progress.(AL-711)\n[Action]:\nCheck simulation.", 
                                                          WARN));  

            // Code 715 on 0x40 resumes device_specific_status_18 after the gap at bits 0x08 to
            // 0x20.
            this.transducerStatusItems.Add(new StatusItem("device_specific_status_18", 
                                                          0x0000000040, 
                                                          "715:Process variable trimming", 
                                                          "715", 
                                                          "Process variable trimming.(AL-715)\n[Action]:\nCheck gain/offset of the corresponding process variable.", 
                                                          WARN));   

            this.transducerStatusItems.Add(new StatusItem("device_specific_status_18", 
                                                          0x0000000080, 
                                                          "716:Analog output 1 saturated", 
                                                          "716", 
                                                          "Analog output 1 saturated.(AL-716)\n[Action]:\nCheck setting and process value output to analog output 1.", 
                                                          WARN));   

            // device_specific_status_19 fills all eight bits with codes 717 to 724, so code 716 +
            // n uses mask 1 << (n - 1); for example, 721 is 1 << 4 = 0x10.
            this.transducerStatusItems.Add(new StatusItem("device_specific_status_19", 
                                                          0x0000000001, 
                                                          "717:Analog output 2 saturated", 
                                                          "717", 
                                                          "Analog output 2 saturated.(AL-717)\n[Action]:\nCheck setting and process value output to analog output 2.", 
                                                          WARN));   

            this.transducerStatusItems.Add(new StatusItem("device_specific_status_19", 
                                                          0x0000000002, 
                                                          "718:Pulse output 1 saturated", 
                                                          "718", 
                                                          "Pulse output 1 saturated.(AL-718)\n[Action]:\nCheck setting and process value output of pulse output 1.", 
                                                          WARN));   

            this.transducerStatusItems.Add(new StatusItem("device_specific_status_19", 
                                                          0x0000000004, 
                                                          "719:Pulse output 2 saturated", 
                                                          "719", 
                                                          "Pulse output 2 saturated.(AL-719)\n[Action]:\nCheck setting and process value output of pulse output 2.", 
                                                          WARN));   

            this.transducerStatusItems.Add(new StatusItem("device_specific_status_19", 
                                                          0x0000000008, 
                                                          "720:Double pulse out saturated", 
                                                          "720", 
                                                          "Double pulse output saturated.(AL-720)\n[Action]:\nCheck setting and process value output of double pulse output.", 
                                                          WARN));   

            this.transducerStatusItems.Add(new StatusItem("device_specific_status_19", 
                                                          0x0000000010, 
                                                          "721:Autozero running", 
                                                          "721", 
                                                          "Autozero Running. Zero adjustment in progress.(AL-721)\n[Action]:\nWait until zero adjustment is complete.", 
                                                          WARN));   


            this.transducerStatusItems.Add(new StatusItem("device_specific_status_19", 
                                                          0x0000000020, 
                                                          "722:Tube Health Check exec error", 
                                                          "722", 
                                                          "Tube health check diagnostics execution error.(AL-722)\n[Action]:\na) Check diagnosis setting and operation procedure.\nb) Retry diagnosis.", 
                                                          WARN));   

            this.transducerStatusItems.Add(new StatusItem("device_specific_status_19", 
                                                          0x0000000040, 
                                                          "723:Date/Time not set", 
                                                          "723", 
                                                          "Date and time not set.(AL-723)\n[Action]:\nSet date and time.", 
                                                          WARN));   

            // Mask 0x80 with code 724 ends device_specific_status_19.
            this.transducerStatusItems.Add(new StatusItem("device_specific_status_19", 
                                                          0x0000000080, 
                                                          "724:Display over warning", 
                                                          "724", 
                                                          "Display over warning. The number of digits that can be displayed has been exceeded.(AL-724)\n[Action]:\nCheck display format parameter.", 
                                                          WARN));   


            // device_specific_status_20 has entries for 0x01, 0x02, 0x08, 0x10 and 0x20. Bit 0x04
            // has no entry, and code 727 does not appear.
            this.transducerStatusItems.Add(new StatusItem("device_specific_status_20", 
                                                          0x0000000001, 
                                                          "725:microSD card size warning", 
                                                          "725", 
                                                          "microSD card size warning. Memory card remaining space has exceeded the threshold value.(AL-725)\n[Action]:\nFree up microSD card memory.", 
                                                          WARN));   

            this.transducerStatusItems.Add(new StatusItem("device_specific_status_20", 
                                                          0x0000000002, 
                                                          "726:microSD card mismatch", 
                                                          "726", 
                                                          "microSD card mismatch. Not intended micro SD card type is in use.(AL-726)\n[Action]:\nChange microSD card.", 
                                                          WARN));   


            // Code 728 sits on 0x08, skipping bit 0x04, so the 72n-to-bit relation of the previous
            // group does not carry over here.
            this.transducerStatusItems.Add(new StatusItem("device_specific_status_20", 
                                                          0x0000000008, 
                                                          "728:microSD card remove proc err",
                                                          "728", 
                                                          "microSD card removal procedure error.(AL-728)\n[Action]:\nRemove microSD card properly.", 
                                                          WARN));   

            this.transducerStatusItems.Add(new StatusItem("device_specific_status_20", 
                                                          0x0000000010, 
                                                          "729:Parameter backup incomplete", 
                                                          "729", 
                                                          "Parameter backup incomplete.(AL-729)\n[Action]:\na) Retry parameter backup.\nb) Change microSD card.", 
                                                          WARN));   

            // Mask 0x20 with code 730 is the last device_specific_status_20 entry; bits 0x40 and
            // 0x80 have none.
            this.transducerStatusItems.Add(new StatusItem("device_specific_status_20", 
                                                          0x0000000020, 
                                                          "730:Parameter restore running", 
                                                          "730", 
                                                          "Parameter restore in progress.(AL-730)\n[Action]:\nWait until parameter restore is complete.", 
                                                          WARN));

            // device_specific_status_21 holds a single entry, on bit 0x02, and this is the last
            // transducer status item. Its action text follows "[Action]:" directly, without the
            // line break the other descriptions use.
            this.transducerStatusItems.Add(new StatusItem("device_specific_status_21", 
                                                          0x0000000002, 
                                                          "735:Autozero warning", 
                                                          "735", 
                                                          "Autozero could not be completed due to environment.(AL-735)\n[Action]:Check the environment, and re-try Autozero.", 
                                                          WARN));
                  
            // Configuration status items begin here, all WARN. "301-19" is one bit standing for
            // the whole range AL-301 to AL-319. Unlike the other range entries, its description
            // carries a single tag, (AL-301-19), rather than one paragraph per code.
            this.configurationStatusItems.Add(new StatusItem("device_specific_status_15", 
                                                0x0000000001, 
                                                "301-19:Process variables cfg err", 
                                                "301-19", 
                                                "Process variables configuration error.(AL-301-19)\n[Action]:\nChange process variables setting.(Check unit, URV, LRV, lowcut, etc. parameter setting.)", 
                                                WARN));   

            // device_specific_status_15 fills all eight bits, codes 301-19 and 321 to 332, eight
            // entries in order of rising mask.
            this.configurationStatusItems.Add(new StatusItem("device_specific_status_15", 
                                                0x0000000002, 
                                                "321:Analog output 1 cfg error", 
                                                "321", 
                                                "Analog Output 1 Configuration Error.(AL-321)\n[Action]:\nChange analog output 1 parameter set- ting.\n(Check low/high limit, Analog out 1 select, NAMUR NE 43 option, Analog out 1 alarm out, etc. parameter setting.)", 
                                                WARN));   

            this.configurationStatusItems.Add(new StatusItem("device_specific_status_15", 
                                                0x0000000004, 
                                                "322:Analog output 2 cfg error", 
                                                "322", 
                                                "Analog Output 2 Configuration Error.(AL-322)\n[Action]:\nChange analog output 2 parameter set- ting.\n(Check low/high limit, Analog out 1 select, NAMUR NE 43 option, Analog out 2 alarm out, etc. parameter setting.)", 
                                                WARN));   

            // "323-25" covers three codes with three paragraphs, AL-323 to AL-325, under bit 0x08.
            this.configurationStatusItems.Add(new StatusItem("device_specific_status_15", 
                                                0x0000000008, 
                                                "323-25:Pls/Status out 1 cfg err", 
                                                "323-25", 
                                                "Pulse Output 1 Configuration Error.(AL-323)\n[Action]:\nChange pulse output 1 parameter setting .\n(Check Pulse out 1 select, Pulse out 1 unit select, Pulse out 1 flow direction, URV, LRV of the process variable set as pulse output 1, Pulse out 1 width, etc. parameter setting.)\n\nFrequency Output 1 Configuration Error.(AL-324)\n[Action]:\nChange frequency output 1 parameter setting.\n(Check Frequency out 1 select,  Option function code, Max frequency 1, Min frequency 1, etc. parameter setting.)\n\nStatus Output 1 Configuration Error.(AL-325)\n[Action]:\nChange status output 1 parameter setting.\n(Check Option function code, Status out 1 function, etc. parameter setting.)", 
                                                WARN));   

            // "326-29" covers four codes, AL-326 to AL-329, in four paragraphs under bit 0x10.
            // This is the longest description in the file.
            this.configurationStatusItems.Add(new StatusItem("device_specific_status_15", 
                                                0x0000000010, 
                                                "326-29:Pls/Status out 2 cfg err", 
                                                "326-29", 
                                                "Pulse Output 2 Configuration Error.(AL-326)\n[Action]:\nChange pulse output 2 parameter setting .\n(Check Pulse out 2 select, Pulse out 2 unit select, Pulse out 2 flow direction, URV, LRV of the process variable set as pulse output 2, Pulse out 2 width, Pulse out 2 active mode, Pulse/Status output 2 active pulse mode, etc. parameter setting.)\n\nFrequency Output 2 Configuration Error.(AL-327)\n[Action]:\nChange frequency output 2 parameter setting.\n(Check Frequency out 2 select,  Option function code, Max frequency 2, Min frequency 2, etc. parameter setting.)\n\nStatus Output 2 Configuration Error.(AL-328)\n[Action]:\nChange status output 2 parameter set- ting.\n(Check Option function code, Status out 2 function, etc. parameter setting.)\n\nPulse/Status output 2 mode configuration error.(AL-329)\n[Action]:\nChange pulse/status output 2 mode parameter setting.\n(Check Pulse status out 2 active pulse mode, etc. parameter setting.)", 
                                                WARN));   

            this.configurationStatusItems.Add(new StatusItem("device_specific_status_15", 
                                                0x0000000020, 
                                                "330:Double pulse output cfg err", 
                                                "330", 
                                                "Double Pulse Configuration Error.(AL-330)\n[Action]:\nChange double pulse output parameter setting.\n(Check Frequency out 1 select,  Option function code, Max frequency 1, Min frequency 1, etc. parameter setting.)", 
                                                WARN));   

            this.configurationStatusItems.Add(new StatusItem("device_specific_status_15", 
                                                0x0000000040, 
                                                "331:Status output 3 cfg error", 
                                                "331", 
                                                "Status Output 3 Configuration Error.(AL-331)\n[Action]:\nChange status output 3 parameter set- ting.\n(Check Option function code, Status out 3 function, etc. parameter setting.)", 
                                                WARN));   

            // Mask 0x80 with code 332 closes device_specific_status_15.
            this.configurationStatusItems.Add(new StatusItem("device_specific_status_15", 
                                                0x0000000080, 
                                                "332:Status input cfg error", 
                                                "332", 
                                                "Status Input Configuration Error.(AL-332)\n[Action]:\nChange status input parameter setting.\n(Check Option function code, Status input function, etc. parameter setting.)", 
                                                WARN));

            // device_specific_status_16 uses bits 0x01, 0x04, 0x10 and 0x20. Bits 0x02, 0x08, 0x40
            // and 0x80 of that group have no entry, and code 334 does not appear.
            this.configurationStatusItems.Add(new StatusItem("device_specific_status_16", 
                                                0x0000000001, 
                                                "333:Analog input cfg error", 
                                                "333", 
                                                "Analog Input Configuration Error.(AL-333)\n[Action]:\nChange analog input parameter setting.\n(Check Option function code, Analog input function, etc. parameter setting.)", 
                                                WARN));   

            // "335-40" spans six totalizer codes, AL-335 to AL-340, each in its own paragraph
            // under the single bit 0x04.
            this.configurationStatusItems.Add(new StatusItem("device_specific_status_16", 
                                                0x0000000004, 
                                                "335-40:Totalizer cfg error", 
                                                "335-40", 
                                                "Totalizer 1 Configuration Error.(AL-335)\n[Action]:\nChange totalizer 1 parameter setting.\n(Check Total 1 channel, Total 1 unit, etc. parameter setting.)\n\nTotalizer 2 Configuration Error.(AL-336)\n[Action]:\na) Change totalizer 2 parameter setting.\n(Check Total 2 channel, Total 2 unit, etc. parameter setting.)\n\nTotalizer 3 Configuration Error.(AL-337)\n[Action]:\nChange totalizer 3 parameter setting.\n(Check Total 3 channel, Total 3 unit, etc. parameter setting.)\n\nTotalizer 4 Configuration Error.(AL-338)\n[Action]:\nChange totalizer 4 parameter setting.\n(Check Total 4 channel, Total 4 unit, etc. parameter setting.)\n\nTotalizer 5 Configuration Error.(AL-339)\n[Action]:\nChange totalizer 5 parameter setting.\n(Check Total 5 channel, Total 5 unit, etc. parameter setting.)\n\nTotalizer 6 Configuration Error.(AL-340)\n[Action]:\nChange totalizer 6 parameter setting.\n(Check Total 6 channel, Total 6 unit, etc. parameter setting.)", 
                                                WARN));

            // Code 341 has no entry; this item sits on 0x10, with bit 0x08 of the group left
            // without an item.
            this.configurationStatusItems.Add(new StatusItem("device_specific_status_16", 
                                                0x0000000010, 
                                                "342:Data logging not started", 
                                                "342", 
                                                "Data logging not started.(AL-342)\n[Action]:\nInsert microSD card.", 
                                                WARN));   

            this.configurationStatusItems.Add(new StatusItem("device_specific_status_16", 
                                                0x0000000020, 
                                                "343:Option function mismatch", 
                                                "343", 
                                                "Option function mismatch.(AL-343)\n[Action]:\nChange option setting.", 
                                                WARN));

            // Entries from here to the end of the list give an alarm code but string.Empty as the
            // description, so the label is their only text.
            this.configurationStatusItems.Add(new StatusItem("device_specific_status_22", 
                                                0x0000000001, 
                                                "901:Device cfg locked", 
                                                "901", 
                                                string.Empty, 
                                                WARN));   

            this.configurationStatusItems.Add(new StatusItem("device_specific_status_22", 
                                                0x0000000002, 
                                                "902:Device cfg not locked", 
                                                "902", 
                                                string.Empty, 
                                                WARN));   

            this.configurationStatusItems.Add(new StatusItem("device_specific_status_22", 
                                                0x0000000004, 
                                                "903:Parameter backup running", 
                                                "903", 
                                                string.Empty, 
                                                WARN));   

            this.configurationStatusItems.Add(new StatusItem("device_specific_status_22", 
                                                0x0000000008, 
                                                "904:Data logging running", 
                                                "904", 
                                                string.Empty, 
                                                WARN));   

            this.configurationStatusItems.Add(new StatusItem("device_specific_status_22", 
                                                0x0000000010, 
                                                "905:Tube Health Check running", 
                                                "905", 
                                                string.Empty, 
                                                WARN));   

            // device_specific_status_22 has bits 0x01 to 0x10 and 0x80 (codes 901 to 905 and 908).
            // Bits 0x20 and 0x40 have no entry, and neither do codes 906 and 907.
            this.configurationStatusItems.Add(new StatusItem("device_specific_status_22", 
                                                0x0000000080, 
                                                "908:SIL mode active", 
                                                "908", 
                                                string.Empty, 
                                                WARN));

            // device_specific_status_23 holds one item, on bit 0x01, and is the last status item
            // created.
            this.configurationStatusItems.Add(new StatusItem("device_specific_status_23", 
                                                0x0000000001, 
                                                "909:Maintenance mode running", 
                                                "909", 
                                                string.Empty, 
                                                WARN));

            // The communication list has one entry per group name used above, 24 in total. The
            // group name is the only value a CommunicationData entry shares with the StatusItem
            // entries, so a renamed or added group must be spelled identically in both places. The
            // second argument is 48 and the fourth is 1 for every entry; the third rises through
            // the list in the order of the entries.
            this.commDataList.Add(new CommunicationData("__DEVICE_STATUS", 48, 0x0000000001, 1));
            this.commDataList.Add(new CommunicationData("device_specific_status_0", 48, 0x0000000002, 1));
            this.commDataList.Add(new CommunicationData("device_specific_status_1", 48, 0x0000000003, 1));
            this.commDataList.Add(new CommunicationData("device_specific_status_2", 48, 0x0000000004, 1));
            this.commDataList.Add(new CommunicationData("device_specific_status_3", 48, 0x0000000005, 1));
            this.commDataList.Add(new CommunicationData("device_specific_status_4", 48, 0x0000000006, 1));
            this.commDataList.Add(new CommunicationData("device_specific_status_5", 48, 0x0000000007, 1));
            // The third argument is 0x08 here and resumes at 0x0a on the next entry, so 0x09 does
            // not occur. From there it rises by one per entry up to 0x19 for
            // device_specific_status_23.
            this.commDataList.Add(new CommunicationData("extended_fld_device_status", 48, 0x0000000008, 1));
            this.commDataList.Add(new CommunicationData("standardized_status_0", 48, 0x000000000a, 1));
            this.commDataList.Add(new CommunicationData("standardized_status_1", 48, 0x000000000b, 1));
            this.commDataList.Add(new CommunicationData("analog_channel_saturated1", 48, 0x000000000c, 1));
            this.commDataList.Add(new CommunicationData("standardized_status_2", 48, 0x000000000d, 1));
            this.commDataList.Add(new CommunicationData("standardized_status_3", 48, 0x000000000e, 1));
            this.commDataList.Add(new CommunicationData("analog_channel_fixed1", 48, 0x000000000f, 1));
            // The group names jump here from analog_channel_fixed1 to device_specific_status_14,
            // while the third argument continues without a gap (0x0f, then 0x10).
            // device_specific_status_6 to _13 have neither status items nor an entry here.
            this.commDataList.Add(new CommunicationData("device_specific_status_14", 48, 0x0000000010, 1));
            this.commDataList.Add(new CommunicationData("device_specific_status_15", 48, 0x0000000011, 1));
            this.commDataList.Add(new CommunicationData("device_specific_status_16", 48, 0x0000000012, 1));
            this.commDataList.Add(new CommunicationData("device_specific_status_17", 48, 0x0000000013, 1));
            this.commDataList.Add(new CommunicationData("device_specific_status_18", 48, 0x0000000014, 1));
            this.commDataList.Add(new CommunicationData("device_specific_status_19", 48, 0x0000000015, 1));
            this.commDataList.Add(new CommunicationData("device_specific_status_20", 48, 0x0000000016, 1));
            this.commDataList.Add(new CommunicationData("device_specific_status_21", 48, 0x0000000017, 1));
            this.commDataList.Add(new CommunicationData("device_specific_status_22", 48, 0x0000000018, 1));
            this.commDataList.Add(new CommunicationData("device_specific_status_23", 48, 0x0000000019, 1));
            // Like CreateDeviceStatusList, this method returns true unconditionally, and the
            // constructor does not use the result. The lists are appended to rather than cleared,
            // so a second call would duplicate every status item and every communication entry.
            return true;
        }

        #region Properties

        /// <summary>
        /// The getter returns the dictionary built by CreateDeviceStatusList itself, not a copy, so
        /// adding or removing a caption through this property changes the model.
        /// </summary>
        public Dictionary<string, string> AlarmList 
        {
            get { return this.alarmList; }
            // The setter stores whatever reference it receives, null included. The four captions
            // built by the constructor are then no longer reachable through this object.
            set { this.alarmList = value; }
        }

        /// <summary>
        /// This is the live list of the seven __DEVICE_STATUS items; a caller that changes it
        /// changes the model for every other holder of this instance.
        /// </summary>
        public List<StatusItem> DeviceStatusItems
        {
            get { return this.deviceStatusItems; }
            // Assigning here replaces the whole list. No check ties the new entries to the group
            // names in CommDataList.
            set { this.deviceStatusItems = value; }
        }

        /// <summary>
        /// This is the live list of the fifteen ERROR items from device_specific_status_0 to _2.
        /// </summary>
        public List<StatusItem> HardwareFailureItems
        {
            get { return this.hardwareFailureItems; }
            set { this.hardwareFailureItems = value; }
        }

        /// <summary>
        /// This is the live list of WARN items from the transducer, extended, standardized and
        /// analog-channel groups, the largest of the four lists.
        /// </summary>
        public List<StatusItem> TransducerStatusItems
        {
            get { return this.transducerStatusItems; }
            set { this.transducerStatusItems = value; }
        }

        /// <summary>
        /// This is the live list of the nineteen WARN items from device_specific_status_15, _16,
        /// _22 and _23.
        /// </summary>
        public List<StatusItem> ConfigurationStatusItems
        {
            get { return this.configurationStatusItems; }
            set { this.configurationStatusItems = value; }
        }

        /// <summary>
        /// Maps four *_digital_value names to PROCESS_VAR_* names. The getter returns the
        /// dictionary filled by CreateVariableList, not a copy.
        /// </summary>
        public Dictionary<string, string> VariableList
        {
            get { return this.variableList; }
            set { this.variableList = value; }
        }

        /// <summary>
        /// Maps four unit names to upper-case *_unit names. The getter returns the live dictionary,
        /// not a copy.
        /// </summary>
        public Dictionary<string, string> PreReadVariableList
        {
            get { return this.preReadVariableList; }
            set { this.preReadVariableList = value; }
        }

        /// <summary>
        /// The element type is the ICommunicationData interface, while the constructor fills the
        /// list with CommunicationData objects. A list assigned through the setter may hold any
        /// implementation of the interface.
        /// </summary>
        public List<ICommunicationData> CommDataList
        {
            get { return this.commDataList; }
            // Replacing this list breaks the one-entry-per-group pairing with the status items
            // unless the new list repeats every group name.
            set { this.commDataList = value; }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Create Variable List
        /// </summary>
        private void CreateVariableList()
        {
            // Variable List
            this.variableList.Add("mass_flow_digital_value", "PROCESS_VAR_mass_flow");
            // Keys end in _digital_value and values begin with PROCESS_VAR_. Dictionary.Add throws
            // on a repeated key, so this method, like the two before it, can run only once per
            // instance.
            this.variableList.Add("density_digital_value", "PROCESS_VAR_density");
            this.variableList.Add("temperature_digital_value", "PROCESS_VAR_temperature");
            // The value's suffix does not always repeat the key's stem: volume_flow_digital_value
            // maps to PROCESS_VAR_vol_flow. So one name cannot be computed from the other by a
            // fixed rule; the pair has to be looked up here.
            this.variableList.Add("volume_flow_digital_value", "PROCESS_VAR_vol_flow");

            // Pre-Read Variable List
            this.preReadVariableList.Add("mass_flow_units", "MASS_FLOW_unit");
            // Pre-read keys are not uniform either: mass flow uses mass_flow_units, while the
            // other three use *_digital_unit. The values pair an upper-case quantity name with
            // _unit.
            this.preReadVariableList.Add("volume_flow_digital_unit", "VOLUME_FLOW_unit");
            this.preReadVariableList.Add("density_digital_unit", "DENSITY_unit");
            // Both maps get four entries and cover the same four quantities, mass flow, volume
            // flow, density and temperature, though the Add calls list them in different orders.
            this.preReadVariableList.Add("temperature_digital_unit", "TEMPERATURE_unit");
        }

        #endregion

        #endregion
    }
}
