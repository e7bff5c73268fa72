/*
 * Builds a fixed table of condensed-status rows and two name-mapping dictionaries, which the rest
 * of the program reads through this model's properties. The constructor first clears two flags on
 * a new communication setting and fills both dictionaries. It then appends 208 status rows, eight
 * for each byte from 0x00 to 0x19. Each row names one bit by byte number and single-bit mask, and
 * carries a StatusMap category, two further numeric arguments, a Use flag, a title, a help text
 * and an alarm code. The properties hand out the same objects the model holds, so a change made
 * through one caller is seen by every other holder of the model, and the communication data list
 * stays null until a caller assigns it.
 */
using System;
using System.Collections.Generic;
using Welbetor.Dtm.CondensedStatus.Infrastructure;
using Infrastructure = Welbetor.Dtm.CondensedStatus.Infrastructure;
using System.Collections.ObjectModel;


namespace Welbetor.Dtm.QualeNor._376002.CondensedStatusConfig
{
    /// <summary>
    /// Creates CondensedStatus Configuration Data
    /// </summary>
    public class CondensedStatusConfigDataModel
    {
        /// <summary>
        /// Starts null because it has no initializer and the constructor never assigns it. Anything
        /// reading CommDataList must allow for null until a caller has set the list.
        /// </summary>
        private List<ICommunicationData> commDataList;
        /// <summary>
        /// Created by its initializer, which runs before the constructor body, so the Add calls
        /// below always have a collection to append to. Nothing in the class reassigns it, so the
        /// instance is fixed for the life of the model, though any holder can still change its
        /// contents.
        /// </summary>
        private ObservableCollection<Infrastructure.CondensedStatus> configData = new ObservableCollection<Infrastructure.CondensedStatus>();
        /// <summary>
        /// Maps four process-value names to names that begin PROCESS_VAR, and is filled by
        /// CreateVariableList. It uses the default string comparer, so lookups are case-sensitive
        /// and must match the keys exactly as written.
        /// </summary>
        private Dictionary<string, string> variableList = new Dictionary<string, string>();
        /// <summary>
        /// Holds the four unit-name mappings that CreateVariableList adds. Like variableList, it is
        /// created here so that call has a dictionary to add to, and the property setter replaces
        /// it wholesale.
        /// </summary>
        private Dictionary<string, string> preReadVariableList = new Dictionary<string, string>();
        /// <summary>
        /// Created here so the constructor can set its two flags straight away. If a caller later
        /// assigns a different object through CommunicationSetting, the new object keeps only the
        /// values it was given, not the false values written below.
        /// </summary>
        private CondensedStatusCommunicationSetting communicationSetting = new CondensedStatusCommunicationSetting();

        /// <summary>
        /// Runs the building steps in a fixed order: flags, then dictionaries, then rows. Rows go
        /// in by ascending byte and then ascending bit, so a row's position in ConfigData is byte ×
        /// 8 plus its bit index. For example, byte 0x03 with mask 0x04 (bit 2) lands at 3 × 8 + 2 =
        /// 26, which is the 126 sensor communication error row.
        /// </summary>
        public CondensedStatusConfigDataModel()
        {
            // At this point the property returns the object made by the field initializer, so this
            // sets the flag on that object.
            CommunicationSetting.IsSendCmd526Constantly = false;
            // Both flags are written false explicitly, so the model's starting values do not
            // depend on whatever defaults the setting class itself has.
            CommunicationSetting.IsBasedOnFCGSample = false;
 
            // Filled before any row is added. No row reads the dictionaries, so swapping these two
            // steps would not change the result.
            CreateVariableList();


            // Byte 0x00 holds the general device flags. Its rows have zero in both numeric
            // arguments, an empty code, and plain names rather than numbered alarm titles. Of its
            // eight bits, only More Status Available (0x10) and Configuration Changed (0x40) are
            // marked NotUsed.
            ConfigData.Add(new Infrastructure.CondensedStatus(0x00, 0x01, StatusMap.S, 0, 0, Use.Used, "Primary variable Out of Limits", "Process applied to the primary variable is outside the operating limits of the field device", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x00, 0x02, StatusMap.S, 0, 0, Use.Used, "Non-Primary variable Out of Limits",             "Process applied to the non-primary variable is outside the operating limits of the field device", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x00, 0x04, StatusMap.S, 0, 0, Use.Used, "Loop Current Saturated",                             "Analog output 1 and its digital representation are outside the operating range", ""));
            // The first three bits of byte 0x00 are category S. From this bit to the end of the
            // byte, every row is NoEffect.
            ConfigData.Add(new Infrastructure.CondensedStatus(0x00, 0x08, StatusMap.NoEffect, 0, 0, Use.Used, "Loop Current Fixed",                              "Analog output 1 and its digital representation are in fixed mode, and not responsive to input changes", ""));
            // This bit still gets a full row with title and help text even though it is NotUsed.
            // What sets it apart from the Used bits around it is the Use value, not whether a row
            // exists.
            ConfigData.Add(new Infrastructure.CondensedStatus(0x00, 0x10, StatusMap.NoEffect, 0, 0, Use.NotUsed, "More Status Available",                        "Field device has more status available", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x00, 0x20, StatusMap.NoEffect, 0, 0, Use.Used, "Cold Start",                                     "A reset or self test of the field device has occurred, or power has been removed and reapplied", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x00, 0x40, StatusMap.NoEffect, 0, 0, Use.NotUsed, "Configuration Changed",                        "A modification has been made to the configuration of the field device", ""));
            // Highest bit of byte 0x00. Byte 0x00 is the only byte whose help texts are general
            // descriptions rather than alarm text with an [Action] section.
            ConfigData.Add(new Infrastructure.CondensedStatus(0x00, 0x80, StatusMap.NoEffect, 0, 0, Use.Used, "Device Malfunction",                             "Field device has malfunctioned due to a hardware error or failure", ""));
            
            
            // From byte 0x01 onward, most rows are numbered alarms. The title begins with the
            // alarm number, the help text repeats it in an AL- marker followed by an [Action]
            // section, and the last argument holds the number as a string. Bits 0x01 to 0x10 of
            // this byte are all category F, with zero in the fourth argument and 0x80 in the
            // fifth.
            ConfigData.Add(new Infrastructure.CondensedStatus(0x01, 0x01, StatusMap.F, 0, 0x80, Use.Used, "101:Resonance frequency failure",
                        "Frequency failure. Sensor (resonance/drive) frequency abnormality.(AL-101)\n[Action]:\nCheck connection with sensor.", "101"));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x01, 0x02, StatusMap.F, 0, 0x80, Use.Used, "102:Signal failure",
                        "Signal failure. Phase difference abnormal.(AL-102)\n[Action]:\na) Reduce flow.\nb) Check connection with sensor.", "102"));
            // One bit can stand for several alarms. Here alarms 103 and 104 share mask 0x04, so
            // the code is written in short form as 103,4, and the help text joins both alarm
            // blocks with a blank line between them.
            ConfigData.Add(new Infrastructure.CondensedStatus(0x01, 0x04, StatusMap.F, 0, 0x80, Use.Used, "103,4:Pick off 1 failure",
                        "Pick off 1 short partly. Sensor 1 signal line short.(AL-103)\n[Action]:\nCheck connection with sensor.\n\nPick off 1 or driver circuit failure. Sensor 1 or drive current circuit abnormal.(AL-104)\n[Action]:\nCheck connection with sensor.", "103,4"));
            // Same two-alarm pattern as the row above, this time for alarms 105 and 106 on mask
            // 0x08.
            ConfigData.Add(new Infrastructure.CondensedStatus(0x01, 0x08, StatusMap.F, 0, 0x80, Use.Used, "105,6:Pick off 2 failure",
                        "Pick off 2 short partly. Sensor 2 error.(AL-105)\n[Action]:\nCheck connection with sensor.\n\nPick off 2 signal failure. Sensor 2 signal line short.(AL-106)\n[Action]:\nCheck connection with sensor.", "105,6"));
            // Last of the five sensor alarms in this byte that share category F and 0x80. The next
            // bit starts a run of Reserved placeholders.
            ConfigData.Add(new Infrastructure.CondensedStatus(0x01, 0x10, StatusMap.F, 0, 0x80, Use.Used, "107,8:Temperature failure",
                        "Temperature range violation. Measurement temperature error.(AL-107)\n[Action]:\na) Adapt temperature.\nb) Check connection with sensor.\n\nTemperature sensor failure.(AL-108)\n[Action]:\na) Adapt temperature.\nb) Check connection with sensor.", "107,8"));

