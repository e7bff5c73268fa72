/*
 * Builds two fixed string lookup tables at construction: variable keys mapped to themselves and
 * method keys mapped to names with an "ejx_" prefix. Settable properties let callers replace
 * either table.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace Welbetor.Dtm.QualeNor._37540a.WriteProtect
{
    public class WriteProtectDataModel
    {
        #region
        private Dictionary<String, String> variableList = new Dictionary<String, String>();
        /// <summary>
        /// The setter swaps the whole dictionary, so the constructor's entries are gone once it is
        /// replaced.
        /// </summary>
        public Dictionary<String, String> VariableList { get { return this.variableList; } set { this.variableList = value; } }

        private Dictionary<String, String> methodList = new Dictionary<String, String>();
        public Dictionary<String, String> MethodList { get { return this.methodList; } set { this.methodList = value; } }
        #endregion
        /// <summary>
        /// Dictionary.Add throws on a duplicate key, so each Create method can run only once per
        /// instance.
        /// </summary>
        public WriteProtectDataModel()
        {
            CreateVariableList();
            CreateMethodList();
        }
        #region Setup Method List including all methods for Write Protect Screen
        private void CreateVariableList()
        {
            // Each key maps to an identical value.
            variableList.Add("write_protect", "write_protect");
            variableList.Add("enable_write_password", "enable_write_password");
            variableList.Add("new_password", "new_password");

        }

        private void CreateMethodList()
        {
            // Only the "ejx_" prefix differs, e.g. "method_write_enable_10min" becomes
            // "ejx_method_write_enable_10min".
            methodList.Add("method_change_to_new_password", "ejx_method_change_to_new_password");
            methodList.Add("method_write_enable_10min", "ejx_method_write_enable_10min");
        }
        #endregion
    }
}
