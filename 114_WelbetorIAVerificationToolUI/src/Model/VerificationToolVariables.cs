/*
 * Keeps a fixed table of named verification parameters, each tagged with a Datatype, and lets
 * callers store and read one value per name. The table is built once, the first time
 * StandardVFVariables is read, and every other method goes through that property, so all of them
 * share the same list of parameter objects. SetVariablesValue writes into the matching entry, and
 * GetVariablesValue and GetVariablesDataType read from it. All three match names exactly and stop
 * at the first hit. GetVariablesNames gives the distinct names in table order.
 */
namespace Welbetor.IA.VerificationTool.UI.Model
{
    using System.Collections.Generic;
    using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
    using Welbetor.IA.VerificationTool.Datatypes.Parameters;

    /// <summary>
    /// This class define verification tool paramter variabels
    /// </summary>
    public class VerificationToolVariables
    {
        /// <summary>
        /// Standard VF Variables
        /// </summary>
        private List<VerificationToolParameter> standardVFVariables;

        /// <summary>
        /// Gets the standard VF variables
        /// </summary>
        public List<VerificationToolParameter> StandardVFVariables
        {
            // The getter builds the list on first access and returns the same list object on every
            // later call. Entries, and the values written into them, therefore last for the life
            // of this instance. A caller that adds to or removes from the returned list changes
            // what every lookup method below sees.
            get
            {
                // A null field is the only sign that the table has not been built yet. Nothing in
                // this class sets it back to null, so once built the table is reused from then on.
                if (this.standardVFVariables == null)
                {
                    // Entries are added in a fixed order. That order is what GetVariablesNames
                    // returns and what the first-match lookups scan. Inserting a new entry above
                    // an existing one with the same name would change which entry those lookups
                    // find.
                    this.standardVFVariables = new List<VerificationToolParameter>();
                    // Each entry pairs a name with the Datatype that GetVariablesDataType later
                    // reports for it. Values are attached afterwards through SetVariablesValue.
                    this.standardVFVariables.Add(new VerificationToolParameter("Verification Execution") { ValueType = Datatype.ENUMERATION });
                    this.standardVFVariables.Add(new VerificationToolParameter("Verification mode") { ValueType = Datatype.ENUMERATION });
                    this.standardVFVariables.Add(new VerificationToolParameter("VF execution max time") { ValueType = Datatype.FLOAT });
                    this.standardVFVariables.Add(new VerificationToolParameter("VF execution progress") { ValueType = Datatype.FLOAT });
                    this.standardVFVariables.Add(new VerificationToolParameter("VF execution status") { ValueType = Datatype.UINT8 });
                    this.standardVFVariables.Add(new VerificationToolParameter("Verification No") { ValueType = Datatype.ENUMERATION });
                    this.standardVFVariables.Add(new VerificationToolParameter("VF check result") { ValueType = Datatype.ENUMERATION });
                    // Not every time-like name is numeric. This entry is STRING while the max time
                    // entry above is FLOAT, so callers must check GetVariablesDataType rather than
                    // assume a type from the name.
                    this.standardVFVariables.Add(new VerificationToolParameter("VF Operation time") { ValueType = Datatype.STRING });
                    this.standardVFVariables.Add(new VerificationToolParameter("Diagnostic output") { ValueType = Datatype.ENUMERATION });
                    this.standardVFVariables.Add(new VerificationToolParameter("Magnetic circuit result") { ValueType = Datatype.ENUMERATION });
                    this.standardVFVariables.Add(new VerificationToolParameter("Exciting circuit result") { ValueType = Datatype.ENUMERATION });
                    this.standardVFVariables.Add(new VerificationToolParameter("Calculation circuit result") { ValueType = Datatype.ENUMERATION });
                    this.standardVFVariables.Add(new VerificationToolParameter("Device status result") { ValueType = Datatype.ENUMERATION });
                    this.standardVFVariables.Add(new VerificationToolParameter("Connection status result") { ValueType = Datatype.ENUMERATION });
                    this.standardVFVariables.Add(new VerificationToolParameter("Coil insulation threshold") { ValueType = Datatype.FLOAT });
                    this.standardVFVariables.Add(new VerificationToolParameter("IEX Compare") { ValueType = Datatype.FLOAT });
                    // Enter and Leave Service Mode are two separate UINT8 entries, one per name.
                    // They share nothing in this class, so each must be set on its own.
                    this.standardVFVariables.Add(new VerificationToolParameter("Enter Service Mode") { ValueType = Datatype.UINT8 });
                    this.standardVFVariables.Add(new VerificationToolParameter("Leave Service Mode") { ValueType = Datatype.UINT8 });
                    // The seven alarm entries and the six alarm history entries below each have
                    // their own numbered name and are all UINT32. For example, VF alarm 3 has to
                    // be set and read by that exact name.
                    this.standardVFVariables.Add(new VerificationToolParameter("VF alarm 0") { ValueType = Datatype.UINT32 });
                    this.standardVFVariables.Add(new VerificationToolParameter("VF alarm 1") { ValueType = Datatype.UINT32 });
                    this.standardVFVariables.Add(new VerificationToolParameter("VF alarm 2") { ValueType = Datatype.UINT32 });
                    this.standardVFVariables.Add(new VerificationToolParameter("VF alarm 3") { ValueType = Datatype.UINT32 });
                    this.standardVFVariables.Add(new VerificationToolParameter("VF alarm 4") { ValueType = Datatype.UINT32 });
                    this.standardVFVariables.Add(new VerificationToolParameter("VF alarm 5") { ValueType = Datatype.UINT32 });
                    this.standardVFVariables.Add(new VerificationToolParameter("VF alarm 6") { ValueType = Datatype.UINT32 });
                    this.standardVFVariables.Add(new VerificationToolParameter("VF alarm history 0") { ValueType = Datatype.UINT32 });
                    this.standardVFVariables.Add(new VerificationToolParameter("VF alarm history 1") { ValueType = Datatype.UINT32 });
                    this.standardVFVariables.Add(new VerificationToolParameter("VF alarm history 2") { ValueType = Datatype.UINT32 });
                    this.standardVFVariables.Add(new VerificationToolParameter("VF alarm history 3") { ValueType = Datatype.UINT32 });
                    this.standardVFVariables.Add(new VerificationToolParameter("VF alarm history 4") { ValueType = Datatype.UINT32 });
                    this.standardVFVariables.Add(new VerificationToolParameter("VF alarm history 5") { ValueType = Datatype.UINT32 });
                    this.standardVFVariables.Add(new VerificationToolParameter("Cable connect status") { ValueType = Datatype.UINT8 });
                    this.standardVFVariables.Add(new VerificationToolParameter("Reverse calc result") { ValueType = Datatype.UINT8 });
                    this.standardVFVariables.Add(new VerificationToolParameter("VF Timer") { ValueType = Datatype.UINT32 });
                    this.standardVFVariables.Add(new VerificationToolParameter("Electrode insulation status") { ValueType = Datatype.UINT8 });
                    this.standardVFVariables.Add(new VerificationToolParameter("Coil insulation status") { ValueType = Datatype.UINT8 });
                    this.standardVFVariables.Add(new VerificationToolParameter("Zero(L) check result") { ValueType = Datatype.FLOAT });
                    this.standardVFVariables.Add(new VerificationToolParameter("Zero(H) check result") { ValueType = Datatype.FLOAT });
                    this.standardVFVariables.Add(new VerificationToolParameter("Elec(A) DCV result") { ValueType = Datatype.FLOAT });
                    this.standardVFVariables.Add(new VerificationToolParameter("Elec(B) DCV result") { ValueType = Datatype.FLOAT });
                    this.standardVFVariables.Add(new VerificationToolParameter("Adhesive R result") { ValueType = Datatype.FLOAT });
                    this.standardVFVariables.Add(new VerificationToolParameter("DF(L) flow") { ValueType = Datatype.FLOAT });
                    this.standardVFVariables.Add(new VerificationToolParameter("DF(H) flow") { ValueType = Datatype.FLOAT });
                    this.standardVFVariables.Add(new VerificationToolParameter("Iex check result") { ValueType = Datatype.FLOAT });
                    this.standardVFVariables.Add(new VerificationToolParameter("Vex check result") { ValueType = Datatype.FLOAT });
                    this.standardVFVariables.Add(new VerificationToolParameter("Adhesive ratio") { ValueType = Datatype.FLOAT });
                    this.standardVFVariables.Add(new VerificationToolParameter("Iex average 1") { ValueType = Datatype.FLOAT });
                    this.standardVFVariables.Add(new VerificationToolParameter("Iex average 2") { ValueType = Datatype.FLOAT });
                    this.standardVFVariables.Add(new VerificationToolParameter("Vpeak excitation on") { ValueType = Datatype.FLOAT });
                    this.standardVFVariables.Add(new VerificationToolParameter("Vpeak excitation off") { ValueType = Datatype.FLOAT });
                    // These three names have two spaces after Electrode, and lookups compare
                    // strings exactly. A caller passing Electrode check A with one space finds
                    // nothing: GetVariablesValue returns null and GetVariablesDataType returns
                    // UINT16.
                    this.standardVFVariables.Add(new VerificationToolParameter("Electrode  check AB") { ValueType = Datatype.INT16 });
                    this.standardVFVariables.Add(new VerificationToolParameter("Electrode  check A") { ValueType = Datatype.INT16 });
                    this.standardVFVariables.Add(new VerificationToolParameter("Electrode  check B") { ValueType = Datatype.INT16 });
                    this.standardVFVariables.Add(new VerificationToolParameter("VF Module Status") { ValueType = Datatype.UINT16 });
                    this.standardVFVariables.Add(new VerificationToolParameter("Disp install") { ValueType = Datatype.UINT8 });
                    this.standardVFVariables.Add(new VerificationToolParameter("Indicator status") { ValueType = Datatype.UINT16 });
                    this.standardVFVariables.Add(new VerificationToolParameter("LCD test") { ValueType = Datatype.UINT8 });
                    this.standardVFVariables.Add(new VerificationToolParameter("IO Type") { ValueType = Datatype.UINT8 });
                    this.standardVFVariables.Add(new VerificationToolParameter("IO8 Switch") { ValueType = Datatype.UINT8 });
                    this.standardVFVariables.Add(new VerificationToolParameter("SP Order") { ValueType = Datatype.UINT8 });
                    this.standardVFVariables.Add(new VerificationToolParameter("IO Type AO1") { ValueType = Datatype.UINT8 });
                    this.standardVFVariables.Add(new VerificationToolParameter("IO Type AO2") { ValueType = Datatype.UINT8 });
                    this.standardVFVariables.Add(new VerificationToolParameter("IO Type PLS1") { ValueType = Datatype.UINT8 });
                    this.standardVFVariables.Add(new VerificationToolParameter("IO Type PLS2") { ValueType = Datatype.UINT8 });
                    this.standardVFVariables.Add(new VerificationToolParameter("IO Type AI") { ValueType = Datatype.UINT8 });
                    this.standardVFVariables.Add(new VerificationToolParameter("AO2 select") { ValueType = Datatype.UINT8 });
                    // Like the service mode pair, the factory mode pair is two independent UINT8
                    // entries.
                    this.standardVFVariables.Add(new VerificationToolParameter("Enter Factory Mode") { ValueType = Datatype.UINT8 });
                    this.standardVFVariables.Add(new VerificationToolParameter("Leave Factory Mode") { ValueType = Datatype.UINT8 });
                    this.standardVFVariables.Add(new VerificationToolParameter("Calorie Span") { ValueType = Datatype.FLOAT });
                    this.standardVFVariables.Add(new VerificationToolParameter("Transmitter type") { ValueType = Datatype.UINT8 });
                    this.standardVFVariables.Add(new VerificationToolParameter("Loop Current Mode") { ValueType = Datatype.UINT8 });
                    this.standardVFVariables.Add(new VerificationToolParameter("Test release time") { ValueType = Datatype.UINT8 });
                    this.standardVFVariables.Add(new VerificationToolParameter("Test mode") { ValueType = Datatype.UINT16 });
                    this.standardVFVariables.Add(new VerificationToolParameter("AO1 test value") { ValueType = Datatype.FLOAT });
                    this.standardVFVariables.Add(new VerificationToolParameter("AO2 test value") { ValueType = Datatype.FLOAT });
                    this.standardVFVariables.Add(new VerificationToolParameter("Pulse status output 1 mod") { ValueType = Datatype.UINT8 });
                    this.standardVFVariables.Add(new VerificationToolParameter("P1 test value") { ValueType = Datatype.UINT32 });
                    this.standardVFVariables.Add(new VerificationToolParameter("Pulse status output 2 mod") { ValueType = Datatype.UINT8 });
                    this.standardVFVariables.Add(new VerificationToolParameter("P2 test value") { ValueType = Datatype.UINT32 });
                    this.standardVFVariables.Add(new VerificationToolParameter("Pulse status out 2 active pulse mode") { ValueType = Datatype.UINT8 });
                    this.standardVFVariables.Add(new VerificationToolParameter("Pulse output 2 select") { ValueType = Datatype.UINT8 });
                    this.standardVFVariables.Add(new VerificationToolParameter("Pulse output 2 rate unit") { ValueType = Datatype.UINT8 });
                    this.standardVFVariables.Add(new VerificationToolParameter("Pulse output 2 rate value") { ValueType = Datatype.FLOAT });
                    this.standardVFVariables.Add(new VerificationToolParameter("Pulse output 2 width") { ValueType = Datatype.UINT8 });
                    this.standardVFVariables.Add(new VerificationToolParameter("AI function") { ValueType = Datatype.UINT8 });
                    this.standardVFVariables.Add(new VerificationToolParameter("AI value") { ValueType = Datatype.FLOAT });
                    // This name appears again further down the table, both times as FLOAT. Lookups
                    // stop at the first match, so this earlier entry is the one SetVariablesValue
                    // writes and GetVariablesValue reads. Velocity check AO2 on the next line
                    // differs in case and is a separate name.
                    this.standardVFVariables.Add(new VerificationToolParameter("Velocity Check") { ValueType = Datatype.FLOAT });
                    this.standardVFVariables.Add(new VerificationToolParameter("Velocity check AO2") { ValueType = Datatype.FLOAT });
                    this.standardVFVariables.Add(new VerificationToolParameter("Select flow sensor") { ValueType = Datatype.UINT8 });
                    this.standardVFVariables.Add(new VerificationToolParameter("Calib low MF") { ValueType = Datatype.FLOAT });
                    this.standardVFVariables.Add(new VerificationToolParameter("Calib high MF") { ValueType = Datatype.FLOAT });
                    this.standardVFVariables.Add(new VerificationToolParameter("Adj Inp") { ValueType = Datatype.UINT8 });
                    this.standardVFVariables.Add(new VerificationToolParameter("Adj timer") { ValueType = Datatype.UINT32 });
                    this.standardVFVariables.Add(new VerificationToolParameter("Adj Exe") { ValueType = Datatype.UINT8 });
                    this.standardVFVariables.Add(new VerificationToolParameter("L avg") { ValueType = Datatype.FLOAT });
                    this.standardVFVariables.Add(new VerificationToolParameter("H avg") { ValueType = Datatype.FLOAT });
                    this.standardVFVariables.Add(new VerificationToolParameter("iex_output") { ValueType = Datatype.UINT8 });
                    // From here through Remote sensor option 4, almost every entry is STRING. The
                    // one exception is Write protect, which is UINT8, so a type cannot be inferred
                    // from neighbouring entries.
                    this.standardVFVariables.Add(new VerificationToolParameter("Basic model code") { ValueType = Datatype.STRING });
                    this.standardVFVariables.Add(new VerificationToolParameter("Write protect") { ValueType = Datatype.UINT8 });
                    this.standardVFVariables.Add(new VerificationToolParameter("Enable write 10min") { ValueType = Datatype.STRING });
                    this.standardVFVariables.Add(new VerificationToolParameter("New password") { ValueType = Datatype.STRING });
                    this.standardVFVariables.Add(new VerificationToolParameter("Suffix Config 1") { ValueType = Datatype.STRING });
                    this.standardVFVariables.Add(new VerificationToolParameter("Suffix Config 2") { ValueType = Datatype.STRING });
                    this.standardVFVariables.Add(new VerificationToolParameter("Option 1") { ValueType = Datatype.STRING });
                    this.standardVFVariables.Add(new VerificationToolParameter("Option 2") { ValueType = Datatype.STRING });
                    this.standardVFVariables.Add(new VerificationToolParameter("Option 3") { ValueType = Datatype.STRING });
                    this.standardVFVariables.Add(new VerificationToolParameter("Option 4") { ValueType = Datatype.STRING });
                    this.standardVFVariables.Add(new VerificationToolParameter("Remote sensor basic model code") { ValueType = Datatype.STRING });
                    this.standardVFVariables.Add(new VerificationToolParameter("Remote sensor suffix Config 1") { ValueType = Datatype.STRING });
                    this.standardVFVariables.Add(new VerificationToolParameter("Remote sensor suffix Config 2") { ValueType = Datatype.STRING });
                    this.standardVFVariables.Add(new VerificationToolParameter("Remote sensor option 1") { ValueType = Datatype.STRING });
                    this.standardVFVariables.Add(new VerificationToolParameter("Remote sensor option 2") { ValueType = Datatype.STRING });
                    this.standardVFVariables.Add(new VerificationToolParameter("Remote sensor option 3") { ValueType = Datatype.STRING });
                    this.standardVFVariables.Add(new VerificationToolParameter("Remote sensor option 4") { ValueType = Datatype.STRING });
                    this.standardVFVariables.Add(new VerificationToolParameter("Low MF") { ValueType = Datatype.FLOAT });
                    this.standardVFVariables.Add(new VerificationToolParameter("High MF") { ValueType = Datatype.FLOAT });
                    this.standardVFVariables.Add(new VerificationToolParameter("Low MF(EDF)") { ValueType = Datatype.FLOAT });
                    this.standardVFVariables.Add(new VerificationToolParameter("High MF(EDF)") { ValueType = Datatype.FLOAT });
                    // Measure mode and several unit and select entries below are INT32 rather than
                    // the UINT8 used for many entries above. GetVariablesDataType reports exactly
                    // the tag given here, so a caller that interprets a stored value depends on
                    // this tag.
                    this.standardVFVariables.Add(new VerificationToolParameter("Measure mode") { ValueType = Datatype.INT32 });
                    this.standardVFVariables.Add(new VerificationToolParameter("Nominal size unit") { ValueType = Datatype.INT32 });
                    this.standardVFVariables.Add(new VerificationToolParameter("Nominal size") { ValueType = Datatype.FLOAT });
                    this.standardVFVariables.Add(new VerificationToolParameter("Zero") { ValueType = Datatype.FLOAT });
                    this.standardVFVariables.Add(new VerificationToolParameter("Main board revision") { ValueType = Datatype.STRING });
                    this.standardVFVariables.Add(new VerificationToolParameter("Sensor board revision") { ValueType = Datatype.STRING });
                    this.standardVFVariables.Add(new VerificationToolParameter("Indicator board revision") { ValueType = Datatype.STRING });
                    this.standardVFVariables.Add(new VerificationToolParameter("Tag number") { ValueType = Datatype.STRING });
                    this.standardVFVariables.Add(new VerificationToolParameter("Transmitter serial NO") { ValueType = Datatype.STRING });
                    this.standardVFVariables.Add(new VerificationToolParameter("Flow sensor serial NO") { ValueType = Datatype.STRING });
                    this.standardVFVariables.Add(new VerificationToolParameter("Operation time") { ValueType = Datatype.STRING });
                    this.standardVFVariables.Add(new VerificationToolParameter("PV flow select") { ValueType = Datatype.INT32 });
                    this.standardVFVariables.Add(new VerificationToolParameter("Velocity flow span") { ValueType = Datatype.FLOAT });
                    this.standardVFVariables.Add(new VerificationToolParameter("Velocity flow unit") { ValueType = Datatype.INT32 });
                    this.standardVFVariables.Add(new VerificationToolParameter("Velocity flow damping AO/frequency") { ValueType = Datatype.FLOAT });
                    this.standardVFVariables.Add(new VerificationToolParameter("Volume flow span") { ValueType = Datatype.FLOAT });
                    this.standardVFVariables.Add(new VerificationToolParameter("Volume flow unit") { ValueType = Datatype.INT32 });
                    this.standardVFVariables.Add(new VerificationToolParameter("Time unit") { ValueType = Datatype.UINT8 });
                    this.standardVFVariables.Add(new VerificationToolParameter("Volume flow damping AO/frequency") { ValueType = Datatype.FLOAT });
                    this.standardVFVariables.Add(new VerificationToolParameter("Mass flow span") { ValueType = Datatype.FLOAT });
                    this.standardVFVariables.Add(new VerificationToolParameter("Mass flow unit") { ValueType = Datatype.INT32 });
                    this.standardVFVariables.Add(new VerificationToolParameter("Mass flow damping AO/frequency") { ValueType = Datatype.FLOAT });
                    this.standardVFVariables.Add(new VerificationToolParameter("Flow noise damping") { ValueType = Datatype.FLOAT });
                    this.standardVFVariables.Add(new VerificationToolParameter("Flow noise span") { ValueType = Datatype.FLOAT });
                    // This is the second entry named Velocity Check. Every lookup in this class
                    // breaks on its first match, so this entry is never reached by name.
                    // GetVariablesNames also lists the name once, so the table holds 145 entries
                    // but yields 144 distinct names.
                    this.standardVFVariables.Add(new VerificationToolParameter("Velocity Check") { ValueType = Datatype.FLOAT });
                    this.standardVFVariables.Add(new VerificationToolParameter("DC noise cut") { ValueType = Datatype.INT32 });
                    this.standardVFVariables.Add(new VerificationToolParameter("Sensor type") { ValueType = Datatype.INT32 });
                }

                // Returns the cached list, whether it was built just now or on an earlier call.
                return this.standardVFVariables;
            }
        }