            // The top three bits of byte 0x01 are placeholders: Reserved category, NotUsed, and
            // empty help text and code. They are still added, and leaving them out would shift
            // every later row's position.
            ConfigData.Add(new Infrastructure.CondensedStatus(0x01, 0x20, StatusMap.Reserved, 0, 0, Use.NotUsed, "Reserved", "", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x01, 0x40, StatusMap.Reserved, 0, 0, Use.NotUsed, "Reserved", "", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x01, 0x80, StatusMap.Reserved, 0, 0, Use.NotUsed, "Reserved", "", ""));
            
            // Byte 0x02 has an alarm only in its lowest bit and its highest bit. The six bits in
            // between are Reserved placeholders.
            ConfigData.Add(new Infrastructure.CondensedStatus(0x02, 0x01, StatusMap.F, 0, 0x80, Use.Used, "109:Tube leakage detection",
                        "Tube leakage detection. Broken or ruptured tube in sensor.(AL-109)\n[Action]:\nReplace sensor.", "109"));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x02, 0x02, StatusMap.Reserved, 0, 0, Use.NotUsed, "Reserved", "", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x02, 0x04, StatusMap.Reserved, 9, 0, Use.NotUsed, "Reserved", "", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x02, 0x08, StatusMap.Reserved, 0, 0, Use.NotUsed, "Reserved", "", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x02, 0x10, StatusMap.Reserved, 0, 0, Use.NotUsed, "Reserved", "", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x02, 0x20, StatusMap.Reserved, 0, 0, Use.NotUsed, "Reserved", "", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x02, 0x40, StatusMap.Reserved, 0, 0, Use.NotUsed, "Reserved", "", ""));
            // Like the board-failure rows of byte 0x03 (124,25, 127-29, 130-32 and 133), this row
            // has 9 in the fourth argument and 0x40 in the fifth.
            ConfigData.Add(new Infrastructure.CondensedStatus(0x02, 0x80, StatusMap.F, 9, 0x40, Use.Used, "121,22:Main board failure",
                        "Main board CPU failure.(AL-121)\n[Action]:\nContact Welbetor service. See contact details on the back page of this manual.\n\nMain board EEPROM failure. Non-volatile memory failure.(AL-122)\n[Action]:\nContact Welbetor service. See contact details on the back page of this manual.", "121,22"));
            
            // Every bit of byte 0x03 is a category F alarm. Rows with zero in both numeric
            // arguments (123, 126, 134 and 135) sit between the 9/0x40 board rows, so the category
            // alone does not decide those two values.
            ConfigData.Add(new Infrastructure.CondensedStatus(0x03, 0x01, StatusMap.F, 0, 0, Use.Used, "123:Parameter restore incomplete",
                        "Parameter restore incomplete. Data restore failure.(AL-123)\n[Action]:\nRetry parameter restore.", "123"));
            // Each alarm block inside a combined help text has its own full [Action] section, even
            // when both blocks give the same action.
            ConfigData.Add(new Infrastructure.CondensedStatus(0x03, 0x02, StatusMap.F, 9, 0x40, Use.Used, "124,25:Sensor board failure",
                        "Sensor board hardware failure.(AL-124)\n[Action]:\nContact Welbetor service. See contact details on the back page of this manual.\n\nSensor board and mainboard mismatch.(AL-125)\n[Action]:\nContact Welbetor service. See contact details on the back page of this manual.", "124,25"));
            // Category F with zero numeric arguments, unlike the board rows on either side of it.
            ConfigData.Add(new Infrastructure.CondensedStatus(0x03, 0x04, StatusMap.F, 0, 0, Use.Used, "126:Sensor communication error",
                        "Sensor communication error. Poor communication between sensor board and main board.(AL-126)\n[Action]:\nContact Welbetor service. See contact details on the back page of this manual.", "126"));
            // A hyphenated code such as 127-29 covers a run of alarm numbers, here 127, 128 and
            // 129, and each has its own block in the help text.
            ConfigData.Add(new Infrastructure.CondensedStatus(0x03, 0x08, StatusMap.F, 9, 0x40, Use.Used, "127-29:Option board failure",
                        "Option board hardware failure.(AL-127)\n[Action]:\nContact Welbetor service. See contact details on the back page of this manual.\n\nOption board EEPROM failure. Option board non-volatile memory failure.(AL-128)\n[Action]:\nContact Welbetor service. See contact details on the back page of this manual.\n\nOption Board mismatch. Mismatch with factory settings or option board failure.(AL-129)\n[Action]:\nReturn settings to factory settings.", "127-29"));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x03, 0x10, StatusMap.F, 9, 0x40, Use.Used, "130-32:Indicator board failure",
                        "Indicator board hardware failure.(AL-130)\n[Action]:\nContact Welbetor service. See contact details on the back page of this manual.\n\nIndicator board EEPROM failure. Indicator non-volatile memory failure.(AL-131)\n[Action]:\nContact Welbetor service. See contact details on the back page of this manual.\n\nLCD driver failure. Display circuit failure.(AL-132)\n[Action]:\nContact Welbetor service. See contact details on the back page of this manual.", "130-32"));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x03, 0x20, StatusMap.F, 9, 0x40, Use.Used, "133:Indicator board mismatch",
                        "Indicator board and mainboard mismatch.(AL-133)\n[Action]:\nContact Welbetor service. See contact details on the back page of this manual.", "133"));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x03, 0x40, StatusMap.F, 0, 0, Use.Used, "134:Indicator communication error",
                        "Indicator communication error. Poor communication between indicator and main board.(AL-134)\n[Action]:\nCheck connection of display.", "134"));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x03, 0x80, StatusMap.F, 0, 0, Use.Used, "135:microSD failure",
                        "microSD card failure.(AL-135)\n[Action]:\nChange microSD card.", "135"));
 
            // Byte 0x04 switches to category M for the process-condition alarms in bits 0x01 to
            // 0x10. Its top three bits are Reserved placeholders.
            ConfigData.Add(new Infrastructure.CondensedStatus(0x04, 0x01, StatusMap.M, 0, 0, Use.Used, "201:Slug detection",
                        "Slug detection. Multiphase flow detection.(AL-201)\n[Action]:\nReduce gas bubbles in process.", "201"));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x04, 0x02, StatusMap.M, 0, 0, Use.Used, "202:Empty pipe detection",
                        "Empty pipe detection.(AL-202)\n[Action]:\nFill pipe.", "202"));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x04, 0x04, StatusMap.M, 0, 0, Use.Used, "203:Corrosion detection",
                        "Corrosion detection.(AL-203)\n[Action]:\nReplace sensor.", "203"));
            // The longest help texts use embedded \n characters to separate alarm blocks and
            // lettered action steps. This row packs alarms 204, 205 and 206 under one bit, with
            // steps a) to f) in the middle block.
            ConfigData.Add(new Infrastructure.CondensedStatus(0x04, 0x08, StatusMap.M, 0, 0, Use.Used, "204-06:Autozero failure",
                        "Autozero judgement multiphase. Zero adjustment and multiphase flow detection.(AL-204)\n[Action]:\na) Stop multiphase flow.\nb) Fill pipe.\nc) Reduce gas bubbles in process.\nd) Perform zero adjustment again.\n\nAutozero judgement flow. Zero adjustment and unstable flow.(AL-205)\n[Action]:\na) Check valve.\nb) Check flow.\nc) Check vibration.\nd) Check density.\ne) Check electrical connections.\nf) Perform zero adjustment again.\n\nAutozero judgement temperature.(AL-206)\n[Action]:\na) Stabilize process temperature.\nb) Perform zero adjustment again.", "204-06"));
            // Unlike its neighbours, this row's help text holds only action wording joined by
            // "or", with no AL- marker. Its title and code still carry 207-09.
            ConfigData.Add(new Infrastructure.CondensedStatus(0x04, 0x10, StatusMap.M, 0, 0, Use.Used, "207-09:Batch failure",
                        "Increase flow rate or Check valve or Adjust time setting.\nor\nChange compensation quantity or judgement value.\nor\nDecrease flow rate.", "207-09"));

            ConfigData.Add(new Infrastructure.CondensedStatus(0x04, 0x20, StatusMap.Reserved, 0, 0, Use.NotUsed, "Reserved", "", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x04, 0x40, StatusMap.Reserved, 0, 0, Use.NotUsed, "Reserved", "", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x04, 0x80, StatusMap.Reserved, 0, 0, Use.NotUsed, "Reserved", "", ""));

            // Byte 0x05 and most of byte 0x06 are hi-hi/low-low limit alarms, all category
            // NoEffect with zero numeric arguments. Each bit's number is one higher than the bit
            // before it, running from 221 at byte 0x05 mask 0x01 to 235 at byte 0x06 mask 0x40.
            ConfigData.Add(new Infrastructure.CondensedStatus(0x05, 0x01, StatusMap.NoEffect, 0, 0, Use.Used, "221:Analog input failure",
                        "Analog input failure. Analog current input has exceeded measurement level.(AL-221)\n[Action]:\na) Check analog current input cable connection.\nb) Check connected device.\nc) Change alarm level.", "221"));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x05, 0x02, StatusMap.NoEffect, 0, 0, Use.Used, "222:Mass flow high high low low alarm",
                        "Mass Flow HH/LL alarm. Mass flow has exceeded hi-hi or low-low limit.(AL-222)\n[Action]:\na) Check process.\nb) Change HH/LL alarm setting.", "222"));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x05, 0x04, StatusMap.NoEffect, 0, 0, Use.Used, "223:Density high high low low alarm",
                        "Density HH/LL alarm. Density has exceeded hi-hi or low-low limit.(AL-223)\n[Action]:\na) Check process.\nb) Change HH/LL alarm setting.", "223"));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x05, 0x08, StatusMap.NoEffect, 0, 0, Use.Used, "224:Temperature high high low low alarm",
                        "Temperature HH/LL alarm. Temperature has exceeded hi-hi or low-low limit.(AL-224)\n[Action]:\na) Check process.\nb) Change HH/LL alarm setting.", "224"));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x05, 0x10, StatusMap.NoEffect, 0, 0, Use.Used, "225:Pressure high high low low alarm",
                        "Pressure HH/LL alarm. Pressure has exceeded hi-hi or low-low limit.(AL-225)\n[Action]:\na) Check process.\nb) Change HH/LL alarm setting.", "225"));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x05, 0x20, StatusMap.NoEffect, 0, 0, Use.Used, "226:Volume flow high high low low alarm",
                        "Volume flow HH/LL alarm. Volume flow has exceeded hi-hi or low-low limit.(AL-226)\n[Action]:\na) Check process.\nb) Change HH/LL alarm setting.", "226"));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x05, 0x40, StatusMap.NoEffect, 0, 0, Use.Used, "227:Corrected volume flow high high low low alarm",
                        "Corrected volume flow HH/LL alarm. Corrected volume flow has exceeded hi-hi or low-low limit.(AL-227)\n[Action]:\na) Check process.\nb) Change HH/LL alarm setting.", "227"));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x05, 0x80, StatusMap.NoEffect, 0, 0, Use.Used, "228:Concentration high high low low alarm",
                        "Concentration HH/LL alarm. Concentration has exceeded hi-hi or low-low limit.(AL-228)\n[Action]:\na) Check process.\nb) Change HH/LL alarm setting.", "228"));

            // The numbering carries on from byte 0x05 without a gap: 228 ended the previous byte
            // at mask 0x80, and 229 starts this one at mask 0x01.
            ConfigData.Add(new Infrastructure.CondensedStatus(0x06, 0x01, StatusMap.NoEffect, 0, 0, Use.Used, "229:Net mass flow 1 high high low low alarm",
                        "Net mass flow 1 HH/LL alarm. Net mass flow 1 has exceeded hi-hi or low-low limit.(AL-229)\n[Action]:\na) Check process.\nb) Change HH/LL alarm setting.", "229"));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x06, 0x02, StatusMap.NoEffect, 0, 0, Use.Used, "230:Net mass flow 2 high high low low alarm",
                        "Net mass flow 2 HH/LL alarm. Net mass flow 2 has exceeded hi-hi or low-low limit.(AL-230)\n[Action]:\na) Check process.\nb) Change HH/LL alarm setting.", "230"));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x06, 0x04, StatusMap.NoEffect, 0, 0, Use.Used, "231:Net volume flow 1 high high low low alarm",
                        "Net volume flow 1 HH/LL alarm. Net volume flow 1 has exceeded hi-hi or low-low limit.(AL-231)\n[Action]:\na) Check process.\nb) Change HH/LL alarm setting.", "231"));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x06, 0x08, StatusMap.NoEffect, 0, 0, Use.Used, "232:Net volume flow 2 high high low low alarm",
                        "Net volume flow 2 HH/LL alarm. Net volume flow 2 has exceeded hi-hi or low-low limit.(AL-232)\n[Action]:\na) Check process.\nb) Change HH/LL alarm setting.", "232"));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x06, 0x10, StatusMap.NoEffect, 0, 0, Use.Used, "233:Net corrected volume flow high high low low alarm",
                        "Net corrected volume flow HH/LL alarm. Net corrected volume flow has exceeded hi-hi or low-low limit.(AL-233)\n[Action]:\na) Check process.\nb) Change HH/LL alarm setting.", "233"));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x06, 0x20, StatusMap.NoEffect, 0, 0, Use.Used, "234:Relative density high high low low alarm",
                        "Relative density HH/LL alarm. Relative density has exceeded hi-hi or low-low limit.(AL-234)\n[Action]:\na) Check process.\nb) Change HH/LL alarm setting .", "234"));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x06, 0x40, StatusMap.NoEffect, 0, 0, Use.Used, "235:Reference density high high low low alarm",
                        "Reference density HH/LL alarm. Reference density has exceeded hi-hi or low-low limit.(AL-235)\n[Action]:\na) Check process.\nb) Change HH/LL alarm setting.", "235"));
            // Bit 0x80 of byte 0x06 follows the end of the 221 to 235 run and is a Reserved
            // placeholder.
            ConfigData.Add(new Infrastructure.CondensedStatus(0x06, 0x80, StatusMap.Reserved, 0, 0, Use.NotUsed, "Reserved", "", ""));

            // Byte 0x07 goes back to plain flag names with empty help text and code. Only Device
            // Variable Alert (0x02) is Used.
            ConfigData.Add(new Infrastructure.CondensedStatus(0x07, 0x01, StatusMap.NoEffect, 0, 0, Use.NotUsed, "Maintenance Required", "", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x07, 0x02, StatusMap.S, 0, 0, Use.Used, "Device Variable Alert", "", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x07, 0x04, StatusMap.F, 0, 0, Use.NotUsed, "Critical Power Failure", "", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x07, 0x08, StatusMap.NoEffect, 0, 0, Use.NotUsed, "Failure", "", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x07, 0x10, StatusMap.NoEffect, 0, 0, Use.NotUsed, "Out of Specification", "", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x07, 0x20, StatusMap.NoEffect, 0, 0, Use.NotUsed, "Function Check", "", ""));
            // The two top bits of byte 0x07 are the first rows with an empty title. Their help
            // text and code are empty too, so their only content is byte, mask and the NotDefined
            // category.
            ConfigData.Add(new Infrastructure.CondensedStatus(0x07, 0x40, StatusMap.NotDefined, 0, 0, Use.NotUsed, "", "", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x07, 0x80, StatusMap.NotDefined, 0, 0, Use.NotUsed, "", "", ""));
           
            // Every bit of byte 0x08 is a NotDefined, NotUsed row with an empty title. The text
            // "Dev. Sts bit0" sits in the help-text slot, as it does on many later rows, including
            // some that have titles.
            ConfigData.Add(new Infrastructure.CondensedStatus(0x08, 0x01, StatusMap.NotDefined, 0, 0, Use.NotUsed, "", "Dev. Sts bit0", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x08, 0x02, StatusMap.NotDefined, 0, 0, Use.NotUsed, "", "Dev. Sts bit0", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x08, 0x04, StatusMap.NotDefined, 0, 0, Use.NotUsed, "", "Dev. Sts bit0", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x08, 0x08, StatusMap.NotDefined, 0, 0, Use.NotUsed, "", "Dev. Sts bit0", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x08, 0x10, StatusMap.NotDefined, 0, 0, Use.NotUsed, "", "Dev. Sts bit0", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x08, 0x20, StatusMap.NotDefined, 0, 0, Use.NotUsed, "", "Dev. Sts bit0", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x08, 0x40, StatusMap.NotDefined, 0, 0, Use.NotUsed, "", "Dev. Sts bit0", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x08, 0x80, StatusMap.NotDefined, 0, 0, Use.NotUsed, "", "Dev. Sts bit0", ""));
         
            // Byte 0x09 mixes categories C, F, S and NoEffect. Three of its F rows (Non-Volatile
            // Memory Defect, Volatile Memory Defect and Electronic Defect) have 0x80 in the fifth
            // argument, like the 101 to 109 sensor alarms, while Watchdog Reset Executed is F with
            // zero.
            ConfigData.Add(new Infrastructure.CondensedStatus(0x09, 0x01, StatusMap.C, 0, 0, Use.Used, "Device Variable Simulation Active", "", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x09, 0x02, StatusMap.F, 0, 0x80, Use.Used, "Non-Volatile Memory Defect", "", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x09, 0x04, StatusMap.F, 0, 0x80, Use.Used, "Volatile Memory Defect", "", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x09, 0x08, StatusMap.F, 0, 0, Use.Used, "Watchdog Reset Executed", "", ""));
            // The only NotUsed row in byte 0x09.
            ConfigData.Add(new Infrastructure.CondensedStatus(0x09, 0x10, StatusMap.S, 0, 0, Use.NotUsed, "Power Supply Conditions Out of Range", "", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x09, 0x20, StatusMap.S, 0, 0, Use.Used, "Environment Conditions Out of Range", "", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x09, 0x40, StatusMap.F, 0, 0x80, Use.Used, "Electronic Defect", "", ""));
            // Its title is close to the 901 row at byte 0x17 mask 0x01, but the two are separate
            // bits with different numeric arguments: 0 and 0 here, 9 and 0x80 there. They can only
            // be told apart by byte and mask.
            ConfigData.Add(new Infrastructure.CondensedStatus(0x09, 0x80, StatusMap.NoEffect, 0, 0, Use.Used, "Device Configuration Locked", "", ""));

            // Only the three low bits of byte 0x0A are named, and of those only 0x02 and 0x04 are
            // Used. Bits 0x08 to 0x80 are NotDefined placeholders.
            ConfigData.Add(new Infrastructure.CondensedStatus(0x0A, 0x01, StatusMap.NoEffect, 0, 0, Use.NotUsed, "Status Simulation Active", "", ""));
            // Category C, the same as Device Variable Simulation Active at byte 0x09 mask 0x01.
            // Status Simulation Active, in the bit just below, is NoEffect and NotUsed.
            ConfigData.Add(new Infrastructure.CondensedStatus(0x0A, 0x02, StatusMap.C, 0, 0, Use.Used, "Discrete Variable Simulation Active", "", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x0A, 0x04, StatusMap.NoEffect, 0, 0, Use.Used, "Event Notification Overflow", "", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x0A, 0x08, StatusMap.NotDefined, 0, 0, Use.NotUsed, "", "Dev. Sts bit0", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x0A, 0x10, StatusMap.NotDefined, 0, 0, Use.NotUsed, "", "Dev. Sts bit0", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x0A, 0x20, StatusMap.NotDefined, 0, 0, Use.NotUsed, "", "Dev. Sts bit0", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x0A, 0x40, StatusMap.NotDefined, 0, 0, Use.NotUsed, "", "Dev. Sts bit0", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x0A, 0x80, StatusMap.NotDefined, 0, 0, Use.NotUsed, "", "Dev. Sts bit0", ""));
            
            // Byte 0x0B names four analog channels in category S, all NotUsed. The same four
            // titles appear again in byte 0x0E with category C, so a title is not a unique key in
            // ConfigData.
            ConfigData.Add(new Infrastructure.CondensedStatus(0x0B, 0x01, StatusMap.S, 0, 0, Use.NotUsed, "Analog Channel 1", "Dev. Sts bit0", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x0B, 0x02, StatusMap.S, 0, 0, Use.NotUsed, "Analog Channel 2", "Dev. Sts bit0", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x0B, 0x04, StatusMap.S, 0, 0, Use.NotUsed, "Analog Channel 3", "Dev. Sts bit0", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x0B, 0x08, StatusMap.S, 0, 0, Use.NotUsed, "Analog Channel 4", "Dev. Sts bit0", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x0B, 0x10, StatusMap.NotDefined, 0, 0, Use.NotUsed, "", "Dev. Sts bit0", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x0B, 0x20, StatusMap.NotDefined, 0, 0, Use.NotUsed, "", "Dev. Sts bit0", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x0B, 0x40, StatusMap.NotDefined, 0, 0, Use.NotUsed, "", "Dev. Sts bit0", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x0B, 0x80, StatusMap.NotDefined, 0, 0, Use.NotUsed, "", "Dev. Sts bit0", ""));
 
            // In byte 0x0C only Stale Data Notice (0x10) is Used. The M rows here are NotUsed,
            // unlike the M alarms in byte 0x04.
            ConfigData.Add(new Infrastructure.CondensedStatus(0x0C, 0x01, StatusMap.NoEffect, 0, 0, Use.NotUsed, "Sub-Device List Changed", "", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x0C, 0x02, StatusMap.M, 0, 0, Use.NotUsed, "Duplicate Master Detected", "", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x0C, 0x04, StatusMap.M, 0, 0, Use.NotUsed, "Sub-Device Mismatch", "", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x0C, 0x08, StatusMap.NoEffect, 0, 0, Use.NotUsed, "Sub-Device with Duplicate IDs Found", "", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x0C, 0x10, StatusMap.S, 0, 0, Use.Used, "Stale Data Notice", "", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x0C, 0x20, StatusMap.NotDefined, 0, 0, Use.NotUsed, "", "Dev. Sts bit0", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x0C, 0x40, StatusMap.NotDefined, 0, 0, Use.NotUsed, "", "Dev. Sts bit0", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x0C, 0x80, StatusMap.NotDefined, 0, 0, Use.NotUsed, "", "Dev. Sts bit0", ""));

            // Byte 0x0D has no Used rows at all. Its named bits 0x01, 0x04, 0x08 and 0x10 carry
            // categories M, NoEffect, NoEffect and F.
            ConfigData.Add(new Infrastructure.CondensedStatus(0x0D, 0x01, StatusMap.M, 0, 0, Use.NotUsed, "Capacity Denied", "Dev. Sts bit0", ""));
            // This reserved row also carries "Dev. Sts bit0", like the neighbouring
            // NotDefined rows.
            ConfigData.Add(new Infrastructure.CondensedStatus(0x0D, 0x02, StatusMap.Reserved, 0, 0, Use.NotUsed, "Reserved", "Dev. Sts bit0", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x0D, 0x04, StatusMap.NoEffect, 0, 0, Use.NotUsed, "Bandwidth allocation pending", "Dev. Sts bit0", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x0D, 0x08, StatusMap.NoEffect, 0, 0, Use.NotUsed, "Block Transfer Pending", "Dev. Sts bit0", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x0D, 0x10, StatusMap.F, 0, 0, Use.NotUsed, "Radio Failure", "Dev. Sts bit0", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x0D, 0x20, StatusMap.NotDefined, 0, 0, Use.NotUsed, "", "Dev. Sts bit0", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x0D, 0x40, StatusMap.NotDefined, 0, 0, Use.NotUsed, "", "Dev. Sts bit0", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x0D, 0x80, StatusMap.NotDefined, 0, 0, Use.NotUsed, "", "Dev. Sts bit0", ""));

            // Category C counterparts of byte 0x0B's channel rows. All eight bits of byte 0x0E are
            // NotUsed.
            ConfigData.Add(new Infrastructure.CondensedStatus(0x0E, 0x01, StatusMap.C, 0, 0, Use.NotUsed, "Analog Channel 1", "Dev. Sts bit0", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x0E, 0x02, StatusMap.C, 0, 0, Use.NotUsed, "Analog Channel 2", "Dev. Sts bit0", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x0E, 0x04, StatusMap.C, 0, 0, Use.NotUsed, "Analog Channel 3", "Dev. Sts bit0", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x0E, 0x08, StatusMap.C, 0, 0, Use.NotUsed, "Analog Channel 4", "Dev. Sts bit0", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x0E, 0x10, StatusMap.NotDefined, 0, 0, Use.NotUsed, "", "Dev. Sts bit0", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x0E, 0x20, StatusMap.NotDefined, 0, 0, Use.NotUsed, "", "Dev. Sts bit0", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x0E, 0x40, StatusMap.NotDefined, 0, 0, Use.NotUsed, "", "Dev. Sts bit0", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x0E, 0x80, StatusMap.NotDefined, 0, 0, Use.NotUsed, "", "Dev. Sts bit0", ""));

            // Byte 0x0F starts with two Reserved bits, followed by six totalizer threshold alarms,
            // all NoEffect with zero numeric arguments.
            ConfigData.Add(new Infrastructure.CondensedStatus(0x0F, 0x01, StatusMap.Reserved, 0, 0, Use.NotUsed, "Reserved", "Dev. Sts bit0", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x0F, 0x02, StatusMap.Reserved, 0, 0, Use.NotUsed, "Reserved", "Dev. Sts bit0", ""));
            // The title, the AL- marker and the code all give the same number, 241 here. The
            // totalizer index in the text runs from 1 to 6 as the mask doubles from 0x04 to 0x80.
            ConfigData.Add(new Infrastructure.CondensedStatus(0x0F, 0x04, StatusMap.NoEffect, 0, 0, Use.Used, "241:Totalizer 1 threshold exceeded",
                        "Totalizer 1 threshold value exceeded.(AL-241)\n[Action]:\na) Change totalizer 1 threshold.\nb) Check or reset totalizer 1 value.", "241"));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x0F, 0x08, StatusMap.NoEffect, 0, 0, Use.Used, "242:Totalizer 2 threshold exceeded",
                        "Totalizer 2 threshold value exceeded.(AL-242)\n[Action]:\na) Change totalizer 2 threshold.\nb) Check or reset totalizer 2 value.", "242"));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x0F, 0x10, StatusMap.NoEffect, 0, 0, Use.Used, "243:Totalizer 3 threshold exceeded",
                        "Totalizer 3 threshold value exceeded.(AL-243)\n[Action]:\na) Change totalizer 3 threshold.\nb) Check or reset totalizer 3 value.", "243"));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x0F, 0x20, StatusMap.NoEffect, 0, 0, Use.Used, "244:Totalizer 4 threshold exceeded",
                        "Totalizer 4 threshold value exceeded.(AL-244)\n[Action]:\na) Change totalizer 4 threshold.\nb) Check or reset totalizer 4 value.", "244"));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x0F, 0x40, StatusMap.NoEffect, 0, 0, Use.Used, "245:Totalizer 5 threshold exceeded",
                        "Totalizer 5 threshold value exceeded.(AL-245)\n[Action]:\na) Change totalizer 5 threshold.\nb) Check or reset totalizer 5 value.", "245"));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x0F, 0x80, StatusMap.NoEffect, 0, 0, Use.Used, "246:Totalizer 6 threshold exceeded",
                        "Totalizer 6 threshold value exceeded.(AL-246)\n[Action]:\na) Change totalizer 6 threshold.\nb) Check or reset totalizer 6 value.", "246"));
         
           
            // Bytes 0x10 and 0x11 hold configuration-error alarms, all category C with zero
            // numeric arguments. The 301-19 row puts the run 301 to 319 under one bit and gives a
            // single help block for the whole range.
            ConfigData.Add(new Infrastructure.CondensedStatus(0x10, 0x01, StatusMap.C, 0, 0, Use.Used, "301-19:Process variables configuration error",
                        "Process variables configuration error.(AL-301-19)\n[Action]:\nChange process variables setting.(Check unit, URV, LRV, lowcut, etc. parameter setting.)", "301-19"));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x10, 0x02, StatusMap.C, 0, 0, Use.Used, "321:Analog output 1 configuration error",
                        "Analog Output 1 Configuration Error.(AL-321)\n[Action]:\nChange analog output 1 parameter set- ting.\n(Check low/high limit, Analog out 1 select, NAMUR NE 43 option, Analog out 1 alarm out, etc. parameter setting.)", "321"));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x10, 0x04, StatusMap.C, 0, 0, Use.Used, "322:Analog output 2 configuration error",
                        "Analog Output 2 Configuration Error.(AL-322)\n[Action]:\nChange analog output 2 parameter set- ting.\n(Check low/high limit, Analog out 1 select, NAMUR NE 43 option, Analog out 2 alarm out, etc. parameter setting.)", "322"));
            // This bit combines the pulse, frequency and status output 1 errors (AL-323, AL-324
            // and AL-325). The next bit, 326-29, does the same for output 2 and adds a fourth
            // block, AL-329.
            ConfigData.Add(new Infrastructure.CondensedStatus(0x10, 0x08, StatusMap.C, 0, 0, Use.Used, "323-25:Pulse/Status output 1 configuration error",
                        "Pulse Output 1 Configuration Error.(AL-323)\n[Action]:\nChange pulse output 1 parameter setting .\n(Check Pulse out 1 select, Pulse out 1 unit select, Pulse out 1 flow direction, URV, LRV of the process variable set as pulse output 1, Pulse out 1 width, etc. parameter setting.)\n\nFrequency Output 1 Configuration Error.(AL-324)\n[Action]:\nChange frequency output 1 parameter setting.\n(Check Frequency out 1 select,  Option function code, Max frequency 1, Min frequency 1, etc. parameter setting.)\n\nStatus Output 1 Configuration Error.(AL-325)\n[Action]:\nChange status output 1 parameter setting.\n(Check Option function code, Status out 1 function, etc. parameter setting.)", "323-25"));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x10, 0x10, StatusMap.C, 0, 0, Use.Used, "326-29:Pulse/Status output 2 configuration error",
                        "Pulse Output 2 Configuration Error.(AL-326)\n[Action]:\nChange pulse output 2 parameter setting .\n(Check Pulse out 2 select, Pulse out 2 unit select, Pulse out 2 flow direction, URV, LRV of the process variable set as pulse output 2, Pulse out 2 width, Pulse out 2 active mode, Pulse/Status output 2 active pulse mode, etc. parameter setting.)\n\nFrequency Output 2 Configuration Error.(AL-327)\n[Action]:\nChange frequency output 2 parameter setting.\n(Check Frequency out 2 select,  Option function code, Max frequency 2, Min frequency 2, etc. parameter setting.)\n\nStatus Output 2 Configuration Error.(AL-328)\n[Action]:\nChange status output 2 parameter set- ting.\n(Check Option function code, Status out 2 function, etc. parameter setting.)\n\nPulse/Status output 2 mode configuration error.(AL-329)\n[Action]:\nChange pulse/status output 2 mode parameter setting.\n(Check Pulse status out 2 active pulse mode, etc. parameter setting.)", "326-29"));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x10, 0x20, StatusMap.C, 0, 0, Use.Used, "330:Double pulse output configuration error",
                        "Double Pulse Configuration Error.(AL-330)\n[Action]:\nChange double pulse output parameter setting.\n(Check Frequency out 1 select,  Option function code, Max frequency 1, Min frequency 1, etc. parameter setting.)", "330"));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x10, 0x40, StatusMap.C, 0, 0, Use.Used, "331:Status output 3 configuration error",
                        "Status Output 3 Configuration Error.(AL-331)\n[Action]:\nChange status output 3 parameter set- ting.\n(Check Option function code, Status out 3 function, etc. parameter setting.)", "331"));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x10, 0x80, StatusMap.C, 0, 0, Use.Used, "332:Status input configuration error",
                        "Status Input Configuration Error.(AL-332)\n[Action]:\nChange status input parameter setting.\n(Check Option function code, Status input function, etc. parameter setting.)", "332"));

            // A Reserved placeholder follows at mask 0x02, between 333 and 335-40, so no row in
            // the table carries 334.
            ConfigData.Add(new Infrastructure.CondensedStatus(0x11, 0x01, StatusMap.C, 0, 0, Use.Used, "333:Analog input configuration error",
                        "Analog Input Configuration Error.(AL-333)\n[Action]:\nChange analog input parameter setting.\n(Check Option function code, Analog input function, etc. parameter setting.)", "333"));
            // Like the placeholders in bytes 0x0D and 0x0F, and unlike those in bytes 0x01 to
            // 0x06, this Reserved row and the ones after it carry "Dev. Sts bit0" in the help-text
            // slot.
            ConfigData.Add(new Infrastructure.CondensedStatus(0x11, 0x02, StatusMap.Reserved, 0, 0, Use.NotUsed, "Reserved", "Dev. Sts bit0", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x11, 0x04, StatusMap.C, 0, 0, Use.Used, "335-40:Totalizer configuration error",
                        "Totalizer 1 Configuration Error.(AL-335)\n[Action]:\nChange totalizer 1 parameter setting.\n(Check Total 1 channel, Total 1 unit, etc. parameter setting.)\n\nTotalizer 2 Configuration Error.(AL-336)\n[Action]:\na) Change totalizer 2 parameter setting.\n(Check Total 2 channel, Total 2 unit, etc. parameter setting.)\n\nTotalizer 3 Configuration Error.(AL-337)\n[Action]:\nChange totalizer 3 parameter setting.\n(Check Total 3 channel, Total 3 unit, etc. parameter setting.)\n\nTotalizer 4 Configuration Error.(AL-338)\n[Action]:\nChange totalizer 4 parameter setting.\n(Check Total 4 channel, Total 4 unit, etc. parameter setting.)\n\nTotalizer 5 Configuration Error.(AL-339)\n[Action]:\nChange totalizer 5 parameter setting.\n(Check Total 5 channel, Total 5 unit, etc. parameter setting.)\n\nTotalizer 6 Configuration Error.(AL-340)\n[Action]:\nChange totalizer 6 parameter setting.\n(Check Total 6 channel, Total 6 unit, etc. parameter setting.)", "335-40"));
            // Like 207-09 and 732, this row's help text is action wording only, with no AL-
            // marker.
            ConfigData.Add(new Infrastructure.CondensedStatus(0x11, 0x08, StatusMap.C, 0, 0, Use.Used, "341:Batch configuration error",
                        "Change Batch parameter setting.", "341"));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x11, 0x10, StatusMap.C, 0, 0, Use.Used, "342:Data logging not started",
                        "Data logging not started.(AL-342)\n[Action]:\nInsert microSD card.", "342"));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x11, 0x20, StatusMap.C, 0, 0, Use.Used, "343:Option function mismatch",
                        "Option function mismatch.(AL-343)\n[Action]:\nChange option setting.", "343"));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x11, 0x40, StatusMap.Reserved, 0, 0, Use.NotUsed, "Reserved", "Dev. Sts bit0", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x11, 0x80, StatusMap.Reserved, 0, 0, Use.NotUsed, "Reserved", "Dev. Sts bit0", ""));

            // Byte 0x12 starts the 7xx alarms, all category C. 701 is the only row in the table
            // with 0x08 in the fifth argument.
            ConfigData.Add(new Infrastructure.CondensedStatus(0x12, 0x01, StatusMap.C, 0, 0x08, Use.Used, "701:Analog output 1 fixed",
                        "Analog output 1 fixed.(AL-701)\n[Action]:\na) Check test mode.\nb) Check HART loop current mode.\nc) Check analog output 1 selection.\nd) Check simulation.\ne) Check alarm status.", "701"));
            // Rows 702 to 707 all have zero in both numeric arguments. In this byte only 701 and
            // 708 carry non-zero values.
            ConfigData.Add(new Infrastructure.CondensedStatus(0x12, 0x02, StatusMap.C, 0, 0, Use.Used, "702:Analog output 2 fixed",
                        "Analog output 2 fixed.(AL-702)\n[Action]:\na) Check test mode.\nb) Check analog output 2 selection.\nc) Check simulation.\nd) Check alarm status.", "702"));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x12, 0x04, StatusMap.C, 0, 0, Use.Used, "703:Density fixed",
                        "Density fixed.(AL-703)\n[Action]:\nSet density parameter to measured value.", "703"));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x12, 0x08, StatusMap.C, 0, 0, Use.Used, "704:Temperature fixed",
                        "Temperature fixed.(AL-704)\n[Action]:\nSet temperature parameter to measured value.", "704"));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x12, 0x10, StatusMap.C, 0, 0, Use.Used, "705:Pressure fixed",
                        "Pressure fixed.(AL-705)\n[Action]:\nSet pressure parameter to measured value.", "705"));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x12, 0x20, StatusMap.C, 0, 0, Use.Used, "706:Reference density fixed",
                        "Reference density fixed.(AL-706)\n[Action]:\nSet reference density parameter to mea- sured value.", "706"));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x12, 0x40, StatusMap.C, 0, 0, Use.Used, "707:Calorific value fixed",
                        "Calorific value fixed.(AL-707)\n[Action]:\nSet calorific value parameter to measured value.", "707"));
            // The only row in the table with 1 in the fifth argument. It also has 9 in the fourth,
            // unlike the rest of byte 0x12.
            ConfigData.Add(new Infrastructure.CondensedStatus(0x12, 0x80, StatusMap.C, 9, 1, Use.Used, "708:Process variable simulation",
                        "Process variable simulation in progress.(AL-708)\n[Action]:\nCheck simulation.", "708"));
           
            ConfigData.Add(new Infrastructure.CondensedStatus(0x13, 0x01, StatusMap.C, 0, 0, Use.Used, "709:Analog output simulation",
                        "Analog output simulation in progress.(AL-709)\n[Action]:\nCheck simulation.", "709"));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x13, 0x02, StatusMap.C, 0, 0, Use.Used, "710:Pulse output simulation",
                        "Pulse output simulation in progress.(AL-710)\n[Action]:\nCheck simulation.", "710"));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x13, 0x04, StatusMap.C, 0, 0, Use.Used, "711:Status output simulation",
                        "Status output simulation in progress.(AL-711)\n[Action]:\nCheck simulation.", "711"));
            // Three Reserved bits separate 711 from 715, so no row carries 712, 713 or 714.
            ConfigData.Add(new Infrastructure.CondensedStatus(0x13, 0x08, StatusMap.Reserved, 0, 0, Use.NotUsed, "Reserved", "Dev. Sts bit0", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x13, 0x10, StatusMap.Reserved, 0, 0, Use.NotUsed, "Reserved", "Dev. Sts bit0", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x13, 0x20, StatusMap.Reserved, 0, 0, Use.NotUsed, "Reserved", "Dev. Sts bit0", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x13, 0x40, StatusMap.C, 0, 0, Use.Used, "715:Process variable trimming",
                        "Process variable trimming.(AL-715)\n[Action]:\nCheck gain/offset of the corresponding process variable.", "715"));
            // The only row with 4 in the fifth argument. It is also category S, while the other
            // rows of byte 0x13 are C or Reserved.
            ConfigData.Add(new Infrastructure.CondensedStatus(0x13, 0x80, StatusMap.S, 0, 4, Use.Used, "716:Analog output 1 saturated",
                        "Analog output 1 saturated.(AL-716)\n[Action]:\nCheck setting and process value output to analog output 1.", "716"));
            
            // Byte 0x14 carries on the saturated-output alarms in category S (717 to 720), then
            // moves to a C row and NoEffect rows.
            ConfigData.Add(new Infrastructure.CondensedStatus(0x14, 0x01, StatusMap.S, 0, 0, Use.Used, "717:Analog output 2 saturated",
                        "Analog output 2 saturated.(AL-717)\n[Action]:\nCheck setting and process value output to analog output 2.", "717"));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x14, 0x02, StatusMap.S, 0, 0, Use.Used, "718:Pulse output 1 saturated",
                        "Pulse output 1 saturated.(AL-718)\n[Action]:\nCheck setting and process value output of pulse output 1.", "718"));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x14, 0x04, StatusMap.S, 0, 0, Use.Used, "719:Pulse output 2 saturated",
                        "Pulse output 2 saturated.(AL-719)\n[Action]:\nCheck setting and process value output of pulse output 2.", "719"));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x14, 0x08, StatusMap.S, 0, 0, Use.Used, "720:Double pulse output saturated",
                        "Double pulse output saturated.(AL-720)\n[Action]:\nCheck setting and process value output of double pulse output.", "720"));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x14, 0x10, StatusMap.C, 0, 0, Use.Used, "721:Autozero running",
                        "Autozero Running. Zero adjustment in progress.(AL-721)\n[Action]:\nWait until zero adjustment is complete.", "721"));
            // From this bit to the end of byte 0x14, every row is NoEffect.
            ConfigData.Add(new Infrastructure.CondensedStatus(0x14, 0x20, StatusMap.NoEffect, 0, 0, Use.Used, "722:Tube Health Check execution error",
                        "Tube health check diagnostics execution error.(AL-722)\n[Action]:\na) Check diagnosis setting and operation procedure.\nb) Retry diagnosis.", "722"));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x14, 0x40, StatusMap.NoEffect, 0, 0, Use.Used, "723:Date/Time not set",
                        "Date and time not set.(AL-723)\n[Action]:\nSet date and time.", "723"));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x14, 0x80, StatusMap.NoEffect, 0, 0, Use.Used, "724:Display over warning",
                        "Display over warning. The number of digits that can be displayed has been exceeded.(AL-724)\n[Action]:\nCheck display format parameter.", "724"));
            
            // Byte 0x15 changes category from bit to bit (NoEffect, S, M and C), so no single
            // category can be assumed for a whole byte.
            ConfigData.Add(new Infrastructure.CondensedStatus(0x15, 0x01, StatusMap.NoEffect, 0, 0, Use.Used, "725:microSD card size warning",
                        "microSD card size warning. Memory card remaining space has exceeded the threshold value.(AL-725)\n[Action]:\nFree up microSD card memory.", "725"));
            // This title ends with a space, as does the 728 title, and the space is part of the
            // stored string.
            ConfigData.Add(new Infrastructure.CondensedStatus(0x15, 0x02, StatusMap.S, 0, 0, Use.Used, "726:microSD card mismatch ",
                        "microSD card mismatch. Not intended micro SD card type is in use.(AL-726)\n[Action]:\nChange microSD card.", "726"));
            // This reserved row uses the M category, not Reserved.
            ConfigData.Add(new Infrastructure.CondensedStatus(0x15, 0x04, StatusMap.M, 0, 0, Use.NotUsed, "Reserved", "Dev. Sts bit0", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x15, 0x08, StatusMap.M, 0, 0, Use.Used, "728:microSD card removal procedure error ",
                        "microSD card removal procedure error.(AL-728)\n[Action]:\nRemove microSD card properly.", "728"));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x15, 0x10, StatusMap.M, 0, 0, Use.Used, "729:Parameter backup incomplete",
                        "Parameter backup incomplete.(AL-729)\n[Action]:\na) Retry parameter backup.\nb) Change microSD card.", "729"));
            // Category C, while the microSD and backup rows just above it are M.
            ConfigData.Add(new Infrastructure.CondensedStatus(0x15, 0x20, StatusMap.C, 0, 0, Use.Used, "730:Parameter restore running",
                        "Parameter restore in progress.(AL-730)\n[Action]:\nWait until parameter restore is complete.", "730"));
            // This reserved row uses the NoEffect category, not Reserved.
            ConfigData.Add(new Infrastructure.CondensedStatus(0x15, 0x40, StatusMap.NoEffect, 0, 0, Use.NotUsed, "Reserved", "Dev. Sts bit0", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x15, 0x80, StatusMap.NoEffect, 0, 0, Use.Used, "732:Batch progress indication",
                        "Prepare after the end of batch if needed.", "732"));

            // Byte 0x16 has one alarm, 735 at mask 0x02. Every other bit is a Reserved
            // placeholder.
            ConfigData.Add(new Infrastructure.CondensedStatus(0x16, 0x01, StatusMap.Reserved, 0, 0, Use.NotUsed, "Reserved", "Dev. Sts bit0", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x16, 0x02, StatusMap.M, 0, 0, Use.Used, "735:Autozero warning",
                        "Autozero could not be completed due to environment.(AL-735)\n[Action]:Check the environment, and re-try Autozero.", "735"));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x16, 0x04, StatusMap.Reserved, 0, 0, Use.NotUsed, "Reserved", "Dev. Sts bit0", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x16, 0x08, StatusMap.Reserved, 0, 0, Use.NotUsed, "Reserved", "Dev. Sts bit0", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x16, 0x10, StatusMap.Reserved, 0, 0, Use.NotUsed, "Reserved", "Dev. Sts bit0", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x16, 0x20, StatusMap.Reserved, 0, 0, Use.NotUsed, "Reserved", "Dev. Sts bit0", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x16, 0x40, StatusMap.Reserved, 0, 0, Use.NotUsed, "Reserved", "Dev. Sts bit0", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x16, 0x80, StatusMap.Reserved, 0, 0, Use.NotUsed, "Reserved", "Dev. Sts bit0", ""));

            // Byte 0x17 holds the 9xx rows, which have a numbered title and code but an empty help
            // text. 901 is the only 9xx row with non-zero numeric arguments (9 and 0x80).
            ConfigData.Add(new Infrastructure.CondensedStatus(0x17, 0x01, StatusMap.NoEffect, 9, 0x80, Use.Used, "901:Device configuration locked", "", "901"));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x17, 0x02, StatusMap.NoEffect, 0, 0, Use.Used, "902:Device configuration not locked", "", "902"));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x17, 0x04, StatusMap.NoEffect, 0, 0, Use.Used, "903:Parameter backup running", "", "903"));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x17, 0x08, StatusMap.NoEffect, 0, 0, Use.Used, "904:Data logging running", "", "904"));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x17, 0x10, StatusMap.NoEffect, 0, 0, Use.Used, "905:Tube Health Check running", "", "905"));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x17, 0x20, StatusMap.NoEffect, 0, 0, Use.Used, "906:Batch running", "", "906"));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x17, 0x40, StatusMap.NoEffect, 0, 0, Use.Used, "907:Batch hold", "", "907"));
            // Last row of byte 0x17. Every bit of this byte is Used and NoEffect.
            ConfigData.Add(new Infrastructure.CondensedStatus(0x17, 0x80, StatusMap.NoEffect, 0, 0, Use.Used, "908:SIL mode active", "", "908"));
            
            // 909 is the only Used row in bytes 0x18 and 0x19. The remaining fifteen bits are
            // placeholders.
            ConfigData.Add(new Infrastructure.CondensedStatus(0x18, 0x01, StatusMap.C, 0, 0, Use.Used, "909:Maintenance mode running", "", "909"));
            // In bytes 0x18 and 0x19, the reserved rows use NotDefined, not Reserved.
            ConfigData.Add(new Infrastructure.CondensedStatus(0x18, 0x02, StatusMap.NotDefined, 0, 0, Use.NotUsed, "Reserved", "Dev. Sts bit0", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x18, 0x04, StatusMap.NotDefined, 0, 0, Use.NotUsed, "Reserved", "Dev. Sts bit0", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x18, 0x08, StatusMap.NotDefined, 0, 0, Use.NotUsed, "Reserved", "Dev. Sts bit0", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x18, 0x10, StatusMap.NotDefined, 0, 0, Use.NotUsed, "Reserved", "Dev. Sts bit0", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x18, 0x20, StatusMap.NotDefined, 0, 0, Use.NotUsed, "Reserved", "Dev. Sts bit0", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x18, 0x40, StatusMap.NotDefined, 0, 0, Use.NotUsed, "Reserved", "Dev. Sts bit0", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x18, 0x80, StatusMap.NotDefined, 0, 0, Use.NotUsed, "Reserved", "Dev. Sts bit0", ""));
           
            // Byte 0x19 is the last byte added, so the table ends at position 0x19 × 8 + 7 = 207,
            // the 208th row.
            ConfigData.Add(new Infrastructure.CondensedStatus(0x19, 0x01, StatusMap.NotDefined, 0, 0, Use.NotUsed, "Reserved", "Dev. Sts bit0", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x19, 0x02, StatusMap.NotDefined, 0, 0, Use.NotUsed, "Reserved", "Dev. Sts bit0", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x19, 0x04, StatusMap.NotDefined, 0, 0, Use.NotUsed, "Reserved", "Dev. Sts bit0", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x19, 0x08, StatusMap.NotDefined, 0, 0, Use.NotUsed, "Reserved", "Dev. Sts bit0", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x19, 0x10, StatusMap.NotDefined, 0, 0, Use.NotUsed, "Reserved", "Dev. Sts bit0", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x19, 0x20, StatusMap.NotDefined, 0, 0, Use.NotUsed, "Reserved", "Dev. Sts bit0", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x19, 0x40, StatusMap.NotDefined, 0, 0, Use.NotUsed, "Reserved", "Dev. Sts bit0", ""));
            ConfigData.Add(new Infrastructure.CondensedStatus(0x19, 0x80, StatusMap.NotDefined, 0, 0, Use.NotUsed, "Reserved", "Dev. Sts bit0", ""));
        } 

        /// <summary>
        /// Exposes the single collection the constructor built. There is no setter, but callers can
        /// still add, remove or edit rows. CollectionChanged handlers they attach fire only for
        /// such later changes, because the constructor's adds finish before anyone can subscribe.
        /// </summary>
        public ObservableCollection<Infrastructure.CondensedStatus> ConfigData
        {
            get{return configData;}
        }

        /// <summary>
        /// Returns the live dictionary, not a copy, so a caller's changes are seen by every other
        /// user of this model.
        /// </summary>
        public Dictionary<string, string> VariableList
        {
            get { return variableList; } 
            // Replaces the whole dictionary and drops the four entries from CreateVariableList.
            // Assigning null makes the getter return null.
            set { variableList = value; }
        }
       
        /// <summary>
        /// Shares the same rules as VariableList: the getter hands out the live object, and the
        /// setter swaps it out entirely, null included.
        /// </summary>
        public Dictionary<string, string> PreReadVariableList
        {
            get { return preReadVariableList; }
            set { preReadVariableList = value; }
        }
        
        /// <summary>
        /// Wraps the field that starts null. Nothing in this class fills or reads it, so its
        /// content is whatever the last caller assigned.
        /// </summary>
        public List<ICommunicationData> CommDataList
        {
            get { return commDataList; }
            set { commDataList = value; }
        }
        
        /// <summary>
        /// Returns the same setting object whose two flags the constructor cleared, so callers can
        /// change its flags in place without using the setter.
        /// </summary>
        public CondensedStatusCommunicationSetting CommunicationSetting
        {
            get { return communicationSetting; }
            // Assigning a new setting replaces the object the constructor configured, and the two
            // false values do not carry over.
            set { communicationSetting = value; }
        }       


        /// <summary>
        /// Adds four entries to each dictionary with Dictionary.Add, which throws ArgumentException
        /// on a repeated key. It depends on both dictionaries being the empty ones from the field
        /// initializers, which holds because only the constructor calls it, before any setter can
        /// run.
        /// </summary>
        private void CreateVariableList()
        {
            // Each key names a digital value and maps to the matching PROCESS_VAR_ name. Only mass
            // flow, volume flow, density and temperature are covered, not other quantities that
            // have alarms in the table, such as pressure.
            variableList.Add("mass_flow_digital_value", "PROCESS_VAR_mass_flow");
            variableList.Add("volume_flow_digital_value", "PROCESS_VAR_vol_flow");
            variableList.Add("density_digital_value", "PROCESS_VAR_density");
            variableList.Add("temperature_digital_value", "PROCESS_VAR_temperature");

            // The unit keys follow more than one pattern (mass_flow_units beside
            // volume_flow_digital_unit and the others). The default comparer matches exactly, so
            // each key must be used as written.
            preReadVariableList.Add("mass_flow_units", "MASS_FLOW_unit");
            preReadVariableList.Add("volume_flow_digital_unit", "VOLUME_FLOW_unit");
            preReadVariableList.Add("density_digital_unit", "DENSITY_unit");
            preReadVariableList.Add("temperature_digital_unit", "TEMPERATURE_unit");
        }

    }

}
