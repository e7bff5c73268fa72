/*
 * Keeps a fixed set of named verification variables, each with a declared datatype, and stores
 * values against them by name. The DatasetSaveVariablesTable getter builds the list on first
 * access, and every other method reads it through that getter, so any of them may be the call that
 * builds it. SetVariablesValue writes a value into the entry whose name matches. GetVariablesValue
 * and GetVariablesDataType read an entry back by name, and GetVariablesNames lists the names in
 * table order. Each lookup scans the list in order and stops at the first exact name match.
 */
using System.Collections.Generic;
using Welbetor.IA.VerificationTool.Datatypes.Parameters;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.VerificationTool.UI.Model
{
    /// <summary>
    /// This is VF Dataset Variables class.
    /// </summary>
    public class VFDatasetVariables
    {
        /// <summary>
        /// List of Dataset variables data.
        /// </summary>
        private List<VerificationToolParameter> datasetSaveVariablesTable;

        /// <summary>
        /// Function to get Dataset Save Variables Table.
        /// </summary>
        public List<VerificationToolParameter> DatasetSaveVariablesTable
        {
            get
            {
                // The list is built only when the field is still null, so later calls return the
                // same list instance. Values stored by SetVariablesValue therefore stay on these
                // entries for the life of this object. The getter hands out the live list, so a
                // caller that adds or removes entries changes what every lookup sees.
                if (datasetSaveVariablesTable == null)
                {
                    datasetSaveVariablesTable = new List<VerificationToolParameter>();
                    // The order of these Add calls is the order GetVariablesNames returns. Lookups
                    // match names exactly, including case and spacing, so a caller must pass each
                    // name exactly as written here.
                    datasetSaveVariablesTable.Add(new VerificationToolParameter("Verification Execution") { ValueType = Datatype.Word });
                    datasetSaveVariablesTable.Add(new VerificationToolParameter("Verification mode") { ValueType = Datatype.Word });
                    datasetSaveVariablesTable.Add(new VerificationToolParameter("Verification No") { ValueType = Datatype.Word });
                    datasetSaveVariablesTable.Add(new VerificationToolParameter("VF check result") { ValueType = Datatype.Word });

                    // The datatype given here is what GetVariablesDataType reports for this name.
                    // SetVariablesValue does not check it when it stores a value.
                    datasetSaveVariablesTable.Add(new VerificationToolParameter("VF Operation time") { ValueType = Datatype.VisibleString });
                    datasetSaveVariablesTable.Add(new VerificationToolParameter("Diagnostic output") { ValueType = Datatype.Word });
                    datasetSaveVariablesTable.Add(new VerificationToolParameter("Magnetic circuit result") { ValueType = Datatype.Word });
                    datasetSaveVariablesTable.Add(new VerificationToolParameter("Exciting circuit result") { ValueType = Datatype.Word });
                    datasetSaveVariablesTable.Add(new VerificationToolParameter("Calculation circuit result") { ValueType = Datatype.Word });
                    datasetSaveVariablesTable.Add(new VerificationToolParameter("Device status result") { ValueType = Datatype.Word });
                    datasetSaveVariablesTable.Add(new VerificationToolParameter("Connection status result") { ValueType = Datatype.Word });

                    datasetSaveVariablesTable.Add(new VerificationToolParameter("Coil insulation threshold") { ValueType = Datatype.Float });
                    datasetSaveVariablesTable.Add(new VerificationToolParameter("IEX Compare") { ValueType = Datatype.Float });

                    // Seven alarm entries (0 to 6) are followed by six history entries (0 to 5).
                    // Each name is looked up as a whole string, so the index is part of the name.
                    datasetSaveVariablesTable.Add(new VerificationToolParameter("VF alarm 0") { ValueType = Datatype.UInt32 });
                    datasetSaveVariablesTable.Add(new VerificationToolParameter("VF alarm 1") { ValueType = Datatype.UInt32 });
                    datasetSaveVariablesTable.Add(new VerificationToolParameter("VF alarm 2") { ValueType = Datatype.UInt32 });
                    datasetSaveVariablesTable.Add(new VerificationToolParameter("VF alarm 3") { ValueType = Datatype.UInt32 });
                    datasetSaveVariablesTable.Add(new VerificationToolParameter("VF alarm 4") { ValueType = Datatype.UInt32 });
                    datasetSaveVariablesTable.Add(new VerificationToolParameter("VF alarm 5") { ValueType = Datatype.UInt32 });
                    datasetSaveVariablesTable.Add(new VerificationToolParameter("VF alarm 6") { ValueType = Datatype.UInt32 });
                    datasetSaveVariablesTable.Add(new VerificationToolParameter("VF alarm history 0") { ValueType = Datatype.UInt32 });
                    datasetSaveVariablesTable.Add(new VerificationToolParameter("VF alarm history 1") { ValueType = Datatype.UInt32 });
                    datasetSaveVariablesTable.Add(new VerificationToolParameter("VF alarm history 2") { ValueType = Datatype.UInt32 });
                    datasetSaveVariablesTable.Add(new VerificationToolParameter("VF alarm history 3") { ValueType = Datatype.UInt32 });
                    datasetSaveVariablesTable.Add(new VerificationToolParameter("VF alarm history 4") { ValueType = Datatype.UInt32 });
                    datasetSaveVariablesTable.Add(new VerificationToolParameter("VF alarm history 5") { ValueType = Datatype.UInt32 });

                    datasetSaveVariablesTable.Add(new VerificationToolParameter("Cable connect status") { ValueType = Datatype.Word });
                    datasetSaveVariablesTable.Add(new VerificationToolParameter("Reverse calc result") { ValueType = Datatype.Word });

                    datasetSaveVariablesTable.Add(new VerificationToolParameter("VF Timer") { ValueType = Datatype.UInt32 });

                    datasetSaveVariablesTable.Add(new VerificationToolParameter("Electrode insulation status") { ValueType = Datatype.Word });
                    datasetSaveVariablesTable.Add(new VerificationToolParameter("Coil insulation status") { ValueType = Datatype.Word });

                    datasetSaveVariablesTable.Add(new VerificationToolParameter("Zero(L) check result") { ValueType = Datatype.Float });
                    datasetSaveVariablesTable.Add(new VerificationToolParameter("Zero(H) check result") { ValueType = Datatype.Float });
                    datasetSaveVariablesTable.Add(new VerificationToolParameter("Elec(A) DCV result") { ValueType = Datatype.Float });
                    datasetSaveVariablesTable.Add(new VerificationToolParameter("Elec(B) DCV result") { ValueType = Datatype.Float });
                    datasetSaveVariablesTable.Add(new VerificationToolParameter("Adhesive R result") { ValueType = Datatype.Float });
                    datasetSaveVariablesTable.Add(new VerificationToolParameter("DF(L) flow") { ValueType = Datatype.Float });
                    datasetSaveVariablesTable.Add(new VerificationToolParameter("DF(H) flow") { ValueType = Datatype.Float });
                    datasetSaveVariablesTable.Add(new VerificationToolParameter("Iex check result") { ValueType = Datatype.Float });
                    datasetSaveVariablesTable.Add(new VerificationToolParameter("Vex check result") { ValueType = Datatype.Float });
                    datasetSaveVariablesTable.Add(new VerificationToolParameter("Adhesive ratio") { ValueType = Datatype.Float });
                    datasetSaveVariablesTable.Add(new VerificationToolParameter("Iex average 1") { ValueType = Datatype.Float });
                    datasetSaveVariablesTable.Add(new VerificationToolParameter("Iex average 2") { ValueType = Datatype.Float });
                    datasetSaveVariablesTable.Add(new VerificationToolParameter("Vpeak excitation on") { ValueType = Datatype.Float });
                    datasetSaveVariablesTable.Add(new VerificationToolParameter("Vpeak excitation off") { ValueType = Datatype.Float });
                    // These three names contain two spaces before "check". A lookup using a single
                    // space finds no entry: GetVariablesValue then gives null and
                    // GetVariablesDataType gives OctetString.
                    datasetSaveVariablesTable.Add(new VerificationToolParameter("Electrode  check AB") { ValueType = Datatype.UnsignedByte });
                    datasetSaveVariablesTable.Add(new VerificationToolParameter("Electrode  check A") { ValueType = Datatype.UnsignedByte });
                    datasetSaveVariablesTable.Add(new VerificationToolParameter("Electrode  check B") { ValueType = Datatype.UnsignedByte });

                    // OctetString is also the fallback that GetVariablesDataType returns for an
                    // unknown name. For this entry and the next, the type alone cannot tell a real
                    // match from a miss.
                    datasetSaveVariablesTable.Add(new VerificationToolParameter("VF Module Status") { ValueType = Datatype.OctetString});

                    datasetSaveVariablesTable.Add(new VerificationToolParameter("Indicator status") { ValueType = Datatype.OctetString});
                }

                return datasetSaveVariablesTable;
            }
        }

        /// <summary>
        /// GetVariablesNames method.
        /// </summary>
        /// <returns> list of variable names, type string</returns>
        public List<string> GetVariablesNames()
        {
            // Builds a fresh list on each call, so the caller may change it without touching the
            // table.
            List<string> namesList = new List<string>();
            foreach (var item in DatasetSaveVariablesTable)
            {
                // The Contains check keeps only the first occurrence of a repeated name. The names
                // added above are all distinct, so this check only has an effect if entries are
                // added to the live list later. Each check scans namesList, so the total work
                // grows with the square of the table size.
                if (!namesList.Contains(item.ParameterName))
                {
                    namesList.Add(item.ParameterName);
                }
            }

            return namesList;
        }

        /// <summary>
        /// SetVariablesValue method.
        /// </summary>
        /// <param name="parameterData">VerificationToolParameter type</param>
        /// <returns> true for set successfully, false for set error</returns>
        public bool SetVariablesValue(VerificationToolParameter parameterData)
        {
            bool isSetSuccessfully = false;

            // A null Value is rejected and the table is left unchanged, so a stored value cannot
            // be cleared back to null through this method. parameterData itself must not be null,
            // because its Value is read here.
            if (parameterData.Value != null)
            {
                foreach (var item in DatasetSaveVariablesTable)
                {
                    // String == compares by ordinal value. Only the first entry with a matching
                    // name is updated. If no entry matches, the method returns false.
                    if (item.ParameterName == parameterData.ParameterName)
                    {
                        item.Value = parameterData.Value;
                        isSetSuccessfully = true;
                        break;
                    }
                }
            }

            return isSetSuccessfully;
        }

        /// <summary>
        /// GetVariablesValue method.
        /// </summary>
        /// <param name="variablesName">variables name.</param>
        /// <returns> variable value, if not found, return null</returns>
        public DataValue GetVariablesValue(string variablesName)
        {
            // Stays null when no entry matches. A caller therefore gets the same null for an
            // unknown name as for a known entry whose Value is null.
            DataValue dataValue = null;
            foreach (var item in DatasetSaveVariablesTable)
            {
                // A null variablesName makes Equals return false for every entry, so the method
                // returns null.
                if (item.ParameterName.Equals(variablesName))
                {
                    dataValue = item.Value;
                    break;
                }
            }

            return dataValue;
        }

        /// <summary>
        /// GetVariablesDataType method.
        /// </summary>
        /// <param name="variablesName">variables name.</param>
        /// <returns> variable data type.</returns>
        public Datatype GetVariablesDataType(string variablesName)
        {
            // OctetString is returned when no entry has the given name, including when the name is
            // null.
            Datatype type = Datatype.OctetString;
            foreach (var item in DatasetSaveVariablesTable)
            {
                if (item.ParameterName.Equals(variablesName))
                {
                    type = item.ValueType;
                    break;
                }
            }

            return type;
        }
    }
}
