/*
 * Builds a fixed, in-memory table of status definitions and exposes it as an observable
 * collection. CreateConfigData discards any previous table and appends 202 rows, sorted by the
 * first constructor argument (0x0 through 0x19) and, within each value, by the second argument,
 * which is always a single-bit mask from 0x1 to 0x80. Each row also carries a StatusMap value, two
 * more numbers, a Use flag and three strings, the last of which is always empty. ConfigData hands
 * back whichever collection the last CreateConfigData call built, so it is null until that method
 * has run once.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Welbetor.Dtm.CondensedStatus.Infrastructure
{
    /// <summary>
    /// Holds no state but the one collection field. The class declares no change-notification
    /// interface, so replacing the collection is not announced to anything bound to ConfigData; a
    /// consumer must read the property again after each rebuild.
    /// </summary>
    public class DefaultCondensedStatusTable
    {
        /// <summary>
        /// Backing store for ConfigData. It stays null until CreateConfigData runs, and each call
        /// points it at a brand-new collection rather than clearing the old one.
        /// </summary>
        ObservableCollection<CondensedStatus> configData;
        /// <summary>
        /// Rebuilds the whole table from literals on every call; nothing here reads external input,
        /// so repeated calls yield equal content in the same order. Because a fresh collection is
        /// created first, any handler subscribed to the previous collection's CollectionChanged
        /// event never sees these Add calls, and code still holding the old reference keeps the old
        /// rows.
        /// </summary>
        public void CreateConfigData()
        {
            // Assigning the field before the first Add is required: every Add below goes through
            // the ConfigData getter, which would return null and throw on the first call without
            // this line.
            configData = new ObservableCollection<CondensedStatus>();
            // Row layout used throughout: first argument groups rows, second is the single-bit
            // mask inside that group, then StatusMap, two numeric values, Use, and three strings.
            // Group 0x0 has only six rows (masks 0x10 and 0x40 are absent), so counting rows per
            // group is not a constant eight here. The decimal 0 and 1 here equal the 0x0 and 0x1
            // written on later rows.
            ConfigData.Add(new CondensedStatus(0, 1, StatusMap.S, 0, 0, Use.Used, "Primary variable Out of Limits", "", ""));
            ConfigData.Add(new CondensedStatus(0x0, 0x2, StatusMap.S, 0x0, 0x0, Use.Used, "Non-Primary variable Out of Limits", "", ""));
            ConfigData.Add(new CondensedStatus(0x0, 0x4, StatusMap.S, 0x0, 0x0, Use.Used, "Loop Current Saturated", "", ""));
            // From here through the end of group 0x0 the StatusMap is NoEffect; masks jump from
            // 0x8 to 0x20 and from 0x20 to 0x80, which is where the two absent bits fall.
            ConfigData.Add(new CondensedStatus(0x0, 0x8, StatusMap.NoEffect, 0x0, 0x0, Use.Used, "Loop Current Fixed", "", ""));
            ConfigData.Add(new CondensedStatus(0x0, 0x20, StatusMap.NoEffect, 0x0, 0x0, Use.Used, "Cold Start", "", ""));
            ConfigData.Add(new CondensedStatus(0x0, 0x80, StatusMap.NoEffect, 0x0, 0x0, Use.Used, "Device Malfunction", "", ""));
            // Group 0x1 is the first full set of eight masks and the only group whose second
            // string names a distinct bit per row. Every row in it passes 0x0 and 0x80 as the two
            // numeric values; with the six rows of group 0x0 before it, it occupies indices 6 to
            // 13.
            ConfigData.Add(new CondensedStatus(0x1, 0x1, StatusMap.F, 0x0, 0x80, Use.Used, "101:Frequency failure", "Dev. Spec. Sts0 bit0", ""));
            ConfigData.Add(new CondensedStatus(0x1, 0x2, StatusMap.F, 0x0, 0x80, Use.Used, "102:Signal failure", "Dev. Spec. Sts0 bit1", ""));
            ConfigData.Add(new CondensedStatus(0x1, 0x4, StatusMap.F, 0x0, 0x80, Use.Used, "103:Pick up 1 short", "Dev. Spec. Sts0 bit2", ""));
            ConfigData.Add(new CondensedStatus(0x1, 0x8, StatusMap.F, 0x0, 0x80, Use.Used, "104:Pick up 1 or driver circuit failure", "Dev. Spec. Sts0 bit3", ""));
            // The numeric prefix in the description does not follow the mask order here: mask 0x10
            // carries 106 and mask 0x20 carries 105, so anything sorting or keying on that text
            // gets a different order from the collection order.
            ConfigData.Add(new CondensedStatus(0x1, 0x10, StatusMap.F, 0x0, 0x80, Use.Used, "106:Pick up 2 circuit failure", "Dev. Spec. Sts0 bit4", ""));
            ConfigData.Add(new CondensedStatus(0x1, 0x20, StatusMap.F, 0x0, 0x80, Use.Used, "105:Pick up 2 short", "Dev. Spec. Sts0 bit5", ""));
            ConfigData.Add(new CondensedStatus(0x1, 0x40, StatusMap.F, 0x0, 0x80, Use.Used, "107:Temperature range violation", "Dev. Spec. Sts0 bit6", ""));
            ConfigData.Add(new CondensedStatus(0x1, 0x80, StatusMap.F, 0x0, 0x80, Use.Used, "108:Temperature sensor failure", "Dev. Spec. Sts0 bit7", ""));
            // Group 0x2 mixes two failure rows that keep the 0x0/0x80 pair with one row that
            // switches to 0x9/0x40, followed by five Reserved rows; from this group on, the second
            // string is the same literal on almost every row.
            ConfigData.Add(new CondensedStatus(0x2, 0x1, StatusMap.F, 0x0, 0x80, Use.Used, "109:Tube leakage detection", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x2, 0x2, StatusMap.F, 0x0, 0x80, Use.Used, "110:Driver circuit open", "Dev. Sts bit0", ""));
            // First row with a nonzero fourth argument. The pair 0x9/0x40 recurs on most of group
            // 0x3 below.
            ConfigData.Add(new CondensedStatus(0x2, 0x4, StatusMap.F, 0x9, 0x40, Use.Used, "121,22:Main board failure", "Dev. Sts bit0", ""));
            // Reserved rows use StatusMap.Reserved together with Use.NotUsed, so a consumer
            // filtering on Use drops all five masks 0x8 to 0x80 of this group.
            ConfigData.Add(new CondensedStatus(0x2, 0x8, StatusMap.Reserved, 0x0, 0x0, Use.NotUsed, "Reserved", "", ""));
            ConfigData.Add(new CondensedStatus(0x2, 0x10, StatusMap.Reserved, 0x0, 0x0, Use.NotUsed, "Reserved", "", ""));
            ConfigData.Add(new CondensedStatus(0x2, 0x20, StatusMap.Reserved, 0x0, 0x0, Use.NotUsed, "Reserved", "", ""));
            ConfigData.Add(new CondensedStatus(0x2, 0x40, StatusMap.Reserved, 0x0, 0x0, Use.NotUsed, "Reserved", "", ""));
            ConfigData.Add(new CondensedStatus(0x2, 0x80, StatusMap.Reserved, 0x0, 0x0, Use.NotUsed, "Reserved", "", ""));
            // Group 0x3 starts at index 22, since groups 0x0, 0x1 and 0x2 contribute 6 + 8 + 8
            // rows. This first row is F but keeps both numeric values at zero, unlike the seven
            // rows after it.
            ConfigData.Add(new CondensedStatus(0x3, 0x1, StatusMap.F, 0x0, 0x0, Use.Used, "123:Parameter restore incomplete", "Dev. Sts bit0", ""));
            // Worked lookup: group 0x3, mask 0x2 lands at index 23 (22 for the group start plus
            // one for the second mask), which is this row with the 0x9/0x40 pair.
            ConfigData.Add(new CondensedStatus(0x3, 0x2, StatusMap.F, 0x9, 0x40, Use.Used, "124,25:Sensor board failure", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x3, 0x4, StatusMap.F, 0x9, 0x40, Use.Used, "126:Sensor communication error", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x3, 0x8, StatusMap.F, 0x9, 0x40, Use.Used, "127-29:Option board failure", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x3, 0x10, StatusMap.F, 0x9, 0x40, Use.Used, "130-32:Indicator board failure", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x3, 0x20, StatusMap.F, 0x9, 0x40, Use.Used, "133:Indicator board mismatch", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x3, 0x40, StatusMap.F, 0x9, 0x40, Use.Used, "134:Indicator communication error", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x3, 0x80, StatusMap.F, 0x9, 0x40, Use.Used, "135:microSD failure", "Dev. Sts bit0", ""));
            // Group 0x4 uses StatusMap.M for its five named rows and zero for both numeric values.
            ConfigData.Add(new CondensedStatus(0x4, 0x1, StatusMap.M, 0x0, 0x0, Use.Used, "201:Slug detection", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x4, 0x2, StatusMap.M, 0x0, 0x0, Use.Used, "202:Empty pipe detection", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x4, 0x4, StatusMap.M, 0x0, 0x0, Use.Used, "203:Corrosion detection", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x4, 0x8, StatusMap.M, 0x0, 0x0, Use.Used, "204-06:Autozero failure", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x4, 0x10, StatusMap.M, 0x0, 0x0, Use.Used, "207-09:Batch failure", "Dev. Sts bit0", ""));
            // Unlike the Reserved rows of group 0x2, these three carry a non-empty second string;
            // the StatusMap and Use values are the same Reserved/NotUsed pairing.
            ConfigData.Add(new CondensedStatus(0x4, 0x20, StatusMap.Reserved, 0x0, 0x0, Use.NotUsed, "Reserved", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x4, 0x40, StatusMap.Reserved, 0x0, 0x0, Use.NotUsed, "Reserved", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x4, 0x80, StatusMap.Reserved, 0x0, 0x0, Use.NotUsed, "Reserved", "Dev. Sts bit0", ""));
            // Groups 0x5 and 0x6 hold fifteen named alarm rows, all NoEffect with both numeric
            // values zero and Use.Used.
            ConfigData.Add(new CondensedStatus(0x5, 0x1, StatusMap.NoEffect, 0x0, 0x0, Use.Used, "221:Analog input failure", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x5, 0x2, StatusMap.NoEffect, 0x0, 0x0, Use.Used, "222:Mass flow HH/LL alarm", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x5, 0x4, StatusMap.NoEffect, 0x0, 0x0, Use.Used, "223:Density HH/LL alarm", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x5, 0x8, StatusMap.NoEffect, 0x0, 0x0, Use.Used, "224:Temperature HH/LL alarm", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x5, 0x10, StatusMap.NoEffect, 0x0, 0x0, Use.Used, "225:Pressure HH/LL alarm", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x5, 0x20, StatusMap.NoEffect, 0x0, 0x0, Use.Used, "226:Volume flow HH/LL alarm", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x5, 0x40, StatusMap.NoEffect, 0x0, 0x0, Use.Used, "227:Corrected volume flow HH/LL alarm", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x5, 0x80, StatusMap.NoEffect, 0x0, 0x0, Use.Used, "228:Concentration HH/LL alarm", "Dev. Sts bit0", ""));
            // Group 0x6 continues the alarm numbering from group 0x5 without a gap: 228 ends group
            // 0x5 and 229 opens this one.
            ConfigData.Add(new CondensedStatus(0x6, 0x1, StatusMap.NoEffect, 0x0, 0x0, Use.Used, "229:Net mass flow 1 HH/LL alarm", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x6, 0x2, StatusMap.NoEffect, 0x0, 0x0, Use.Used, "230:Net mass flow 2 HH/LL alarm", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x6, 0x4, StatusMap.NoEffect, 0x0, 0x0, Use.Used, "231:Net volume flow 1 HH/LL alarm", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x6, 0x8, StatusMap.NoEffect, 0x0, 0x0, Use.Used, "232:Net volume flow 2 HH/LL alarm", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x6, 0x10, StatusMap.NoEffect, 0x0, 0x0, Use.Used, "233:Corrected net volume flow HH/LL alarm", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x6, 0x20, StatusMap.NoEffect, 0x0, 0x0, Use.Used, "234:Relative density HH/LL alarm", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x6, 0x40, StatusMap.NoEffect, 0x0, 0x0, Use.Used, "235:Reference density HH/LL alarm", "Dev. Sts bit0", ""));
            // Only the top mask of group 0x6 is Reserved, so group 0x6 ends at index 57.
            ConfigData.Add(new CondensedStatus(0x6, 0x80, StatusMap.Reserved, 0x0, 0x0, Use.NotUsed, "Reserved", "Dev. Sts bit0", ""));
            // Group 0x7 has only four rows (masks 0x2, 0x4, 0x40, 0x80); masks 0x1, 0x8, 0x10 and
            // 0x20 are absent. With group 0x0 short as well, the index of a row cannot be computed
            // as eight times the group value plus the bit position.
            ConfigData.Add(new CondensedStatus(0x7, 0x2, StatusMap.S, 0x0, 0x0, Use.Used, "Device Variable Alert", "Dev. Sts bit0", ""));
            // The StatusMap here is F, yet Use is NotUsed, so a filter on Use removes this row
            // even though its category is set.
            ConfigData.Add(new CondensedStatus(0x7, 0x4, StatusMap.F, 0x0, 0x0, Use.NotUsed, "Critical Power Failure", "Dev. Sts bit0", ""));
            // NotDefined rows carry an empty description; any display that shows the first string
            // renders a blank label for them.
            ConfigData.Add(new CondensedStatus(0x7, 0x40, StatusMap.NotDefined, 0x0, 0x0, Use.NotUsed, "", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x7, 0x80, StatusMap.NotDefined, 0x0, 0x0, Use.NotUsed, "", "Dev. Sts bit0", ""));
            // Group 0x8 starts at index 58, which is 6 + 8 × 6 + 4. For any group g from 0x8 to
            // 0x19 the first row sits at 58 + 8 × (g − 8); for example g = 0x19 gives 194, and the
            // last row of the table lands at 201.
            ConfigData.Add(new CondensedStatus(0x8, 0x1, StatusMap.NotDefined, 0x0, 0x0, Use.NotUsed, "", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x8, 0x2, StatusMap.NotDefined, 0x0, 0x0, Use.NotUsed, "", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x8, 0x4, StatusMap.NotDefined, 0x0, 0x0, Use.NotUsed, "", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x8, 0x8, StatusMap.NotDefined, 0x0, 0x0, Use.NotUsed, "", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x8, 0x10, StatusMap.NotDefined, 0x0, 0x0, Use.NotUsed, "", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x8, 0x20, StatusMap.NotDefined, 0x0, 0x0, Use.NotUsed, "", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x8, 0x40, StatusMap.NotDefined, 0x0, 0x0, Use.NotUsed, "", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x8, 0x80, StatusMap.NotDefined, 0x0, 0x0, Use.NotUsed, "", "Dev. Sts bit0", ""));
            // Group 0x9 mixes C, F, S and NoEffect rows. The three F rows at masks 0x2, 0x4 and
            // 0x40 carry the 0x0/0x80 pair; every other row in the group has zero for both.
            ConfigData.Add(new CondensedStatus(0x9, 0x1, StatusMap.C, 0x0, 0x0, Use.Used, "Device Variable Simulation Active", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x9, 0x2, StatusMap.F, 0x0, 0x80, Use.Used, "Non-Volatile Memory Defect", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x9, 0x4, StatusMap.F, 0x0, 0x80, Use.Used, "Volatile Memory Defect", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x9, 0x8, StatusMap.F, 0x0, 0x0, Use.Used, "Watchdog Reset Executed", "Dev. Sts bit0", ""));
            // This S row is flagged NotUsed while the next S row, at mask 0x20, is Used, so the
            // two are handled differently by any Use-based filter.
            ConfigData.Add(new CondensedStatus(0x9, 0x10, StatusMap.S, 0x0, 0x0, Use.NotUsed, "Power Supply Conditions Out of Range", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x9, 0x20, StatusMap.S, 0x0, 0x0, Use.Used, "Environment Conditions Out of Range", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x9, 0x40, StatusMap.F, 0x0, 0x80, Use.Used, "Electronic Defect", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x9, 0x80, StatusMap.NoEffect, 0x0, 0x0, Use.Used, "Device Configuration Locked", "Dev. Sts bit0", ""));
            // Group 0xA has three named rows at the low masks, followed by five NotDefined rows
            // with empty descriptions.
            ConfigData.Add(new CondensedStatus(0xA, 0x1, StatusMap.NoEffect, 0x0, 0x0, Use.Used, "Status Simulation Active", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0xA, 0x2, StatusMap.C, 0x0, 0x0, Use.Used, "Discrete Variable Simulation Active", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0xA, 0x4, StatusMap.NoEffect, 0x0, 0x0, Use.Used, "Event Notification Overflow", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0xA, 0x8, StatusMap.NotDefined, 0x0, 0x0, Use.NotUsed, "", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0xA, 0x10, StatusMap.NotDefined, 0x0, 0x0, Use.NotUsed, "", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0xA, 0x20, StatusMap.NotDefined, 0x0, 0x0, Use.NotUsed, "", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0xA, 0x40, StatusMap.NotDefined, 0x0, 0x0, Use.NotUsed, "", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0xA, 0x80, StatusMap.NotDefined, 0x0, 0x0, Use.NotUsed, "", "Dev. Sts bit0", ""));
            // Group 0xB reuses the descriptions "Analog Channel 1" to "Analog Channel 4", which
            // appear again in group 0xE. A lookup by description text alone therefore finds two
            // rows for each, and only the group value and StatusMap tell them apart.
            ConfigData.Add(new CondensedStatus(0xB, 0x1, StatusMap.S, 0x0, 0x0, Use.NotUsed, "Analog Channel 1", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0xB, 0x2, StatusMap.S, 0x0, 0x0, Use.NotUsed, "Analog Channel 2", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0xB, 0x4, StatusMap.S, 0x0, 0x0, Use.NotUsed, "Analog Channel 3", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0xB, 0x8, StatusMap.S, 0x0, 0x0, Use.NotUsed, "Analog Channel 4", "Dev. Sts bit0", ""));
            // These four rows are NotDefined but, unlike other NotDefined rows above, they carry a
            // non-empty description.
            ConfigData.Add(new CondensedStatus(0xB, 0x10, StatusMap.NotDefined, 0x0, 0x0, Use.NotUsed, "Analog ch sat1 bit4", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0xB, 0x20, StatusMap.NotDefined, 0x0, 0x0, Use.NotUsed, "Analog ch sat1 bit5", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0xB, 0x40, StatusMap.NotDefined, 0x0, 0x0, Use.NotUsed, "Analog ch sat1 bit6", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0xB, 0x80, StatusMap.NotDefined, 0x0, 0x0, Use.NotUsed, "Analog ch sat1 bit7", "Dev. Sts bit0", ""));
            // Every row in group 0xC is NotUsed except Stale Data Notice at mask 0x10.
            ConfigData.Add(new CondensedStatus(0xC, 0x1, StatusMap.NoEffect, 0x0, 0x0, Use.NotUsed, "Sub-Device List Changed", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0xC, 0x2, StatusMap.M, 0x0, 0x0, Use.NotUsed, "Duplicate Master Detected", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0xC, 0x4, StatusMap.M, 0x0, 0x0, Use.NotUsed, "Sub-Device Mismatch", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0xC, 0x8, StatusMap.NoEffect, 0x0, 0x0, Use.NotUsed, "Sub-Device with Duplicate IDs Found", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0xC, 0x10, StatusMap.S, 0x0, 0x0, Use.Used, "Stale Data Notice", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0xC, 0x20, StatusMap.NotDefined, 0x0, 0x0, Use.NotUsed, "", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0xC, 0x40, StatusMap.NotDefined, 0x0, 0x0, Use.NotUsed, "", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0xC, 0x80, StatusMap.NotDefined, 0x0, 0x0, Use.NotUsed, "", "Dev. Sts bit0", ""));
            // Every row in group 0xD is flagged NotUsed, including the F row at mask 0x10.
            ConfigData.Add(new CondensedStatus(0xD, 0x1, StatusMap.M, 0x0, 0x0, Use.NotUsed, "Capacity Denied", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0xD, 0x2, StatusMap.Reserved, 0x0, 0x0, Use.NotUsed, "Reserved", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0xD, 0x4, StatusMap.NoEffect, 0x0, 0x0, Use.NotUsed, "Bandwidth allocation pending", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0xD, 0x8, StatusMap.NoEffect, 0x0, 0x0, Use.NotUsed, "Block Transfer Pending", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0xD, 0x10, StatusMap.F, 0x0, 0x0, Use.NotUsed, "Radio Failure", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0xD, 0x20, StatusMap.NotDefined, 0x0, 0x0, Use.NotUsed, "", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0xD, 0x40, StatusMap.NotDefined, 0x0, 0x0, Use.NotUsed, "", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0xD, 0x80, StatusMap.NotDefined, 0x0, 0x0, Use.NotUsed, "", "Dev. Sts bit0", ""));
            // Second set of rows with the "Analog Channel" descriptions; this set uses StatusMap.C
            // where group 0xB used S.
            ConfigData.Add(new CondensedStatus(0xE, 0x1, StatusMap.C, 0x0, 0x0, Use.NotUsed, "Analog Channel 1", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0xE, 0x2, StatusMap.C, 0x0, 0x0, Use.NotUsed, "Analog Channel 2", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0xE, 0x4, StatusMap.C, 0x0, 0x0, Use.NotUsed, "Analog Channel 3", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0xE, 0x8, StatusMap.C, 0x0, 0x0, Use.NotUsed, "Analog Channel 4", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0xE, 0x10, StatusMap.NotDefined, 0x0, 0x0, Use.NotUsed, "", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0xE, 0x20, StatusMap.NotDefined, 0x0, 0x0, Use.NotUsed, "", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0xE, 0x40, StatusMap.NotDefined, 0x0, 0x0, Use.NotUsed, "", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0xE, 0x80, StatusMap.NotDefined, 0x0, 0x0, Use.NotUsed, "", "Dev. Sts bit0", ""));
            // Group 0xF opens with two Reserved/NotUsed rows; its remaining six rows are Used and
            // NoEffect.
            ConfigData.Add(new CondensedStatus(0xF, 0x1, StatusMap.Reserved, 0x0, 0x0, Use.NotUsed, "Reserved", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0xF, 0x2, StatusMap.Reserved, 0x0, 0x0, Use.NotUsed, "Reserved", "Dev. Sts bit0", ""));
            // The six totalizer rows at masks 0x4 through 0x80 number 241 to 246 in step with the
            // masks.
            ConfigData.Add(new CondensedStatus(0xF, 0x4, StatusMap.NoEffect, 0x0, 0x0, Use.Used, "241:Totalizer 1 threshold exceeded", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0xF, 0x8, StatusMap.NoEffect, 0x0, 0x0, Use.Used, "242:Totalizer 2 threshold exceeded", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0xF, 0x10, StatusMap.NoEffect, 0x0, 0x0, Use.Used, "243:Totalizer 3 threshold exceeded", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0xF, 0x20, StatusMap.NoEffect, 0x0, 0x0, Use.Used, "244:Totalizer 4 threshold exceeded", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0xF, 0x40, StatusMap.NoEffect, 0x0, 0x0, Use.Used, "245:Totalizer 5 threshold exceeded", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0xF, 0x80, StatusMap.NoEffect, 0x0, 0x0, Use.Used, "246:Totalizer 6 threshold exceeded", "Dev. Sts bit0", ""));
            // Groups 0x10 and 0x11 hold configuration-error rows, all StatusMap.C with both
            // numeric values zero.
            ConfigData.Add(new CondensedStatus(0x10, 0x1, StatusMap.C, 0x0, 0x0, Use.Used, "301-19:Process variable configuration error", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x10, 0x2, StatusMap.C, 0x0, 0x0, Use.Used, "321:Analog output 1 configuration error", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x10, 0x4, StatusMap.C, 0x0, 0x0, Use.Used, "322:Analog output 2 configuration error", "Dev. Sts bit0", ""));
            // This row's description contains extra text after the sentence, so any code splitting
            // descriptions on the first period or colon gets more than one trailing part here.
            ConfigData.Add(new CondensedStatus(0x10, 0x8, StatusMap.C, 0x0, 0x0, Use.Used, "323-25:Pulse/Status output 1 configuration error. Spec. Sts15 bit3", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x10, 0x10, StatusMap.C, 0x0, 0x0, Use.Used, "326-29:Pulse/Status output 2 configuration error", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x10, 0x20, StatusMap.C, 0x0, 0x0, Use.Used, "330:Double pulse configuration error", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x10, 0x40, StatusMap.C, 0x0, 0x0, Use.Used, "331:Status output 3 configuration error", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x10, 0x80, StatusMap.C, 0x0, 0x0, Use.Used, "332:Status input configuration error", "Dev. Sts bit0", ""));
            // Group 0x11 has three Reserved/NotUsed rows, at masks 0x2, 0x40 and 0x80; the numeric
            // prefixes of the named rows skip from 333 to 335 around the first of them.
            ConfigData.Add(new CondensedStatus(0x11, 0x1, StatusMap.C, 0x0, 0x0, Use.Used, "333:Analog input configuration error", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x11, 0x2, StatusMap.Reserved, 0x0, 0x0, Use.NotUsed, "Reserved", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x11, 0x4, StatusMap.C, 0x0, 0x0, Use.Used, "335-40:Totalizer configuration error", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x11, 0x8, StatusMap.C, 0x0, 0x0, Use.Used, "341:Batch configuration error", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x11, 0x10, StatusMap.C, 0x0, 0x0, Use.Used, "342:Data logging not started", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x11, 0x20, StatusMap.C, 0x0, 0x0, Use.Used, "343:Option function mismatch", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x11, 0x40, StatusMap.Reserved, 0x0, 0x0, Use.NotUsed, "Reserved", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x11, 0x80, StatusMap.Reserved, 0x0, 0x0, Use.NotUsed, "Reserved", "Dev. Sts bit0", ""));
            // Groups 0x12 and 0x13 are mostly StatusMap.C. This first row carries 0x0/0x8 as its
            // numeric values, unlike the zero pair on masks 0x2 through 0x40 of this group.
            ConfigData.Add(new CondensedStatus(0x12, 0x1, StatusMap.C, 0x0, 0x8, Use.Used, "701:Analog output 1 fixed", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x12, 0x2, StatusMap.C, 0x0, 0x0, Use.Used, "702:Analog output 2 fixed", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x12, 0x4, StatusMap.C, 0x0, 0x0, Use.Used, "703:Density fixed", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x12, 0x8, StatusMap.C, 0x0, 0x0, Use.Used, "704:Temperature fixed", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x12, 0x10, StatusMap.C, 0x0, 0x0, Use.Used, "705:Pressure fixed", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x12, 0x20, StatusMap.C, 0x0, 0x0, Use.Used, "706:Reference density fixed", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x12, 0x40, StatusMap.C, 0x0, 0x0, Use.Used, "707:Calorific value fixed", "Dev. Sts bit0", ""));
            // This row and the first row of group 0x13 share the 0x9/0x1 pair, so the same pair
            // spans a group boundary.
            ConfigData.Add(new CondensedStatus(0x12, 0x80, StatusMap.C, 0x9, 0x1, Use.Used, "708:Process variable simulation", "Dev. Sts bit0", ""));
            // Group 0x13 has three Reserved/NotUsed rows in the middle (masks 0x8 to 0x20); the
            // named rows skip from 711 to 715 around them.
            ConfigData.Add(new CondensedStatus(0x13, 0x1, StatusMap.C, 0x9, 0x1, Use.Used, "709:Analog output simulation", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x13, 0x2, StatusMap.C, 0x0, 0x0, Use.Used, "710:Pulse output simulation", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x13, 0x4, StatusMap.C, 0x0, 0x0, Use.Used, "711:Status output simulation", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x13, 0x8, StatusMap.Reserved, 0x0, 0x0, Use.NotUsed, "Reserved", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x13, 0x10, StatusMap.Reserved, 0x0, 0x0, Use.NotUsed, "Reserved", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x13, 0x20, StatusMap.Reserved, 0x0, 0x0, Use.NotUsed, "Reserved", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x13, 0x40, StatusMap.C, 0x0, 0x0, Use.Used, "715:Process variable trimming", "Dev. Sts bit0", ""));
            // The top mask of group 0x13 switches to StatusMap.S and carries 0x0/0x4, unlike the S
            // rows that follow in group 0x14, which keep both numeric values at zero.
            ConfigData.Add(new CondensedStatus(0x13, 0x80, StatusMap.S, 0x0, 0x4, Use.Used, "716:Analog output 1 saturated", "Dev. Sts bit0", ""));
            // Group 0x14 mixes four S rows, one C row at mask 0x10 and three NoEffect rows at the
            // top masks.
            ConfigData.Add(new CondensedStatus(0x14, 0x1, StatusMap.S, 0x0, 0x0, Use.Used, "717:Analog output 2 saturated", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x14, 0x2, StatusMap.S, 0x0, 0x0, Use.Used, "718:Pulse output 1 saturated", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x14, 0x4, StatusMap.S, 0x0, 0x0, Use.Used, "719:Pulse output 2 saturated", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x14, 0x8, StatusMap.S, 0x0, 0x0, Use.Used, "720:Double pulse output saturated", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x14, 0x10, StatusMap.C, 0x0, 0x0, Use.Used, "721:Autozero running", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x14, 0x20, StatusMap.NoEffect, 0x0, 0x0, Use.Used, "722:Tube integrity diagnostics execution error", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x14, 0x40, StatusMap.NoEffect, 0x0, 0x0, Use.Used, "723:Date/Time not set", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x14, 0x80, StatusMap.NoEffect, 0x0, 0x0, Use.Used, "724:Display over warning", "Dev. Sts bit0", ""));
            // Group 0x15 runs through NoEffect, S, four M rows, C and NoEffect. Two descriptions
            // in this group, at masks 0x2 and 0x8, end with a trailing space, so exact string
            // comparisons must include it.
            ConfigData.Add(new CondensedStatus(0x15, 0x1, StatusMap.NoEffect, 0x0, 0x0, Use.Used, "725:microSD card size warning", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x15, 0x2, StatusMap.S, 0x0, 0x0, Use.Used, "726:microSD card mismatch ", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x15, 0x4, StatusMap.M, 0x0, 0x0, Use.Used, "727:microSD card data not saved", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x15, 0x8, StatusMap.M, 0x0, 0x0, Use.Used, "728:microSD card removal procedure error ", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x15, 0x10, StatusMap.M, 0x0, 0x0, Use.Used, "729:Parameter backup incomplete", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x15, 0x20, StatusMap.M, 0x0, 0x0, Use.Used, "730:Parameter restore running", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x15, 0x40, StatusMap.C, 0x0, 0x0, Use.Used, "731:Maintenance mode running", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x15, 0x80, StatusMap.NoEffect, 0x0, 0x0, Use.Used, "732:Batch progress indication", "Dev. Sts bit0", ""));
            // All eight rows of group 0x16 use StatusMap.Reserved but pass Use.Used, so unlike the
            // Reserved rows of earlier groups they pass a filter on Use.
            ConfigData.Add(new CondensedStatus(0x16, 0x1, StatusMap.Reserved, 0x0, 0x0, Use.Used, "Reserved", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x16, 0x2, StatusMap.Reserved, 0x0, 0x0, Use.Used, "Reserved", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x16, 0x4, StatusMap.Reserved, 0x0, 0x0, Use.Used, "Reserved", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x16, 0x8, StatusMap.Reserved, 0x0, 0x0, Use.Used, "Reserved", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x16, 0x10, StatusMap.Reserved, 0x0, 0x0, Use.Used, "Reserved", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x16, 0x20, StatusMap.Reserved, 0x0, 0x0, Use.Used, "Reserved", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x16, 0x40, StatusMap.Reserved, 0x0, 0x0, Use.Used, "Reserved", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x16, 0x80, StatusMap.Reserved, 0x0, 0x0, Use.Used, "Reserved", "Dev. Sts bit0", ""));
            // Group 0x17 is all NoEffect and Used. Only this first row carries a nonzero pair,
            // 0x9/0x80; the other seven rows have zero for both values.
            ConfigData.Add(new CondensedStatus(0x17, 0x1, StatusMap.NoEffect, 0x9, 0x80, Use.Used, "901:Device configuration locked", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x17, 0x2, StatusMap.NoEffect, 0x0, 0x0, Use.Used, "902:Device configuration not locked", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x17, 0x4, StatusMap.NoEffect, 0x0, 0x0, Use.Used, "903:Parameter backup running", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x17, 0x8, StatusMap.NoEffect, 0x0, 0x0, Use.Used, "904:Data logging running", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x17, 0x10, StatusMap.NoEffect, 0x0, 0x0, Use.Used, "905:Tube integrity diagnostics running", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x17, 0x20, StatusMap.NoEffect, 0x0, 0x0, Use.Used, "906:Batch running", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x17, 0x40, StatusMap.NoEffect, 0x0, 0x0, Use.Used, "907:Batch hold", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x17, 0x80, StatusMap.NoEffect, 0x0, 0x0, Use.Used, "908:SIL mode active", "Dev. Sts bit0", ""));
            // Groups 0x18 and 0x19 are sixteen NotDefined rows with empty descriptions, all
            // passing Use.Used, so a Use-based filter keeps them with blank labels.
            ConfigData.Add(new CondensedStatus(0x18, 0x1, StatusMap.NotDefined, 0x0, 0x0, Use.Used, "", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x18, 0x2, StatusMap.NotDefined, 0x0, 0x0, Use.Used, "", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x18, 0x4, StatusMap.NotDefined, 0x0, 0x0, Use.Used, "", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x18, 0x8, StatusMap.NotDefined, 0x0, 0x0, Use.Used, "", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x18, 0x10, StatusMap.NotDefined, 0x0, 0x0, Use.Used, "", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x18, 0x20, StatusMap.NotDefined, 0x0, 0x0, Use.Used, "", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x18, 0x40, StatusMap.NotDefined, 0x0, 0x0, Use.Used, "", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x18, 0x80, StatusMap.NotDefined, 0x0, 0x0, Use.Used, "", "Dev. Sts bit0", ""));
            // Group 0x19 is the highest group value in the table; a lookup for any higher group
            // value finds no row.
            ConfigData.Add(new CondensedStatus(0x19, 0x1, StatusMap.NotDefined, 0x0, 0x0, Use.Used, "", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x19, 0x2, StatusMap.NotDefined, 0x0, 0x0, Use.Used, "", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x19, 0x4, StatusMap.NotDefined, 0x0, 0x0, Use.Used, "", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x19, 0x8, StatusMap.NotDefined, 0x0, 0x0, Use.Used, "", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x19, 0x10, StatusMap.NotDefined, 0x0, 0x0, Use.Used, "", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x19, 0x20, StatusMap.NotDefined, 0x0, 0x0, Use.Used, "", "Dev. Sts bit0", ""));
            ConfigData.Add(new CondensedStatus(0x19, 0x40, StatusMap.NotDefined, 0x0, 0x0, Use.Used, "", "Dev. Sts bit0", ""));
            // Last row of the table, at index 201; the collection therefore holds 202 entries
            // after each rebuild.
            ConfigData.Add(new CondensedStatus(0x19, 0x80, StatusMap.NotDefined, 0x0, 0x0, Use.Used, "", "Dev. Sts bit0", ""));
        }

        /// <summary>
        /// Read-only access to the current collection. The setter is absent, so only
        /// CreateConfigData replaces the collection, though callers can still add or remove rows
        /// through the returned reference.
        /// </summary>
        public ObservableCollection<CondensedStatus> ConfigData
        {
            // Returns the field as is: null before the first CreateConfigData call, and after a
            // rebuild a different object from the one earlier callers were given.
            get { return configData; }
        }
    }
}