        /// <summary>
        /// Gets the variables names.
        /// </summary>
        /// <returns>The variables name.</returns>
        public List<string> GetVariablesNames()
        {
            // A new list is made on every call, so a caller may change it without touching the
            // table.
            List<string> variablesNameList = new List<string>();
            // Reading the property here also builds the table if it does not exist yet, so this
            // method never sees an empty or null list.
            foreach (VerificationToolParameter variableInfoTemp in this.StandardVFVariables)
            {
                // Contains scans the names gathered so far. This drops repeated names but keeps
                // the position of their first occurrence. For Velocity Check, the position kept is
                // the one right after AI value.
                if (!variablesNameList.Contains(variableInfoTemp.ParameterName))
                {
                    variablesNameList.Add(variableInfoTemp.ParameterName);
                }
            }

            // The result keeps table order, with each name given exactly as written in the table,
            // including the double spaces.
            return variablesNameList;
        }

        /// <summary>
        /// Sets the variables value.
        /// </summary>
        /// <param name="parameterData">The parameter data.</param>
        /// <returns>Condition of set variable value.</returns>
        public bool SetVariablesValue(VerificationToolParameter parameterData)
        {
            // This stays false unless an entry is actually written. False therefore covers both a
            // null value and a name with no entry.
            bool setValueResult = false;

            // A null Value is refused before any search, so this method cannot clear a stored
            // value back to null. A null parameterData is not checked here and throws a
            // NullReferenceException on this line.
            if (parameterData.Value != null)
            {
                // The search runs over the shared table, so a successful write is visible to
                // GetVariablesValue afterwards.
                foreach (VerificationToolParameter currentVaribale in this.StandardVFVariables)
                {
                    // The string == operator is an ordinal, case-sensitive comparison. A lowercase
                    // velocity check would not match Velocity Check.
                    if (currentVaribale.ParameterName == parameterData.ParameterName)
                    {
                        // Only Value is taken from parameterData. The entry keeps the ValueType it
                        // was given in the table, whatever type parameterData carries.
                        currentVaribale.Value = parameterData.Value;
                        setValueResult = true;
                        // Stopping here means a repeated name is written only into its first
                        // entry.
                        break;
                    }
                }
            }

            // True means exactly one entry now holds the given value.
            return setValueResult;
        }

