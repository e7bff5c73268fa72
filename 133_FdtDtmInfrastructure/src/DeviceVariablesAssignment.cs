/*
 * Maps the device variable codes requested from a device to values chosen from lists, keeping the
 * results in AssignedVariableList and AssignedUnitList. A caller sets
 * RequestDeviceVariableCodeList, RequestVariableList and RequestUnitList, then passes a dictionary
 * of byte-array responses to AssignVariables or AssignUnits, or calls
 * RequestDefaultDeviceVariables. For each code, ConvertHelper.ParseEnumValue turns the response
 * into a position, and the entry at that position in the variable or unit list becomes the
 * assigned value.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fdt.Dtm.Infrastructure
{
    public class DeviceVariablesAssignment
    {
        /// <summary>
        /// The four code keys, also used as the keys of the default one-byte responses built below.
        /// </summary>
        protected static string primary_variable_code = "primary_variable_code";
        protected static string secondary_variable_code = "secondary_variable_code";
        protected static string tertiary_variable_code = "tertiary_variable_code";
        protected static string quaternary_variable_code = "quaternary_variable_code";
        protected List<string> _deviceVariableCodeList;

        protected Dictionary<string, string> _assignedUnitList, _assignedVariableList;
        /// <summary>
        /// The loops iterate the values of this dictionary, not its keys, and pass them on as
        /// codes; it must be set before any assign call, or the loop throws.
        /// </summary>
        public Dictionary<string, string> RequestDeviceVariableCodeList { get; set; }

        /// <summary>
        /// RequestVariableList and RequestUnitList are read by position, in enumeration order,
        /// using the index that ParseEnumValue returns.
        /// </summary>
        public Dictionary<string, string> RequestUnitList { get; set; }

        public Dictionary<string, string> RequestVariableList { get; set; }

        public Dictionary<string, string> AssignedUnitList{
            get { return _assignedUnitList; }
            set { _assignedUnitList = value; }}

        public Dictionary<string, string> AssignedVariableList{
            get { return _assignedVariableList; }
            set { _assignedVariableList = value; }}

        /// <summary>
        /// Starts with empty assigned dictionaries; the three request dictionaries stay null until
        /// a caller sets them.
        /// </summary>
        public DeviceVariablesAssignment()
        {
            _deviceVariableCodeList = new List<string>();
            _deviceVariableCodeList.Add(primary_variable_code);
            _deviceVariableCodeList.Add(secondary_variable_code);
            _deviceVariableCodeList.Add(tertiary_variable_code);
            _deviceVariableCodeList.Add(quaternary_variable_code);

            _assignedUnitList = new Dictionary<string, string>();
            _assignedVariableList = new Dictionary<string, string>();
        }

        /// <summary>
        /// Feeds a one-byte zero response for each of the four codes through the normal assign
        /// path; variables are assigned before units.
        /// </summary>
        public void RequestDefaultDeviceVariables()
        {
            AssignDefaultVariables();
            AssignDefaultUnits();
        }

        /// <summary>
        /// Entries already assigned are overwritten and entries for codes not in the request are
        /// kept, so repeated calls accumulate.
        /// </summary>
        public void AssignVariables(Dictionary<string, Byte[]> response)
        {
            foreach (KeyValuePair<string, string> v in RequestDeviceVariableCodeList)
            {
                AddOrUpdateVariable(v.Value, response);
            }
        }

        public void AssignUnits(Dictionary<string, Byte[]> response)
        {
            // Loop throyugh variables
            foreach (KeyValuePair<string, string> v in RequestDeviceVariableCodeList)
            {
                AddOrUpdateUnit(v.Value, response);
            }
        }

        private void AssignDefaultVariables()
        {
            Dictionary<string, Byte[]> responseData = new Dictionary<string, byte[]>();
            responseData.Add(primary_variable_code, new byte[]{0x00});
            responseData.Add(secondary_variable_code, new byte[]{0x00});
            responseData.Add(tertiary_variable_code, new byte[]{0x00});
            responseData.Add(quaternary_variable_code, new byte[]{0x00});
            AssignVariables(responseData);
        }

        private void AssignDefaultUnits()
        {
            Dictionary<string, Byte[]> responseData = new Dictionary<string, byte[]>();
            responseData.Add(primary_variable_code, new byte[]{0x00});
            responseData.Add(secondary_variable_code, new byte[]{0x00});
            responseData.Add(tertiary_variable_code, new byte[]{0x00});
            responseData.Add(quaternary_variable_code, new byte[]{0x00});
            AssignUnits(responseData);
        }


        /// <summary>
        /// Codes for which ParseEnumValue returns -1 leave the assigned list unchanged.
        /// </summary>
        private void AddOrUpdateVariable(string key, Dictionary<string, Byte[]> response)
        {
            int index = ConvertHelper.ParseEnumValue(key, RequestDeviceVariableCodeList, response);
            if(index == -1)
            {
                return ;
            }

            // ElementAt throws ArgumentOutOfRangeException when the index is past the end of
            // RequestVariableList; for example, index 2 picks the third entry, and its value is
            // stored under key.
            var item = RequestVariableList.ElementAt(index);

            // Update-or-add keeps one entry per code, so a code listed twice in the request simply
            // overwrites its earlier result.
            if (AssignedVariableList.ContainsKey(key))
            {
                AssignedVariableList[key] = item.Value;
            }
            else
            {
                AssignedVariableList.Add(key, item.Value);
            }
        }

        private void AddOrUpdateUnit(string key, Dictionary<string, Byte[]> response)
        {
            int index = ConvertHelper.ParseEnumValue(key, RequestDeviceVariableCodeList, response);
            if(index == -1)
            {
                return ;
            }

            // Same lookup as for variables, but against RequestUnitList.
            var item = RequestUnitList.ElementAt(index);

            if (AssignedUnitList.ContainsKey(key))
            {
                AssignedUnitList[key] = item.Value;
            }
            else
            {
                AssignedUnitList.Add(key, item.Value);
            }
        }

    }
}
