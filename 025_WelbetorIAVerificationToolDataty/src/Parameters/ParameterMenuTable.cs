/*
 * Maps a parameter name to the path of menu names that leads to it in the device's online menu
 * tree, with the whole path held as one comma-joined string. GetTable builds the dictionary on its
 * first call and keeps it in the static table field, so later calls return that same instance.
 * GetMenuInfo is the lookup built on it, and it turns an unknown name into an empty string instead
 * of an exception. Keys are matched exactly and case-sensitively because the dictionary uses the
 * default string comparer. A name passed to GetMenuInfo, such as a constant from the parameter
 * name classes, must therefore be spelled exactly like its key.
 */
using System;
using System.Collections.Generic;

namespace Welbetor.IA.VerificationTool.Datatypes.Parameters
{
    /// <summary>
    /// Holds no instance state; its only state is the static table field, which every caller in the
    /// process shares.
    /// </summary>
    public static class ParameterMenuTable
    {
        /// <summary>
        /// <ParameterName, Menu Info>
        /// </summary>
        public static Dictionary<string,string> table;

        /// <summary>
        /// Returns the cached map, building it first when table is null. Because table is public, a
        /// dictionary assigned to it from outside is returned as it is, and none of the entries
        /// below are added. Assigning null makes the next call rebuild the full map.
        /// </summary>
        public static Dictionary<string, string> GetTable()
        {
            // This null check is the only guard, so the map is built once and each later call
            // costs one field read.
            if (table == null)
            {
                // Entries go into a local dictionary that is published to table only after the
                // last Add, so a failure part way leaves table null and the next call starts over.
                // Dictionary.Add throws ArgumentException on a repeated key, so every key here
                // must be distinct or the first call to GetTable fails.
                Dictionary<string, string> dic = new Dictionary<string, string>();
                // Each value lists menu names from the root 'Online' down to the item, separated
                // by commas. For example, 'Coil insulation threshold' gives Online > Diagnostic
                // root menu > Diagnosis > Coil insulation threshold > Result. Depth varies by
                // entry: 'Test release time' has four names and 'L avg' has seven, so a reader of
                // these strings must not assume a fixed count.
                dic.Add("Flow noise damping", "Online,Diagnostic root menu,Diagnosis,Flow　noise,Flow noise damping");
                dic.Add("Flow noise span", "Online,Diagnostic root menu,Diagnosis,Flow　noise,Flow noise span");
                dic.Add("Coil insulation threshold", "Online,Diagnostic root menu,Diagnosis,Coil insulation threshold,Result");
                dic.Add("IEX Compare", "Online,Diagnostic root menu,Diagnosis,Iex compare,Result");
                // Test menu entries. The key is the lookup name and the last menu name is the
                // item's label, and the two may differ: 'P1 test value' ends in 'pulse1' and 'AO1
                // test value' ends in 'AO1'.
                dic.Add("Test release time", "Online,Diagnostic root menu,Test,Release time");
                dic.Add("Test mode", "Online,Diagnostic root menu,Test,Test mode");
                dic.Add("AO1 test value", "Online,Diagnostic root menu,Test,Output test,AO1");
                dic.Add("P1 test value", "Online,Diagnostic root menu,Test,Output test,pulse1");
                dic.Add("AO2 test value", "Online,Diagnostic root menu,Test,Output test,AO2");
                dic.Add("P2 test value", "Online,Diagnostic root menu,Test,Output test,Pulse2");
                // Process variable entries. Key and final label differ in places: 'Velocity flow
                // unit' ends in 'Velocity unit' and 'Calorie Span' ends in 'Calorific flow span'.
                // Code that needs the menu label must read it from the value rather than reuse the
                // key.
                dic.Add("PV flow select", "Online,Device root menu,Detailed setup,Process variables,PV flow select");
                dic.Add("Velocity Check", "Online,Device root menu,Detailed setup,Process variables,Velocity check");
                dic.Add("Time unit", "Online,Device root menu,Detailed setup,Process variables,Time unit");
                dic.Add("Velocity flow unit", "Online,Device root menu,Detailed setup,Process variables,Velocity,Velocity unit");
                dic.Add("Velocity flow span", "Online,Device root menu,Detailed setup,Process variables,Velocity,Velocity span");
                dic.Add("Velocity flow damping AO/frequency", "Online,Device root menu,Detailed setup,Process variables,Velocity,Velocity damping AO/frequency,");
                dic.Add("Volume flow unit", "Online,Device root menu,Detailed setup,Process variables,Volume flow,Volume flow unit");
                dic.Add("Volume flow span", "Online,Device root menu,Detailed setup,Process variables,Volume flow,Volume flow span");
                dic.Add("Mass flow unit", "Online,Device root menu,Detailed setup,Process variables,Mass flow,Mass flow unit");
                dic.Add("Mass flow span", "Online,Device root menu,Detailed setup,Process variables,Mass flow,Mass flow span");
                dic.Add("Mass flow damping AO/frequency", "Online,Device root menu,Detailed setup,Process variables,Mass flow,Mass flow damping AO/frequency");
                dic.Add("Calorie Span", "Online,Device root menu,Detailed setup,Process variables,Calorie,Calorific flow span");
                // Sensor entries. 'Low MF' and 'Low MF(EDF)' are separate keys with separate
                // paths, and only the parenthesised suffix tells them apart in a lookup.
                dic.Add("Low MF", "Online,Device root menu,Detailed setup,Sensor,low MF");
                dic.Add("High MF", "Online,Device root menu,Detailed setup,Sensor,high MF");
                dic.Add("Low MF(EDF)", "Online,Device root menu,Detailed setup,Sensor,Low MF EDF");
                dic.Add("High MF(EDF)", "Online,Device root menu,Detailed setup,Sensor,High MF EDF");
                dic.Add("Select flow sensor", "Online,Device root menu,Detailed setup,Sensor,Flow sensor select");
                dic.Add("Measure mode", "Online,Device root menu,Detailed setup,Sensor,Measure mode");
                dic.Add("Nominal size unit", "Online,Device root menu,Detailed setup,Sensor,Nominal size unit");
                dic.Add("Nominal size", "Online,Device root menu,Detailed setup,Sensor,Nominal size");
                // Pulse/Status output entries. Output 2 has pulse select, width, rate unit and
                // rate value entries here, while output 1 has only its output mode.
                dic.Add("Pulse status output 1 mod", "Online,Device root menu,Detailed setup,Pulse/Status,Pulse/Status output 1,Output mode");
                dic.Add("Pulse status out 2 active pulse mode", "Online,Device root menu,Detailed setup,Pulse/Status,Pulse/Status output 2,Active pulse");
                dic.Add("Pulse status output 2 mod", "Online,Device root menu,Detailed setup,Pulse/Status,Pulse/Status output 2,Output mode");
                dic.Add("Pulse output 2 select", "Online,Device root menu,Detailed setup,Pulse/Status,Pulse/Status output 2,Pulse select");
                dic.Add("Pulse output 2 width", "Online,Device root menu,Detailed setup,Pulse/Status,Pulse/Status output 2,Fix width");
                dic.Add("Pulse output 2 rate unit", "Online,Device root menu,Detailed setup,Pulse/Status,Pulse/Status output 2,Rate unit");
                dic.Add("Pulse output 2 rate value", "Online,Device root menu,Detailed setup,Pulse/Status,Pulse/Status output 2,Rate value");
                // Analog output and input entries; the key 'AI value' resolves to the item
                // labelled 'AI Current'.
                dic.Add("AO2 select", "Online,Device root menu,Detailed setup,Analog output/input,Analog output 2,AO2 select");
                dic.Add("AI function", "Online,Device root menu,Detailed setup,Analog output/input,Analog input,AI function");
                dic.Add("AI value", "Online,Device root menu,Detailed setup,Analog output/input,Analog input,AI Current");
                // Order information entries for the transmitter and, under the 'Remote sensor'
                // prefix, for the remote sensor. Each group holds a basic model code, two suffix
                // configs and four options.
                dic.Add("Basic model code", "Online,Device root menu,Detailed setup,Device information,Order information,Basic model code");
                dic.Add("Suffix Config 1", "Online,Device root menu,Detailed setup,Device information,Order information,Suffix config 1");
                dic.Add("Suffix Config 2", "Online,Device root menu,Detailed setup,Device information,Order information,Suffix config 2");
                dic.Add("Option 1", "Online,Device root menu,Detailed setup,Device information,Order information,Option 1");
                dic.Add("Option 2", "Online,Device root menu,Detailed setup,Device information,Order information,Option 2");
                dic.Add("Option 3", "Online,Device root menu,Detailed setup,Device information,Order information,Option 3");
                dic.Add("Option 4", "Online,Device root menu,Detailed setup,Device information,Order information,Option 4");
                dic.Add("Remote sensor basic model code", "Online,Device root menu,Detailed setup,Device information,Order information,Remote sensor basic model code");
                dic.Add("Remote sensor suffix Config 1", "Online,Device root menu,Detailed setup,Device information,Order information,Remote sensor suffix config 1");
                dic.Add("Remote sensor suffix Config 2", "Online,Device root menu,Detailed setup,Device information,Order information,Remote sensor suffix config 2");
                dic.Add("Remote sensor option 1", "Online,Device root menu,Detailed setup,Device information,Order information,Remote sensor option 1");
                dic.Add("Remote sensor option 2", "Online,Device root menu,Detailed setup,Device information,Order information,Remote sensor option 2");
                dic.Add("Remote sensor option 3", "Online,Device root menu,Detailed setup,Device information,Order information,Remote sensor option 3");
                dic.Add("Remote sensor option 4", "Online,Device root menu,Detailed setup,Device information,Order information,Remote sensor option 4");
                // Version and number entries. Short keys such as 'DevRev' and 'DeviceID' resolve
                // to the labels 'Hardware revision' and 'device ID', and lookups must use the keys
                // with their exact case.
                dic.Add("Transmitter type", "Online,Device root menu,Detailed setup,Device information,Version/Number information,Transmitter type");
                dic.Add("Transmitter serial NO", "Online,Device root menu,Detailed setup,Device information,Version/Number information,Transmiter serial No");
                dic.Add("Flow sensor serial NO", "Online,Device root menu,Detailed setup,Device information,Version/Number information,Sensor serial No");
                dic.Add("Main board revision", "Online,Device root menu,Detailed setup,Device information,Version/Number information,Main board revision");
                dic.Add("Sensor board revision", "Online,Device root menu,Detailed setup,Device information,Version/Number information,Sensor board revision");
                dic.Add("Indicator board revision", "Online,Device root menu,Detailed setup,Device information,Version/Number information,Indicator board revision");
                dic.Add("DevRev", "Online,Device root menu,Detailed setup,Device information,Version/Number information,Hardware revision");
                dic.Add("DeviceID", "Online,Device root menu,Detailed setup,Device information,Version/Number information,device ID");
                // Entries under the HART-specific menu; the key 'DeviceType' resolves to the label
                // 'Model'.
                dic.Add("Loop Current Mode", "Online,Device root menu,Detailed setup,Device information,HART spesific,Loop current mode");
                dic.Add("DeviceType", "Online,Device root menu,Detailed setup,Device information,HART spesific,Model");
                // Service parameter entries for adjustment, reverse calculation, electrode checks,
                // board status and display. The electrode keys hold two spaces between 'Electrode'
                // and 'check', and a lookup matches only with that same spacing.
                dic.Add("Adj Exe", "Online,Device root menu,Detailed setup,Service parameter,Adjustment,Adjust execute");
                dic.Add("Adj Inp", "Online,Device root menu,Detailed setup,Service parameter,Adjustment,Adjust inp");
                dic.Add("Adj timer", "Online,Device root menu,Detailed setup,Service parameter,Adjustment,Adjust timer");
                dic.Add("L avg", "Online,Device root menu,Detailed setup,Service parameter,Adjustment,Result,Low average");
                dic.Add("H avg", "Online,Device root menu,Detailed setup,Service parameter,Adjustment,Result,High average");
                dic.Add("Calib high MF", "Online,Device root menu,Detailed setup,Service parameter,Calculation,Reverse calc,Calib high MF");
                dic.Add("Calib low MF", "Online,Device root menu,Detailed setup,Service parameter,Calculation,Reverse calc,Calib low MF");
                dic.Add("Velocity check AO2", "Online,Device root menu,Detailed setup,Service parameter,Calculation,Reverse calc,Velocity check AO2");
                dic.Add("Electrode  check AB", "Online,Device root menu,Detailed setup,Service parameter,Diagnosis,Electrode_check_AB");
                dic.Add("Electrode  check A", "Online,Device root menu,Detailed setup,Service parameter,Diagnosis,Electrode_check_A");
                dic.Add("Electrode  check B", "Online,Device root menu,Detailed setup,Service parameter,Diagnosis,Electrode_check_B");
                dic.Add("Sensor type", "Online,Device root menu,Detailed setup,Service parameter,Board status,Sensor type");
                dic.Add("Indicator status", "Online,Device root menu,Detailed setup,Service parameter,Display,Indicator status");
                // Factory parameter entries. Their keys 'IO Type', 'IO8 Switch' and 'DC noise cut'
                // have matching parameter name constants.
                dic.Add("IO Type", "Online,Device root menu,Detailed setup,Factory parameter,Optional func/config,IO type");
                dic.Add("IO8 Switch", "Online,Device root menu,Detailed setup,Factory parameter,Optional func/config,IO8 Switch");
                dic.Add("DC noise cut", "Online,Device root menu,Detailed setup,Factory parameter,Optional func/config,DC noise cut");
                // Six alarm history entries numbered 0 to 5, followed by seven alarm status
                // entries numbered 0 to 6. GetMenuInfo returns these values exactly as written,
                // whitespace included, so any edit to their characters reaches every caller.
                dic.Add("VF alarm history 0", "Online，Device root menu，Detailed setup，Service parameter，\tAlarm，Alarm history，Alarm history 0    ");
                dic.Add("VF alarm history 1", "Online，Device root menu，Detailed setup，Service parameter，\tAlarm，Alarm history，Alarm history 1    ");
                dic.Add("VF alarm history 2", "Online，Device root menu，Detailed setup，Service parameter，\tAlarm，Alarm history，Alarm history 2    ");
                dic.Add("VF alarm history 3", "Online，Device root menu，Detailed setup，Service parameter，\tAlarm，Alarm history，Alarm history 3    ");
                dic.Add("VF alarm history 4", "Online，Device root menu，Detailed setup，Service parameter，\tAlarm，Alarm history，Alarm history 4    ");
                dic.Add("VF alarm history 5", "Online，Device root menu，Detailed setup，Service parameter，\tAlarm，Alarm history，Alarm history 5    ");
                dic.Add("VF alarm 0", "Online，Device root menu，Detailed setup，Service parameter，\tAlarm，Alarm status\t，Alarm status 0     ");
                dic.Add("VF alarm 1", "Online，Device root menu，Detailed setup，Service parameter，\tAlarm，Alarm status\t，Alarm status 1     ");
                dic.Add("VF alarm 2", "Online，Device root menu，Detailed setup，Service parameter，\tAlarm，Alarm status\t，Alarm status 2     ");
                dic.Add("VF alarm 3", "Online，Device root menu，Detailed setup，Service parameter，\tAlarm，Alarm status\t，Alarm status 3     ");
                dic.Add("VF alarm 4", "Online，Device root menu，Detailed setup，Service parameter，\tAlarm，Alarm status\t，Alarm status 4     ");
                dic.Add("VF alarm 5", "Online，Device root menu，Detailed setup，Service parameter，\tAlarm，Alarm status\t，Alarm status 5     ");
                dic.Add("VF alarm 6", "Online，Device root menu，Detailed setup，Service parameter，\tAlarm，Alarm status\t，Alarm status 6     ");
                // Zero check results and dual frequency values under Service parameter. The L or H
                // in each key maps to the Low or High label at the end of its path.
                dic.Add("Zero(L) check result", "Online，Device root menu，Detailed setup，Service parameter，Adjustment，\tResult，\tLow zero     ");
                dic.Add("Zero(H) check result", "Online，Device root menu，Detailed setup，Service parameter，Adjustment，\tResult，\tHigh zero    ");
                dic.Add("DF(L) flow", "Online，Device root menu，Detailed setup，Service parameter，Dual frequency，\tDF value，\tLow  ");
                dic.Add("DF(H) flow", "Online，Device root menu，Detailed setup，Service parameter，Dual frequency，\tDF value，\tHigh ");
                // Publishing the finished dictionary in a single assignment is what lets every
                // later call skip the build.
                table = dic;
            }
            // Returns the same mutable instance on every call, so a caller that adds or removes
            // entries changes what every later lookup sees.
            return table;
        }
        /// <summary>
        /// Looks up one parameter name and returns its menu path string, or an empty string when
        /// the name has no entry. For example, 'Test mode' returns 'Online,Diagnostic root
        /// menu,Test,Test mode'. 'test mode' returns empty because of its case, and 'SP Order'
        /// returns empty because it has no entry. A null name makes ContainsKey throw
        /// ArgumentNullException.
        /// </summary>
        public static string GetMenuInfo(string parameterName)
        {
            // This local shadows the static field of the same name, and going through GetTable
            // makes sure the map is built before the lookup.
            var table = GetTable();
            if (table.ContainsKey(parameterName)) 
            {
                return table[parameterName];
            }
            else
            {
                // The not-found result is an empty string, not null, so a caller has to test for
                // emptiness rather than for null.
                return string.Empty;
            }
        }
    }
}