        /// <summary>
        /// Gets the variables value.
        /// </summary>
        /// <param name="variablesName">Name of the variables.</param>
        /// <returns>The variables value.</returns>
        public DataValue GetVariablesValue(string variablesName)
        {
            // This is returned unchanged when no entry matches. Null therefore means an unknown
            // name, a null variablesName, or a matching entry whose Value is null.
            DataValue variablesValue = null;

            // Reading the property builds the table on demand, so a lookup before any write still
            // searches the full list.
            foreach (VerificationToolParameter currentVaribale in this.StandardVFVariables)
            {
                // Equals is called on the stored name, so a null variablesName just fails to match
                // instead of throwing. The comparison is ordinal and case-sensitive, the same rule
                // SetVariablesValue uses, so a name written there is found here.
                if (currentVaribale.ParameterName.Equals(variablesName))
                {
                    variablesValue = currentVaribale.Value;
                    // Stopping at the first match means the value for Velocity Check always comes
                    // from the earlier entry, the one SetVariablesValue writes.
                    break;
                }
            }

            // Callers must handle null before using the result.
            return variablesValue;
        }

        /// <summary>
        /// Gets the type of the variables data.
        /// </summary>
        /// <param name="variablesName">Name of the variables.</param>
        /// <returns>The variables data type.</returns>
        public Datatype GetVariablesDataType(string variablesName)
        {
            // UINT16 is the fallback when no entry matches. An unknown name therefore looks the
            // same as an entry really typed UINT16, such as VF Module Status, Indicator status or
            // Test mode. A caller that needs to know whether a name exists can check
            // GetVariablesNames first.
            Datatype variablesDataType = Datatype.UINT16;

            foreach (VerificationToolParameter currentVaribale in this.StandardVFVariables)
            {
                // Uses the same exact, case-sensitive match as GetVariablesValue. A null
                // variablesName matches nothing and falls through to the UINT16 fallback.
                if (currentVaribale.ParameterName.Equals(variablesName))
                {
                    variablesDataType = currentVaribale.ValueType;
                    // First match wins. Both Velocity Check entries are FLOAT, so the repeated
                    // name yields FLOAT either way.
                    break;
                }
            }

            // This is either the matching entry's ValueType from the table or the UINT16 fallback.
            return variablesDataType;
        }
    }
}
